/*
 * Shows the invited players as a list of selectable entries and sends a removal request for the
 * ticked ones. InvitationPanel passes the server's PlayerInvitedPlayerInfo array to
 * refreshFriendInfo, which copies class, level and name into FriendSct values and rebuilds the
 * entries from them. onBtnRemoveClicked reads each entry's toggle and stored name. InvitationPanel
 * handles the reply, reloads the data and calls refreshFriendInfo again.
 */
using UnityEngine;
using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Org.ValvoLix.Roc;
using Fenbemex.ExMethod.Collection;
using Fenbemex.ExMethod.IOSSafeLinq;

/// <summary>
/// 放在一个TOggle下的哦
/// </summary>
public sealed class InvitationPanelFriendControl : PullToggleWidget
{
    /// <summary>
    /// 好友模版
    /// </summary>
    public NGUIExtraIconButton friendItemTemplate;
    /// <summary>
    /// 好友实例化列断
    /// </summary>
    public InstantiateList<NGUIExtraIconButton> friendItemList;
    /// <summary>
    /// 好友删除
    /// </summary>
    public NGUIExtraButton removeBtn;
    /// <summary>
    /// 滚动条
    /// </summary>
    public UIScrollView scrollView;

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void initialize()
    {
        base.initialize();

        // Unassigned references are found by child name, and the template is hidden before being
        // wrapped so only created entries show.
        if (scrollView == null) scrollView = transform.FindAllChild<UIScrollView>("reward_scroll_view");
        if (friendItemTemplate == null) friendItemTemplate = transform.FindAllChild<NGUIExtraIconButton>("btn_friend_template");
        if(removeBtn == null) removeBtn = transform.FindAllChild<NGUIExtraButton>("btn_remove");
        removeBtn.clickCallbacks.Add(onBtnRemoveClicked);

        friendItemTemplate.CachedGo.SetActive(false);
        friendItemList = new InstantiateList<NGUIExtraIconButton>(friendItemTemplate);
    }

    protected override void starting()
    {
        base.starting();
    }


    protected override void terminate()
    {
        GoHelper.dispose(this);
        base.terminate();
    }

    /// <summary>
    /// 刷新界面
    /// </summary>
    /// <param name="playerInvInfoArr"></param>
    public void refreshFriendInfo(PlayerInvitedPlayerInfo[] playerInvInfoArr)
    {
        // Copies only the three fields used for display; an empty array produces no entries.
        FriendSct[] sctArr = new FriendSct[playerInvInfoArr.Length];
        for (int i = 0; i < sctArr.Length; i++)
        {
            sctArr[i].clazz = playerInvInfoArr[i].Clazz;
            sctArr[i].lv = playerInvInfoArr[i].RoleLevel;
            sctArr[i].name = playerInvInfoArr[i].RoleName;
        }
        refreshFriendInfo(sctArr);
    }

    public void refreshFriendInfo(FriendSct[] friendInfoArr)
    {
        friendItemList.BeginCreateBlock();
        for (int i = 0; i < friendInfoArr.Length; i++)
        {
            FriendSct friendInfo = friendInfoArr[i];

            NGUIExtraIconButton item = friendItemList.Create();
            // The role name stored in UserData is what onBtnRemoveClicked sends to the server to
            // identify the player.
            item.UserData = friendInfo.name;
            item.textLab.text = string.Format("[ffffff]{0}[-]", friendInfo.name);
            item.txtLayers[0].text = string.Format("[ffffff]Lv.{0}[-]", friendInfo.lv);
            // Every refresh unticks the selection toggle, so no player stays marked for removal
            // after the list is rebuilt.
            item.transform.FindAllChild<UIToggle>("spr_beijing").SetValueEx(false);
            UISprite typeSpr = item.transform.FindAllChild<UISprite>("spr_type");
            // clazz indexes MOLHero's class icon, role icon file and role icon sprite arrays, so
            // it must be a valid index into all three.
            typeSpr.spriteName = MOLHero.classIconSpriteNames[friendInfo.clazz];

            Util.resMan.loadResource(
                "prefabs/icons/" + MOLHero.roleIconFilenames[friendInfo.clazz],
                MOLHero.roleIconFilenames[friendInfo.clazz].Replace(".unity3d", string.Empty),
                typeof(UIAtlas), 0, Util.onUISpriteLoaded,
                new Util.UISpriteLoadedUserData(item.contentSpr, MOLHero.roleIconSpriteNames[friendInfo.clazz]), "Icon");

            // Every entry uses the EPIC frame color, whatever the player.
            item.frameSpr.color = MOLStorage.getQualityColor(MOLStorage.Quality.EPIC);
        }
        friendItemList.EndCreateBlock();

        friendItemList.PositionGridVSort(
            Vector2.zero, 0 , -107f);

        // The scroll position is reset after the entries are placed.
        scrollView.ResetPosition();
    }

    /// <summary>
    /// 好友删除
    /// </summary>
    private void onBtnRemoveClicked(NGUIExtraControl sender)
    {
        // Selection is read from each entry's spr_beijing toggle; if nothing is selected, no
        // request is sent.
        var toBeRemoves = friendItemList.GetUseableMember().Where(
                    m => m.transform.FindAllChild<UIToggle>("spr_beijing").value
                    );
        if (toBeRemoves.Count() == 0) return;

        PlayerInvitationRemoveRequest request = new PlayerInvitationRemoveRequest();
        // Names are taken from UserData in list order. The reply reaches
        // InvitationPanel.onPlayerInvitationRemoveResponse, which requests fresh info on success.
        request.RoleName = toBeRemoves
            .ConvertAll(m => m.UserData as string)
            .ToList();
        Util.gameMan.msgMan.send(
            request.MajorId,
            request.MinorId,
            request,
            ThriftSerializerPool.getInstance().getSerializer<PlayerInvitationRemoveRequest>(null));
    }

    /// <summary>
    /// 好友信息
    /// </summary>
    public struct FriendSct
    {
        /// <summary>
        /// 朋友名字
        /// </summary>
        public string name;
        /// <summary>
        /// 朋友职业
        /// </summary>
        public int clazz;
        /// <summary>
        /// 朋友等级
        /// </summary>
        public int lv;
    }
}
