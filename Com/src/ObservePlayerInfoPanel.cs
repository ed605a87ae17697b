/*
 * Asks the server for another player's role info by name and, when the reply arrives, fills the
 * name, level and combat score labels and lays out one icon button per pet. setup sends the
 * request, while initialize registers the reply callback and terminate removes it, so a reply is
 * only handled between those two calls. The reply handler calls refresh only when the error code
 * is OK. The close button destroys the widget.
 */
using System;
using UnityEngine;
using MoeOfLegends;
using Fenbemex.ExMethod.IOSSafeLinq;

using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

/// <summary>
/// Read-only view of another player's level, combat score and pets, with only a close button.
/// </summary>
public sealed class ObservePlayerInfoPanel:NGUIExtraWidget
{
    public NGUIExtraButton closeBtn;

    public UILabel csLab;
    public UILabel lvLab;
    public UILabel nameLab;
    /// <summary>
    /// Reused as pet slots in pet order, so it needs at least as many entries as the largest pet
    /// count the server can send.
    /// </summary>
    public NGUIExtraIconButton[] observeBtnArr;

    public void setup (string roleName)
    {
        PlayerOtherRoleInfoRequest req = new PlayerOtherRoleInfoRequest();
        req.RoleName = roleName;
        // Nothing is shown here; the labels and pets change only later, inside refresh, when the
        // matching reply reaches onPlayerOtherRoleInfoResponse.
        Util.gameMan.msgMan.send ((byte)req.MajorId, (int)req.MinorId, req, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer(()=>new PlayerOtherRoleInfoRequest()));
    }

    protected override void starting ()
    {
        base.starting ();
    }

    internal override void closing ()
    {
        base.closing ();
    }

    internal override void pushing (bool isIn, float delay)
    {
        base.pushing (isIn, delay);
    }

    internal override void popping (bool isIn, float delay)
    {
        base.popping (isIn, delay);
    }

    internal override void fixedUpdate ()
    {
        base.fixedUpdate ();
    }

    private void refresh (PlayerOtherRoleInfoResponse info)
    {
        // Every slot is hidden first, so with two pets after an earlier reply of four, slots 2 and
        // 3 stay hidden.
        Array.ForEach (observeBtnArr, m => {m.showFrame (false);});

        Array.ForEach (observeBtnArr, m => {m.CachedGo.SetActive (false);});

        csLab.text = string.Format ("{0}", info.OtherRoleInfo.CS == 0 ? "--" : info.OtherRoleInfo.CS.ToString ());
        nameLab.text = string.Format ("{0}", info.OtherRoleInfo.Name);
        lvLab.text = info.OtherRoleInfo.Level.ToString ();

        // The pet layout is picked by count, as in the friend panel. Each pet also gets its
        // configured name.
        Transform[] poss = transform.FindAllChild ((info.OtherRoleInfo.Pets.Count).ToString () + "_mode").transform.ToEnumerableT ().ToArray ();
        // The loop stops on equality, so the pet count must not exceed observeBtnArr or the child
        // count of the chosen layout; with zero pets the "0_mode" child is looked up and no slot
        // is shown.
        for (int i=0; i!=info.OtherRoleInfo.Pets.Count; ++i) {
            InvBaseConf.Info armItem = Util.confMan.invBaseConf.getInfoById (info.OtherRoleInfo.Pets [i].PetCode);
            // Slot i takes the position of layout child i, so the children's order sets the visual
            // order of the pets.
            observeBtnArr [i].transform.localPosition = poss [i].localPosition;
            observeBtnArr [i].CachedGo.SetActive (true);
            observeBtnArr [i].showFrame (true);
            observeBtnArr [i].frameSpr.color = MOLStorage.getQualityColor ((MOLStorage.Quality)armItem.quality);
            Util.resMan.loadResource ("prefabs/icons/" + armItem.iconFileName, armItem.iconFileName.Replace (".unity3d", string.Empty),
                                      typeof(UIAtlas), 0,
                                      new ResourceMan.LoadingCallback (Util.onUISpriteLoaded),
                                      new Util.UISpriteLoadedUserData (observeBtnArr [i].contentSpr, armItem.iconSpriteName), "Icon");
            observeBtnArr [i].textLab.text = MOLStorage.getPetLevel(info.OtherRoleInfo.Pets[i].PetCode).ToString ();
            
            // Each button needs a "lab_name" label child; the name comes from the same config
            // entry as armItem.
            observeBtnArr [i].transform.FindAllChild<UILabel> ("lab_name").text = Util.confMan.invBaseConf.getInfoById (info.OtherRoleInfo.Pets [i].PetCode).name;
        }
    }

    private void onCloseBtnClicked (NGUIExtraControl sender)
    {
        Util.nguiExtraMan.destroyWidget (this);
    }

    protected override void initialize ()
    {
        base.initialize ();
        registerNetworkMessage ();
    }

    protected override void terminate ()
    {
        unregisterNetworkMessage ();
        base.terminate ();
    }

    private void registerNetworkMessage ()
    {
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_OTHER_ROLE_INFO_RES, this.onPlayerOtherRoleInfoResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<PlayerOtherRoleInfoResponse>().deserialize);
    }

    private void unregisterNetworkMessage ()
    {
        // Returns early when the game manager or its message manager is already gone, so terminate
        // can still finish.
        if (Util.gameMan == null || Util.gameMan.msgMan == null)
        {
            return;
        }
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_OTHER_ROLE_INFO_RES, this.onPlayerOtherRoleInfoResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<PlayerOtherRoleInfoResponse>().deserialize, true);
    }

    private bool onPlayerOtherRoleInfoResponse (byte majorId, int minorId, object msg)
    {
        PlayerOtherRoleInfoResponse info = msg as PlayerOtherRoleInfoResponse;

        // Like the friend panel, a refused request leaves the panel unchanged.
        if (info.ErrorCode != PlayerOtherRoleInfoErrorCode.OK) {
            return(true);
        }
        refresh (info);
        return(true);
    }
}
