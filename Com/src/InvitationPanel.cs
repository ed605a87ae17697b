/*
 * Drives the invitation screen. It shows the player's own share code, checks a typed code and
 * sends it as a bind request, lays out one reward row per level segment, and passes the invited
 * players to InvitationPanelFriendControl. initialize resolves any unassigned widgets by child
 * name and registers four server message handlers, which terminate removes again. Successful bind,
 * remove and get-reward responses each send a PlayerInvitationInfoRequest.
 * onPlayerInvitationInfoResponse then redraws the code, reward button, input state, friend-count
 * label, reward rows and friend list from that one reply. The three static arrays are read in
 * parallel by segment index.
 */
using UnityEngine;
using System.Collections.Generic;
using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Org.ValvoLix.Roc;
using Fenbemex.ExMethod.Collection;
using Fenbemex.ExMethod.IOSSafeLinq;

/// <summary>
/// 邀请界面面板
/// </summary>
public sealed class InvitationPanel : NGUIExtraSubWidget
{
	/// <summary>
	/// Shown only as the denominator of the friend-count label. The three arrays below are parallel
	/// and must keep the same length. Index i pairs a minimum role level, the number of invited
	/// players who need that level, and the loot ID whose items are listed as that row's reward;
	/// index 3, for example, means 2 players at level 30 or above.
	/// </summary>
	public const int INVITATION_FRIEND_MAXIMUM = 30;
    /// <summary>
    /// 每个等级段的大小
    /// </summary>
    public static readonly int[] INVITATION_LV_SEGMENT = {20, 20, 20, 30, 30, 30, 40, 40, 40, 50, 50, 50};
    /// <summary>
    /// 每个等级段相应的邀请人数目标值
    /// </summary>
    public static readonly int[] INVITATION_PERSON_COUNT_SEGMENT= {1, 5, 
								10, 2, 
								6, 8, 
								1, 3, 
								5, 1, 
								3, 5};
    /// <summary>
    /// 每个等级段相应的奖励ID
    /// </summary>
    public static readonly int[] INVITATION_LOOT_ID = {
        42000001,
        42000002,
        42000003,
        42000004,
        42000005,
        42000006,
        42000007,
        42000008,
        42000009,
        42000010,
        42000011,
        42000012
    };
	
    /// <summary>
    /// 关闭此界面
    /// </summary>
    public NGUIExtraButton closeBtn;
    /// <summary>
    /// 分享口令
    /// </summary>
    public UILabel shareCodeLab;
    /// <summary>
    /// 输入栏
    /// </summary>
    public UIInput txtInput;
    /// <summary>
    /// 前往微信分享按钮（*兼容旧版本）
    /// </summary>
    public NGUIExtraButton toWeiChatBtn;
    /// <summary>
    /// 前往微博分享按钮（*兼容旧版本）
    /// </summary>
    public NGUIExtraButton toWeiboBtn;
    /// <summary>
    /// 功能面板
    /// </summary>
    public NGUIExtraTab funcTab;
    /// <summary>
    /// 我的奖励班纳尔
    /// </summary>
    public NGUIExtraIconButton[] myRewardBtnArr;
    /// <summary>
    /// 前往实现好友的奖励模版
    /// </summary>
    public InvitationPanelRewardItem rewardItemTemplate;
    /// <summary>
    /// 前往实现好友的奖励实例化列断
    /// </summary>
    public InstantiateList<InvitationPanelRewardItem> rewardItemList;
    /// <summary>
    /// 好友模版
    /// </summary>
    public NGUIExtraIconButton friendItemTemplate;
    /// <summary>
    /// 好友实例化列断
    /// </summary>
    public InstantiateList<NGUIExtraIconButton> friendItemList;
    /// <summary>
    /// 获得奖励按钮
    /// </summary>
    public NGUIExtraButton getRewardBtn;
    /// <summary>
    /// 好友控制类
    /// </summary>
    public InvitationPanelFriendControl invitationPanelFriendControl;
    /// <summary>
    /// 状态二时显示的状态
    /// </summary>
    public GameObject inputState2GO;
    /// <summary>
    /// 下方描述
    /// </summary>
    public UILabel friendDescLab;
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
        // Handlers are registered here and removed in terminate, so the register and remove lists
        // must name the same four message IDs and callbacks.
        registerNetworkMessage();

