/*
 * Shows another player's profile (combat score, level, name, class icon and pets) and offers
 * remove-friend, private-chat and send-flower actions. setup stores the name and friend item and
 * sends a role info request. The response arrives through the callback registered in initialize
 * and removed in terminate. Only a response with an OK error code reaches refresh, which fills the
 * labels and lays out one icon button per pet. Each action either destroys the panel itself or
 * hands off to another panel and then destroys this one.
 */
using System;
using UnityEngine;
using MoeOfLegends;
using Fenbemex.ExMethod.IOSSafeLinq;

using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

public sealed class ObserveFriendInfoPanel:NGUIExtraWidget
{
    public NGUIExtraButton closeBtn;
    public NGUIExtraButton removeBtn;
    public NGUIExtraButton privateBtn;
    public NGUIExtraButton sendFlowerBtn;

    public UILabel csLab;
    public UILabel lvLab;
    public UILabel nameLab;
    public NGUIExtraIconButton[] observeBtnArr;

    private UISprite roleIcon;
    private FriendItem friendItem;
    private string roleName;

    /// <summary>
    /// Must be called after initialize, so the response callback is already registered when the
    /// request goes out.
    /// </summary>
    public void setup (string roleName, FriendItem friendItem)
    {
        this.roleName = roleName;
        this.friendItem = friendItem;

        PlayerOtherRoleInfoRequest req = new PlayerOtherRoleInfoRequest();
        req.RoleName = roleName;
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
        // All buttons are hidden and unframed first, so buttons left from a previous refresh with
        // more pets do not stay visible.
        Array.ForEach (observeBtnArr, m => {m.showFrame (false);});

        Array.ForEach (observeBtnArr, m => {m.CachedGo.SetActive (false);});

        // A combat score of 0 is shown as "--" instead of the number.
        csLab.text = string.Format ("{0}", info.OtherRoleInfo.CS == 0 ? "--" : info.OtherRoleInfo.CS.ToString ());
        nameLab.text = string.Format ("{0}", info.OtherRoleInfo.Name);
        lvLab.text = info.OtherRoleInfo.Level.ToString ();
    
        // The role icon bundle and sprite are chosen by indexing the class tables with the numeric
        // class value.
        Util.resMan.loadResource ("prefabs/icons/" + MOLHero.roleIconFilenames [(int)info.OtherRoleInfo.Clazz], MOLHero.roleIconFilenames [(int)info.OtherRoleInfo.Clazz].Replace (".unity3d", string.Empty),
                                  typeof(UIAtlas), 0,
                                  new ResourceMan.LoadingCallback (Util.onUISpriteLoaded),
                                  new Util.UISpriteLoadedUserData (roleIcon, MOLHero.roleIconSpriteNames [(int)info.OtherRoleInfo.Clazz]), "Icon");
    
    
        // The layout is chosen by pet count: for 3 pets the transform named "3_mode" is looked up,
        // and pet i takes the local position of entry i of that enumeration.
        Transform[] poss = transform.FindAllChild ((info.OtherRoleInfo.Pets.Count).ToString () + "_mode").transform.ToEnumerableT ().ToArray ();
        // Assumes observeBtnArr and the layout each have at least as many entries as there are
        // pets.
        for (int i=0; i!=info.OtherRoleInfo.Pets.Count; ++i) {
            InvBaseConf.Info armItem = Util.confMan.invBaseConf.getInfoById (info.OtherRoleInfo.Pets [i].PetCode);
            observeBtnArr [i].transform.localPosition = poss [i].localPosition;
            observeBtnArr [i].CachedGo.SetActive (true);
            observeBtnArr [i].showFrame (true);
            // The frame colour comes from the quality of the pet's inventory configuration entry.
            observeBtnArr [i].frameSpr.color = MOLStorage.getQualityColor ((MOLStorage.Quality)armItem.quality);
            Util.resMan.loadResource ("prefabs/icons/" + armItem.iconFileName, armItem.iconFileName.Replace (".unity3d", string.Empty),
                                      typeof(UIAtlas), 0,
                                      new ResourceMan.LoadingCallback (Util.onUISpriteLoaded),
                                      new Util.UISpriteLoadedUserData (observeBtnArr [i].contentSpr, armItem.iconSpriteName), "Icon");
            observeBtnArr [i].textLab.text = MOLStorage.getPetLevel(info.OtherRoleInfo.Pets[i].PetCode).ToString ();
        }
    }

    private void onRemoveBtnClicked (NGUIExtraControl sender)
    {
        // The friend is removed and the panel destroyed only when the prompt's confirm callback
        // runs; cancelling leaves both untouched.
        NGUIExtraNoticePrompt prompt = Util.nguiExtraMan.uiNotice.showPrompt (Util._("Really want to and friends say goodbye?"), false, true, Color.clear, Color.clear, userData => {
            Util.gameMan.friend.sendFriendOperationRequest(FriendOperation.REMOVE, roleName);
            Util.nguiExtraMan.destroyWidget (this);
        });

        // The prompt's default button captions are replaced right after it is shown.
        getChildControl<NGUIExtraButton> ("btn_cancel", 0, prompt.CachedTr).textLab.text = Util._("Click wrong");
        getChildControl<NGUIExtraButton> ("btn_ok", 0, prompt.CachedTr).textLab.text = Util._("Farewell");
    }

    private void onPrivateBtnClicked (NGUIExtraControl sender)
    {
        ChatPanel panel = Util.gameMan.mainPanel.chatPanel.openChatPanel(false);
        panel.intoPrivateCh (roleName);
        Util.nguiExtraMan.destroyWidget (this);
    }

    private void onSendFlowerBtnClicked (NGUIExtraControl sender)
    {
        // Flowers can only be sent while the player's canSendFlower flag is set; otherwise a
        // notice is shown and this panel stays open.
        if (Util.gameMan.player.canSendFlower) {
            SendFlowerPanel panel = Util.nguiExtraMan.showWidget ("UI/panel_send_flower","panel_send_flower") as SendFlowerPanel;
            panel.setup (roleName, friendItem.FriendInfo.CombatScore, friendItem.FriendInfo, null);
            Util.nguiExtraMan.destroyWidget (this);
        } else {
            Util.nguiExtraMan.uiNotice.showNotice (Util._("You already send flowers"), Color.clear, Color.clear);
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
        // Guards against shutdown order, where the game manager or message manager may already be
        // gone when this panel terminates.
        if (Util.gameMan == null || Util.gameMan.msgMan == null)
        {
            return;
        }
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_OTHER_ROLE_INFO_RES, this.onPlayerOtherRoleInfoResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<PlayerOtherRoleInfoResponse>().deserialize, true);
    }

    private bool onPlayerOtherRoleInfoResponse (byte majorId, int minorId, object msg)
    {
        PlayerOtherRoleInfoResponse info = msg as PlayerOtherRoleInfoResponse;

        if (info.ErrorCode == PlayerOtherRoleInfoErrorCode.OK) {
            refresh (info);
        }

        // Returns true whether or not the error code was OK; failed responses are simply ignored.
        return(true);
    }
}