        // Each reference not assigned in the inspector is searched for by child name under this
        // transform, so renaming a child in the prefab breaks that fallback.
        if (shareCodeLab == null) shareCodeLab = transform.FindAllChild<UILabel>("lab_left_bottom_code_value");
        if (scrollView == null) scrollView = transform.FindAllChild<UIScrollView>("reward_scroll_view");
        if (rewardItemTemplate == null) rewardItemTemplate = transform.FindAllChild<InvitationPanelRewardItem>("through_friend_reward_info_template");
        if (friendItemTemplate == null) friendItemTemplate = transform.FindAllChild<NGUIExtraIconButton>("NGUIExtraIconButton");
        if (invitationPanelFriendControl == null) invitationPanelFriendControl = transform.FindAllChild<InvitationPanelFriendControl>("right_scroll_bar");
        if (inputState2GO == null) inputState2GO = transform.FindAllChild("txt_input_state2");
        if (friendDescLab == null) friendDescLab = transform.FindAllChild<UILabel>("lab_friend_bottom_desc");
        // The tab bar is searched from the grandparent, not from this panel, so the panel has to
        // sit two levels below the object that holds tab_functions.
        if (funcTab == null) funcTab = transform.parent.parent.FindAllChild<NGUIExtraTab>("tab_functions");

        if (toWeiChatBtn == null) toWeiChatBtn = transform.FindAllChild<NGUIExtraButton>("share1");
        // Both share buttons use the same handler, which switches the tab bar rather than opening
        // any share target.
        toWeiChatBtn.clickCallbacks.Add(onBtnShareBtnClicked);
        if (toWeiboBtn == null) toWeiboBtn = transform.FindAllChild<NGUIExtraButton>("share2");
        toWeiboBtn.clickCallbacks.Add(onBtnShareBtnClicked);

        if (getRewardBtn == null) getRewardBtn = transform.FindAllChild<NGUIExtraButton>("btn_get");
        // This button's handler sends an invitation bind request with the typed code; it does not
        // claim a reward directly.
        getRewardBtn.clickCallbacks.Add(onBtnRewardClicked);

        if (txtInput == null) txtInput = transform.FindAllChild<UIInput>("txt_input");

        // The reward template is hidden before it is wrapped, so only instances made by
        // rewardItemList appear in the scroll view.
        rewardItemTemplate.CachedGo.SetActive(false);
        rewardItemList = new InstantiateList<InvitationPanelRewardItem>(rewardItemTemplate);
        friendItemList = new InstantiateList<NGUIExtraIconButton>(friendItemTemplate);

        // myRewardBtnArr is always replaced by this lookup, even when set in the inspector, and
        // each found button gets the inventory click handler from MOLStorage.
        myRewardBtnArr = transform.FindArrayAllChild<NGUIExtraIconButton>("btn_my_reward_icon{0}", 3);
        myRewardBtnArr.ForEach(m =>
        {
            m.clickCallbacks.Add(MOLStorage.onBtnInventoryClicked);
        });
    }

    /// <summary>
    /// 刷新前往实现好友的奖励
    /// </summary>
    private void refreshThroughFriendsReward(PlayerInvitedPlayerInfo[] invPlayerArr, bool[] isGetRewarded)
    {
        // Builds one BindRewardInfoSct per level segment and hands the array to the other overload
        // for display. isGetRewarded is indexed by segment, so it needs at least as many entries
        // as INVITATION_LV_SEGMENT.
        List<BindRewardInfoSct> invRewInfoSctList = new List<BindRewardInfoSct>();
        for(int i = 0; i < INVITATION_LV_SEGMENT.Length; ++i)
        {
            // The current count is how many invited players have reached the segment level, not
            // how many are listed. With invited levels 25, 35 and 40, segment 0 (level 20) counts
            // 3, segment 3 (level 30) counts 2 and segment 6 (level 40) counts 1.
            int currPersonCount = invPlayerArr.Count(m => m.RoleLevel >= INVITATION_LV_SEGMENT[i]);
            
            BindRewardInfoSct rwInfo = new BindRewardInfoSct();
            rwInfo.targetPersonCount = INVITATION_PERSON_COUNT_SEGMENT[i];
            rwInfo.currPersonCount = currPersonCount;
            rwInfo.targetLevel = INVITATION_LV_SEGMENT[i];

            // The loot config entries for this segment's loot ID become two parallel arrays of
            // item codes and counts, in the order the config returns them.
            List<InvLootConf.Info> list = Util.confMan.invLootConf.getInfoById(INVITATION_LOOT_ID[i]);
            rwInfo.rewardInvCodeArr = list.ConvertAll(m => m.invId).ToArray();
            rwInfo.rewardInvCountArr = list.ConvertAll(m => (int)m.count).ToArray();

            rwInfo.isGetRewarded = isGetRewarded[i];
            
            invRewInfoSctList.Add(rwInfo);
        }

        refreshThroughFriendsReward(invRewInfoSctList.ToArray());
    }
    /// <summary>
    /// 刷新我的分享口令
    /// </summary>
    private void refreshMyShareCode(string shareCode)
    {
        // onBtnRewardClicked also reads this label to reject the player's own code, so the label
        // must hold the code from the latest info reply.
        shareCodeLab.text = shareCode;
    }
    /// <summary>
    /// 刷新我的奖励
    /// </summary>
    private void refreshMyReward(int[] invCodeArr, int[] countArr)
    {
        // Hides every reward button first, then shows one per item code, so fewer codes leave the
        // remaining buttons hidden. invCodeArr must not be longer than myRewardBtnArr, and
        // countArr must be at least as long as invCodeArr.
        myRewardBtnArr.ForEach(m =>
        {
            m.CachedGo.SetActive(false);
        });

        for (int i = 0; i < invCodeArr.Length; i++)
        {
            int invCode = invCodeArr[i];
			InvBaseConf.Info iInfo = Util.confMan.invBaseConf.getInfoById(invCode);
            myRewardBtnArr[i].UserData = invCode;
            myRewardBtnArr[i].txtLayers[0].text = iInfo.name;
            myRewardBtnArr[i].CachedGo.SetActive(true);
            myRewardBtnArr[i].frameSpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)iInfo.quality);
            // A count of 1 shows no number and any other count is printed, so 5 shows as 5.
            myRewardBtnArr[i].transform.FindAllChild<UILabel>("lab_count").text = countArr[i] == 1 ? string.Empty : countArr[i].ToString();

            // The icon atlas is loaded only when the sprite's current name differs from the icon
            // file name with .unity3d removed. The load result goes to Util.onUISpriteLoaded
            // together with contentSpr and iconSpriteName.
            if (myRewardBtnArr[i].contentSpr.spriteName != iInfo.iconFileName.Replace(".unity3d", string.Empty))
            {
                Util.resMan.loadResource(
                    "prefabs/icons/" + iInfo.iconFileName,
                    iInfo.iconFileName.Replace(".unity3d", string.Empty),
                    typeof(UIAtlas), 0, Util.onUISpriteLoaded,
                    new Util.UISpriteLoadedUserData(myRewardBtnArr[i].contentSpr, iInfo.iconSpriteName), "Icon");
            }
        }
    }

    /// <summary>
    /// 刷新前往实现好友的奖励
    /// </summary>
    private void refreshThroughFriendsReward(BindRewardInfoSct[] rewardArr)
    {
        // Rebuilds the reward rows from the array between BeginCreateBlock and EndCreateBlock.
        // typeInx records each row's position, so the array order must match the segment order of
        // the static arrays.
        rewardItemList.BeginCreateBlock();
        for (int i = 0; i < rewardArr.Length; i++)
        {
            InvitationPanelRewardItem item = rewardItemList.Create();
            item.currPersonCount = rewardArr[i].currPersonCount;
            item.targetPersonCount = rewardArr[i].targetPersonCount;
            item.typeInx = i;
            item.targetLv = rewardArr[i].targetLevel;
            item.rewardInvCodeArr = rewardArr[i].rewardInvCodeArr;
            item.rewardInvCountArr = rewardArr[i].rewardInvCountArr;
            item.isGetRewarded = rewardArr[i].isGetRewarded;
            // setup is called after every field is assigned, so it sees the complete row data.
            item.setup();
        }
        rewardItemList.EndCreateBlock();

        // Rows are placed from the origin with a step of -120 on the sort axis.
        rewardItemList.PositionGridVSort(Vector3.zero, 0, -120f);
    }

    /// <summary>
    /// 刷新好友
    /// </summary>
    private void refreshFriends(PlayerInvitedPlayerInfo[] invPlayerArr)
    {
        // The friend list converts these players into its own FriendSct rows before drawing them.
        invitationPanelFriendControl.refreshFriendInfo(invPlayerArr);
    }

    /// <summary>
    /// 领取奖励按钮点击
    /// </summary>
    private void onBtnRewardClicked(NGUIExtraControl sender)
    {
        // An empty input and the player's own code are both rejected locally with a notice, and no
        // request is sent for them. The own-code check compares against the label text set by
        // refreshMyShareCode.
        if (this.txtInput.value.Length == 0)
        {
            Util.nguiExtraMan.uiNotice.showNotice(Util.@_("Please enter the content"), Color.clear, Color.clear);
            return;
        }
        if (this.txtInput.value == this.shareCodeLab.text)
        {
            Util.nguiExtraMan.uiNotice.showNotice(Util.@_("Your invitation code can't give yourself"), Color.clear, Color.clear);
            return;
        }

		// The outcome comes back through onPlayerInvitationBindResponse, which shows a notice per
		// error code and reloads the info on success.
		PlayerInvitationBindRequest request = new PlayerInvitationBindRequest();
		request.InvitationCode = this.txtInput.value;
		
		Util.gameMan.msgMan.send(
			request.MajorId,
			request.MinorId,
			request,
			ThriftSerializerPool.getInstance().getSerializer<PlayerInvitationBindRequest>(null));
    }


    /// <summary>
    /// 分享按钮点击
    /// </summary>
    private void onBtnShareBtnClicked(NGUIExtraControl sender)
    {
        // Index 3 is the same tab whose spr_mark badge onPlayerInvitationInfoResponse toggles.
        funcTab.SelectedIndex = 3;
        string msg = Util.@_("Nothing binding, how to share");
        Util.nguiExtraMan.uiNotice.showNotice(msg, Color.clear, Color.clear);
    }


    protected override void terminate()
    {
        // Handlers are removed before the base teardown runs.
        unregisterNetworkMessage();
        base.terminate();
    }

    private void registerNetworkMessage()
    {
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_INVITATION_REMOVE_RES, this.onPlayerInvitationRemoveResponse, ThriftSerializerPool.getInstance().getSerializer<PlayerInvitationRemoveResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_INVITATION_INFO_RES, this.onPlayerInvitationInfoResponse, ThriftSerializerPool.getInstance().getSerializer<PlayerInvitationInfoResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_INVITATION_GET_REWARD_RES, this.onPlayerInvitationGetRewardResponse, ThriftSerializerPool.getInstance().getSerializer<PlayerInvitationGetRewardResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_INVITATION_BIND_RES, this.onPlayerInvitationBindResponse, ThriftSerializerPool.getInstance().getSerializer<PlayerInvitationBindResponse>().deserialize);
    }

    private void unregisterNetworkMessage()
    {
        // When the game manager or its message manager is already gone, there is nothing to
        // unregister from, so the method returns without doing anything.
        if (Util.gameMan == null || Util.gameMan.msgMan == null)
        {
            return;
        }
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_INVITATION_REMOVE_RES, this.onPlayerInvitationRemoveResponse, ThriftSerializerPool.getInstance().getSerializer<PlayerInvitationRemoveResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_INVITATION_INFO_RES, this.onPlayerInvitationInfoResponse, ThriftSerializerPool.getInstance().getSerializer<PlayerInvitationInfoResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_INVITATION_GET_REWARD_RES, this.onPlayerInvitationGetRewardResponse, ThriftSerializerPool.getInstance().getSerializer<PlayerInvitationGetRewardResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_INVITATION_BIND_RES, this.onPlayerInvitationBindResponse, ThriftSerializerPool.getInstance().getSerializer<PlayerInvitationBindResponse>().deserialize, true);
    }

    /// <summary>
    /// 删除好友返回
    /// </summary>
    private bool onPlayerInvitationRemoveResponse(byte majorId, int minorId, object msg)
    {
        // On success the full invitation info is requested again so the friend list and reward
        // rows reflect the removal; other error codes are ignored. This handler returns false,
        // while the other three return true.
        PlayerInvitationRemoveResponse response = msg as PlayerInvitationRemoveResponse;
        if (response.ErrorCode == PlayerInvitationRemoveErrorCode.OK)
        {
            PlayerInvitationInfoRequest request = new PlayerInvitationInfoRequest();
            Util.gameMan.msgMan.send(
                request.MajorId,
                request.MinorId,
                request,
                ThriftSerializerPool.getInstance().getSerializer<PlayerInvitationInfoRequest>(null));
        }
        return false;
    }


    /// <summary>
    ///查看邀请信息返回
    /// </summary>
    private bool onPlayerInvitationInfoResponse(byte majorId, int minorId, object msg)
    {
        // Every successful bind, remove and reward claim ends in a request whose reply lands here,
        // so this method is the single place the whole panel is redrawn.
        PlayerInvitationInfoResponse response = msg as PlayerInvitationInfoResponse;
        refreshMyShareCode(response.InvitationCode);

        //刷新好友提醒
        funcTab.tabs[3].transform.FindAllChild("spr_mark").gameObject.SetActive(Util.gameMan.friend.hasInvitationReward);
        // Once the bind reward has been taken, the button reads Accepted and is disabled.
        // Otherwise it reads Get Reward and stays clickable.
        getRewardBtn.textLab.text = response.IsGetReward ? Util.@_("Accepted") : Util.@_("Get Reward");
        getRewardBtn.Enable = !response.IsGetReward;

        // A null player list becomes an empty array, so the label and both lists still refresh and
        // show zero invited players.
        var arr = response.InvitedPlayers == null
            ? new PlayerInvitedPlayerInfo[0]
            : response.InvitedPlayers.ToArray();
        // After the reward is taken, the input field is replaced by the second-state object, so
        // the player cannot type another code.
        if (response.IsGetReward)
        {
            txtInput.gameObject.SetActive(false);
            inputState2GO.gameObject.SetActive(true);
        }
        else
        {
            txtInput.gameObject.SetActive(true);
            inputState2GO.gameObject.SetActive(false);
        }

        // With 4 invited players, the label shows 4/30.
        friendDescLab.text = string.Format(Util.@_("Invite friends maximum {0}/{1}"), arr.Length, INVITATION_FRIEND_MAXIMUM);
        // IsInvitedGetRewards supplies the per-segment claimed flags, in the same order as
        // INVITATION_LV_SEGMENT.
        refreshThroughFriendsReward(arr, response.IsInvitedGetRewards.ToArray());
        refreshFriends(arr.ToArray());
        return true;
    }


    /// <summary>
    /// 领取奖励返回
    /// </summary>
    private bool onPlayerInvitationGetRewardResponse(byte majorId, int minorId, object msg)
    {
        PlayerInvitationGetRewardResponse response = msg as PlayerInvitationGetRewardResponse;
        // Not reaching the standard only shows a notice. Success re-requests the info so the
        // button and input state update, and any other code does nothing.
        if (response.ErrorCode == PlayerInvitationGetRewardErrorCode.NOT_REACH_STANDARD)
        {
            Util.nguiExtraMan.uiNotice.showNotice(Util.@_("Not reach standard!"), Color.clear, Color.clear);
            return true;
        }
        else if (response.ErrorCode == PlayerInvitationGetRewardErrorCode.OK)
        {
            PlayerInvitationInfoRequest request = new PlayerInvitationInfoRequest();
            Util.gameMan.msgMan.send(
                request.MajorId,
                request.MinorId,
                request,
                ThriftSerializerPool.getInstance().getSerializer<PlayerInvitationInfoRequest>(null));
        }
        return true;
    }

    /// <summary>
    /// 邀请绑定的返回
    /// </summary>
    private bool onPlayerInvitationBindResponse(byte majorId, int minorId, object msg)
    {
        PlayerInvitationBindResponse response = msg as PlayerInvitationBindResponse;
        // Each listed failure code shows its own notice and leaves the input unchanged, and
        // unlisted codes are ignored. Only OK triggers a reload of the invitation info.
        switch (response.ErrorCode)
        {
            case PlayerInvitationBindErrorCode.OK:
                Util.nguiExtraMan.uiNotice.showNotice(Util.@_("player invitation bind response!"), Color.clear, Color.clear);

                //重新读取
                PlayerInvitationInfoRequest request = new PlayerInvitationInfoRequest();
                Util.gameMan.msgMan.send(
                    request.MajorId,
                    request.MinorId,
                    request,
                    ThriftSerializerPool.getInstance().getSerializer<PlayerInvitationInfoRequest>(null));
                break;
            case PlayerInvitationBindErrorCode.ALREADY_BIND:
                Util.nguiExtraMan.uiNotice.showNotice(Util.@_("already bind!"), Color.clear, Color.clear);
                break;
            case PlayerInvitationBindErrorCode.INVITATION_IS_FULL:
                Util.nguiExtraMan.uiNotice.showNotice(Util.@_("invitation is full"), Color.clear, Color.clear);
                break;
            case PlayerInvitationBindErrorCode.INVALID_INVITATION_CODE:
                Util.nguiExtraMan.uiNotice.showNotice(Util.@_("code not corrent"), Color.clear, Color.clear);
                break;
            case PlayerInvitationBindErrorCode.BAG_IS_FULL:
                Util.nguiExtraMan.uiNotice.showNotice(Util.@_("bag is full"), Color.clear, Color.clear);
                break;
            default:
                break;
        }

        return true;
    }

    /// <summary>
    /// 绑定的奖励信息
    /// </summary>
    public struct BindRewardInfoSct
    {
        /// <summary>
        /// 达到标准的人数
        /// </summary>
        public int targetPersonCount;
        /// <summary>
        /// 当前人数
        /// </summary>
        public int currPersonCount;
        /// <summary>
        /// 目录等级
        /// </summary>
        public int targetLevel;
        /// <summary>
        /// 是否已经领取过了
        /// </summary>
        public bool isGetRewarded;
        /// <summary>
        /// 奖励代码数组
        /// </summary>
        public int[] rewardInvCodeArr;
        /// <summary>
        /// 奖励数组
        /// </summary>
        public int[] rewardInvCountArr;
    }
}
