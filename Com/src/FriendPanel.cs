/*
 * Runs the friends window: a tab control switches between the friend list, the suggested-friend
 * list, a separate social-contact widget and an invitation sub panel. `initialize` resolves each
 * widget reference, attaches the click and tab handlers, clones a fixed pool of suggestion items
 * and registers five server message callbacks, which `terminate` removes. Tab changes send
 * requests or fetch the friend data kept in `Util.gameMan.friend`. The replies and notifications
 * rebuild the lists and the limit labels, but only for the tab selected when they arrive.
 * `selfFindTarget`, `isGotoAddFriend` and the `userData` of each suggestion item carry state
 * between a user action and the server's later answer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using
    Org.ValvoLix.Roc;
using Fenbemex.ExMethod.Collection;
using Fenbemex.ExMethod.IOSSafeLinq;
using global::Thrift.Protocol;
using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

public sealed class FriendPanel : NGUIExtraWidget
{
    /// <summary>
    /// Start and step passed to `PositionSort` when the three action buttons are laid out on the
    /// suggestion tab.
    /// </summary>
    const int CTRL_BUTTON_Y_ORIGIN = 155;
    const int CTRL_BUTTON_Y_SPACING = -80;

    /// <summary>
    /// Read once per instance from the token maximum table, cast to int, and shown as the
    /// denominator of the receive label; the give limit below works the same way for the sending
    /// token.
    /// </summary>
    private readonly int FRIEND_RECEIVE_POWER_LIMIT = (int)MOLTokens.MAX_VALUE[(int)MOLTokens.TokenType.DRAW_PHYSICAL_POWER];
    private readonly int FRIEND_GIVE_POWER_LIMIT = (int)MOLTokens.MAX_VALUE[(int)MOLTokens.TokenType.SEND_PHYSICAL_POWER];
    private const int FRIEND_LIMIT = 30;
    /// <summary>
    /// Denominator of the black list label; the friend label instead uses the VIP-dependent
    /// `friendCount`.
    /// </summary>
    private const int BLACK_LIST_LIMIT = 30;
    private const int POWER_STATUS_UNSEND_PHYSICAL = 0;
    private const int POWER_STATUS_SENT_PHYSICAL = 1;
    /// <summary>
    /// Compared only against `DrawPhysicalPowerStatus` in `hasFriendSendPower`; it shares the value
    /// 1 with the sent status, which applies to a different field.
    /// </summary>
    private const int POWER_STATUS_CAN_DRAW_PHYSICAL = 1;
    private const int POWER_STATUS_CAN_DREW_PHYSICAL = 2;

	public NGUIExtraButton suggestAllFriendBtn;
    public NGUIExtraTab funcTab;
    public NGUIExtraButton closeBtn;

    // friend sub panel.
    public Transform friendSubPanelTr;
    public FriendItem friendItemTemplate;
    public UIScrollView friendsScrollView;
    /// <summary>
    /// Clones of `friendItemTemplate`, all destroyed and recreated on every `refreshFriendList`
    /// call.
    /// </summary>
    private readonly List<FriendItem> friendItems = new List<FriendItem>();

    // suggest friend sub panel.
    public Transform suggestFriendPanelTr;
    public FriendSuggestItem suggestFriendItemTemplate;
    public UIScrollView suggestScrollView;
    /// <summary>
    /// Fixed pool of ten items created once by `initSuggestFriendBtns`, so at most ten suggestions
    /// can ever be shown. An item's `userData` holds the `FriendSuggestionInfo` it displays, or
    /// null when the item was hidden by the list refresh; later handlers rely on that to find the
    /// shown suggestions.
    /// </summary>
    private FriendSuggestItem[] suggestFriendBtns = new FriendSuggestItem[10];
    public UILabel blackListLab;
    public UILabel friendLimitLab;
    public UILabel receiveLimitLab;
    public UILabel giveLimitLab;
    public NGUIExtraButton refreshSuggestBtn;
    public NGUIExtraButton selfFindBtn;

    // invitation sub panel
    public GameObject invitationSubPanelGO;
    /// <summary>
    /// When true, `onFriendSuggestionNotify` passes `nearFriendAdd` as the selection name and then
    /// empties it, so that value is used once.
    /// </summary>
    public bool selectSuggestFriend = false;

    /// <summary>
    /// Role name typed into the search dialog, stored just before its ADD request; a later
    /// `FriendNotify` on the suggestion tab hides the item with that name, and both response
    /// handlers reset it to empty.
    /// </summary>
    public string selfFindTarget;

    /// <summary>
    /// Latched by the first successful `FriendInfoResponse` that reports zero friends; from then on
    /// this panel ignores every further `FriendInfoResponse`.
    /// </summary>
    private bool isGotoAddFriend = false;
    /// <summary>
    /// Null until `setup` runs; once set, it reselects the tab given to `setup` on each
    /// `FriendInfoResponse` handled before the latch above.
    /// </summary>
    private Func<int> setChangeFuncCallback;
    /// <summary>
    /// When true, the next friend refresh triggered by a `FriendNotify` on tab 0 keeps the scroll
    /// position, and the flag is cleared; this class only ever clears it.
    /// </summary>
    public bool physicsSign = false;
    public FriendPanel()
    {
    }
    public void recovToggleMove()
    {
        funcTab.toggleGesture = true;
    }

	/// <summary>
	/// Only stores the requested tab in a closure; the tab is selected later, when a
	/// `FriendInfoResponse` arrives. If `setup` is never called, that response selects tab 1 only
	/// when the player has no friends.
	/// </summary>
	public void setup(int tab, bool selectSuggestFriend = false)
    {
        this.selectSuggestFriend = selectSuggestFriend;
        setChangeFuncCallback = () => {
            int _tab = tab;
            funcTab.SelectedIndex = _tab;
            return _tab;
        };
    }

    /// <summary>
    /// Message callbacks are registered first, then each reference missing from the inspector is
    /// looked up by child name. Click handlers are added with no duplicate check, so this must run
    /// once per panel.
    /// </summary>
    protected override void initialize()
    {
        base.initialize();
        registerNetworkMessage();

        if (this.invitationSubPanelGO == null)
        {
            this.invitationSubPanelGO = this.transform.FindAllChild("invitation_panel").gameObject;
        }

        if (this.suggestAllFriendBtn == null)
        {
            this.suggestAllFriendBtn = getChildControl<NGUIExtraButton>("btn_suggest_all_friend");
        }
        this.suggestAllFriendBtn.clickCallbacks.Add(this.onSuggestAllFriendBtnClicked);

        if (this.closeBtn == null)
        {
            this.closeBtn = getChildControl<NGUIExtraButton>("btn_close");
        }
        this.closeBtn.clickCallbacks.Add(this.onBtnCloseClicked);

        if (this.funcTab == null)
        {
            this.funcTab = getChildControl<NGUIExtraTab>("tab_functions");
        }
        this.funcTab.onTabChangeE += this.onBtnFunctionTabChanged;

        if (this.friendSubPanelTr == null)
        {
            this.friendSubPanelTr = getChildControl<Transform>("friend");
        }

        if (this.friendsScrollView == null)
        {
            this.friendsScrollView = getChildControl<UIScrollView>("friend_list");
        }

        if (this.friendItemTemplate == null)
        {
            this.friendItemTemplate = getChildControl<FriendItem>("friend_item_template");
        }

        if (this.suggestFriendPanelTr == null)
        {
            this.suggestFriendPanelTr = getChildControl<Transform>("suggest_friend_panel");
        }

        if (this.suggestFriendItemTemplate == null)
        {
            this.suggestFriendItemTemplate = getChildControl<FriendSuggestItem>("suggest_friend_item_template");
        }

        if (this.suggestScrollView == null)
        {
            this.suggestScrollView = getChildControl<UIScrollView>("suggest_friend_list");
        }


        if (this.selfFindBtn == null)
        {
            this.selfFindBtn = getChildControl<NGUIExtraButton>("btn_search");
        }
        this.selfFindBtn.clickCallbacks.Add(this.onSelfFindBtnClick);
        
        if (this.refreshSuggestBtn == null)
        {
            this.refreshSuggestBtn = getChildControl<NGUIExtraButton>("btn_refresh");
        }
        this.refreshSuggestBtn.clickCallbacks.Add(this.onBtnRefreshSuggestClicked);
        
        if (this.friendLimitLab == null)
        {
            this.friendLimitLab = getChildControl<UILabel>("lab_friend_limit");
        }
        
        if (this.giveLimitLab == null)
        {
            this.giveLimitLab = getChildControl<UILabel>("lab_give_limit");
        }
        
        if (this.receiveLimitLab == null)
        {
            this.receiveLimitLab = getChildControl<UILabel>("lab_receive_limit");
        }

        if (this.blackListLab == null)
        {
            this.blackListLab = getChildControl<UILabel>("lab_black_list_limit");
        }

        // Templates are deactivated before the pool is cloned, so the ten clones start inactive
        // and stay hidden until a suggestion list fills them.
        this.friendItemTemplate.CachedGo.SetActive(false);
        this.suggestFriendItemTemplate.CachedGo.SetActive(false);
        this.initSuggestFriendBtns();

        this.funcTab.basedOnHideResetDisplay(null, 160);
        
        // The fourth tab opens the invitation sub panel in `onBtnFunctionTabChanged`; its mark
        // shows while an invitation reward is pending.
        this.funcTab.tabs[3].transform.FindAllChild("spr_mark").gameObject.SetActive(Util.gameMan.friend.hasInvitationReward);
    }

    internal override void closing()
    {
        base.closing();
    }
    internal override void pushing(bool isIn, float delay)
    {
        base.pushing(isIn, delay);
    }
    internal override void popping(bool isIn, float delay)
    {
        base.popping(isIn, delay);
    }

    /// <summary>
    /// Each clone goes under the template's parent with an identity local transform, so every item
    /// starts at the parent origin until `PositionSort` lays the visible ones out.
    /// </summary>
    private void initSuggestFriendBtns()
    {
        if (this.suggestFriendItemTemplate != null)
        {
            for (int i = 0, cnt = this.suggestFriendBtns.Length; i < cnt; i++)
            {
                var go = Instantiate(this.suggestFriendItemTemplate) as FriendSuggestItem;
                go.name = "suggest_friend_" + i;
                go.CachedTr.parent = this.suggestFriendItemTemplate.CachedTr.parent;
                go.CachedTr.localPosition = Vector3.zero;
                go.CachedTr.localRotation = Quaternion.identity;
                go.CachedTr.localScale = Vector3.one;
                this.suggestFriendBtns[i] = go;
            }
        }
        else
        {
            Debug.LogError("You must set suggest friend template first.");
        }
    }

    /// <summary>
    /// Shows the first ten suggestions, skipping any player who is already in the friend
    /// dictionary. The list is sorted ascending on `IsNearFriend` and then reversed, so near
    /// suggestions come first: [A false, B true, C false] sorts to false, false, true and reverses
    /// to B first. A skipped suggestion leaves its slot hidden instead of pulling the next one
    /// forward.
    /// </summary>
    private void refreshSuggestFriendList(List<FriendSuggestionInfo> suggestFriends, string selectionFriendName = "")
    {
        // Index 0 of `friends` is the friend dictionary keyed by player id; index 1 is the black
        // list (see `refreshTxtInfo`).
        var friends = Util.gameMan.friend.friends[0];
        suggestFriends.Sort((l, r) => {
            return l.IsNearFriend.CompareTo(r.IsNearFriend);
        });
        suggestFriends.Reverse();
        
        for (int i = 0, count = suggestFriendBtns.Length; i < count; i++)
        {
            if (i < suggestFriends.Count)
            {
                if (friends != null && friends.ContainsKey(suggestFriends[i].PlayerId))
                {
                    // Clearing `userData` marks the slot as unused for the all-add button and the
                    // response handlers.
                    suggestFriendBtns[i].CachedGo.SetActive(false);
                    suggestFriendBtns[i].userData = null;
                }
                else
                {

                    suggestFriendBtns[i].CachedGo.SetActive(true);
                    suggestFriendBtns[i].setup(this, suggestFriends[i]);
                    // The extra tip label is shown only on near suggestions.
                    suggestFriendBtns[i].transform.FindAllChild<UILabel>("lab_added_friend_tip").cachedGameObject.SetActive(suggestFriends[i].IsNearFriend);
                    suggestFriendBtns[i].userData = suggestFriends[i];
                }
            }
            else
            {
                suggestFriendBtns[i].CachedGo.SetActive(false);
                suggestFriendBtns[i].userData = null;
            }
        }

        suggestFriendBtns.Where(m => m.gameObject.activeSelf)
            .PositionSort(1, 151f, -114f);
    }

    /// <summary>
    /// A null dictionary returns early and leaves the current items in place. Otherwise the items
    /// are rebuilt, sorted by an ascending score.
    /// </summary>
    private void refreshFriendList(Dictionary<PID, FriendInfo> friends)
    {
        if (friends == null)
        {
            return;
        }

        var list = friends.ValuesToList();
        // Lower score sorts first: offline adds 10000, one-way adds 1000, and 70 minus the level
        // is added to both. For example, an online two-way level-60 friend scores 10, an online
        // one-way level-30 friend scores 1040, and an offline two-way level-65 friend scores
        // 10005. Within a group, higher levels come first.
        list.Sort((l, r) => {
            // 对方当前在线。
            var lBonus = l.LastLogoutTime < l.LastLoginTime ? (0) : (int)(1e4); 
            var rBonus = r.LastLogoutTime < r.LastLoginTime ? (0) : (int)(1e4);
            
            // 双向好友。
            var lBonus2 = l.IsBidirectional ? (0) : (int)(1e3);
            var rBonus2 = r.IsBidirectional ? (0) : (int)(1e3);
            
            // 等级。
            var lBonus3 = 70 - l.RoleLevel; 
            var rBonus3 = 70 - r.RoleLevel; 

            return (lBonus + lBonus2 + lBonus3) - (rBonus + rBonus2 + rBonus3);
        });
        // Old items are destroyed before the new ones are cloned, so the container never holds
        // duplicates.
        friendItems.DestroyAndClear(); 

        for (int i = 0, cnt = list.Count; i < cnt; i++)
        {
            var go = Instantiate(this.friendItemTemplate) as FriendItem;
            go.name = "friend_item_" + i;
            go.CachedTr.parent = this.friendItemTemplate.CachedTr.parent;
            go.CachedTr.localPosition = Vector3.zero;
            go.CachedTr.localRotation = Quaternion.identity;
            go.CachedTr.localScale = Vector3.one;
            go.CachedGo.SetActive(true);
            go.setup(list[i], this);
            this.friendItems.Add(go);
        }

        this.friendItems.PositionSort(1, 151f, -114f);
    }
    
    /// <summary>
    /// The busy flag set after sending is cleared early by a non-empty `FriendSuggestionNotify`.
    /// Until then, tab switches and refresh clicks send nothing.
    /// </summary>
    private void sendFriendSuggestionInfoRequest()
    {
        // 防止连点。
        if (Util.gameMan.isDoing(GameMan.DoingThing.FRIEND_SUGGEST))
        {
            return;
        }
        var msg = new FriendSuggestionInfoRequest();
        Util.gameMan.msgMan.send((byte)msg.MajorId, (int)msg.MinorId, msg, ThriftSerializerPool.getInstance().getSerializer<FriendSuggestionInfoRequest>(null));
        
        // 5秒之后自动清除。
        Util.gameMan.setDoing(GameMan.DoingThing.FRIEND_SUGGEST, 5.0f);
    }

    /// <summary>
    /// Rebuilds all four limit labels from current data, even the ones the active tab hides. A
    /// dictionary not yet loaded counts as 0: with 12 friends and a VIP `friendCount` of 50, the
    /// friend label reads 12/50. The `[rrggbb]...[-]` parts are NGUI colour markup inside the
    /// translated format strings.
    /// </summary>
    private void refreshTxtInfo()
    {
        // 找出vip对应的数值。
        var vipInfo = Util.confMan.playerVipConf.getInfoByVip(Util.gameMan.tokens.getVipLevel());

        var blackListInfo = Util.gameMan.friend.friends[1];
        var friendInfo = Util.gameMan.friend.friends[0];
        var blackListCnt = blackListInfo == null ? 0 : blackListInfo.Count;
        var friendCnt = friendInfo == null ? 0 : friendInfo.Count;
        
        blackListLab.text = string.Format(Util._("[904a27]Black List Limit: {0}/{1}[-]"), blackListCnt, BLACK_LIST_LIMIT);
        friendLimitLab.text = string.Format(Util._("[904a27]Friend Limit: {0}/{1}[-]"), friendCnt, vipInfo.friendCount);
        var giveInt = (int)Util.gameMan.tokens.values[(int)MOLTokens.TokenType.SEND_PHYSICAL_POWER];
        var receiveInt = (int)Util.gameMan.tokens.values[(int)MOLTokens.TokenType.DRAW_PHYSICAL_POWER];
        receiveLimitLab.text = string.Format(Util._("[904a27]Receive Limit:[-] [7aed67]{0}/{1}[-]"), receiveInt, FRIEND_RECEIVE_POWER_LIMIT);
        giveLimitLab.text = string.Format(Util._("[904a27]Give Limit:[-] [f46b54]{0}/{1}[-]"), giveInt, FRIEND_GIVE_POWER_LIMIT);
    }

    /// <summary>
    /// Returns false until the friend dictionary has been fetched.
    /// </summary>
    private bool hasFriendSendPower()
    {
        // 首先看好友列表是否获取到。
        var friends = Util.gameMan.friend.friends[0];
        if (friends == null)
        {
            return false;
        }
        
        // 遍历好友列表，查看其中是否有体力处于可领取状态。
        return friends.Any(m => m.Value.DrawPhysicalPowerStatus == POWER_STATUS_CAN_DRAW_PHYSICAL);
    }

    /// <summary>
    /// Sends one ADD request with the role names of every visible suggestion; visible items always
    /// carry a `FriendSuggestionInfo` set by `refreshSuggestFriendList`. It does nothing while a
    /// friend operation is marked busy, and it shows a notice when no item is visible.
    /// </summary>
    private void onSuggestAllFriendBtnClicked(NGUIExtraControl sender)
	{
        if (Util.gameMan.isDoing(GameMan.DoingThing.FRIEND_OPERATION))
        {
            return;
        }

        if (suggestFriendBtns.All(m => !m.gameObject.activeInHierarchy))
        {
            Util.nguiExtraMan.uiNotice.showNotice(Util._("Do not choose friends"), Color.clear, Color.clear);
            return;
        }

	    bool hasBlackList = false;

        var roleNames = suggestFriendBtns.Where(m => m.CachedGo.activeInHierarchy)
            .ConvertAll(m => (m.userData as FriendSuggestionInfo).RoleName)
            .ToList();

	    if(roleNames.Count == 0)
	    {
	        return;
	    }
        
	    var blackFirends = Util.gameMan.friend.friends[1];

	    // A suggestion counts as blacklisted when its role name equals a black list entry's
	    // `RoleName`. One match sends the whole list through the confirm path.
	    if (blackFirends != null && roleNames.Any(m => blackFirends.Any(m2 => m2.Value.RoleName == m)))
	    {
	        hasBlackList = true;
	    }

	    if (hasBlackList)
	    {
	        // Nothing is sent unless the user confirms. Confirming sends UNBLOCK and then ADD for
	        // all the collected names.
	        Util.nguiExtraMan.uiNotice.showPrompt(Util._("Add will remove the normal"), false, true, Color.clear, Color.clear,
	                (userData2) => {
	                    Util.gameMan.friend.sendFriendOperationRequest(FriendOperation.UNBLOCK, roleNames);
	                    Util.gameMan.friend.sendFriendOperationRequest(FriendOperation.ADD, roleNames);
	                });

	        return;
	    }

	    Util.gameMan.friend.sendFriendOperationRequest(FriendOperation.ADD, roleNames);
	}

    /// <summary>
    /// All three action buttons are hidden first, and only tab 1 shows them again. Tab 2 opens a
    /// separate widget and leaves the sub panels as they were. The paging sound plays only when
    /// there was a previous tab, so the first selection is silent.
    /// </summary>
    private void onBtnFunctionTabChanged(NGUIExtraControl oldTab, NGUIExtraControl newTab)
	{
        int index = funcTab.getTabIndex(newTab);
        
        var btns = new[] { this.refreshSuggestBtn, this.suggestAllFriendBtn, this.selfFindBtn};
        Array.ForEach(btns, m => m.CachedGo.SetActive(false));
        
        switch (index)
		{
            case 0:
                invitationSubPanelGO.gameObject.SetActive(false);
                this.friendSubPanelTr.gameObject.SetActive(true);
                this.suggestFriendPanelTr.gameObject.SetActive(false);
                // Each friend fetch on this tab and the next is preceded by
                // `clearFetchFriendAction`.
                Util.gameMan.friend.clearFetchFriendAction();
                Util.gameMan.friend.fetchFriends((friends) => {
                    this.refreshFriendList(Util.gameMan.friend.friends[0]);
                    this.refreshTxtInfo();
                    friendsScrollView.contentPivot = UIWidget.Pivot.Top;
                    friendsScrollView.ResetPositionEx();
                });

                this.friendLimitLab.cachedGameObject.SetActive(true);
                this.giveLimitLab.cachedGameObject.SetActive(true);
                this.receiveLimitLab.cachedGameObject.SetActive(true);
                this.blackListLab.cachedGameObject.SetActive(false);

                break;

            case 1:
                invitationSubPanelGO.gameObject.SetActive(false);
                this.friendSubPanelTr.gameObject.SetActive(false);
                this.suggestFriendPanelTr.gameObject.SetActive(true);
                // The suggestion request's reply arrives later through `onFriendSuggestionNotify`,
                // which fills the items only if this tab is still selected.
                this.sendFriendSuggestionInfoRequest();
                Util.gameMan.friend.clearFetchFriendAction();
                // The callback rebuilds the hidden friend items too, then lays out the suggestions
                // again, since the fetched friends may change which ones are shown.
                Util.gameMan.friend.fetchFriends((friends) => {
                    this.refreshFriendList(Util.gameMan.friend.friends[0]);
                    suggestFriendBtns.Where(m => m.gameObject.activeSelf)
                        .PositionSort(1, 151f, -114f);
                    suggestScrollView.ResetPositionEx();
                });

                // 排列并显示操作按钮
                btns = new[] { this.refreshSuggestBtn, this.suggestAllFriendBtn, this.selfFindBtn};
                btns.PositionSort(1, CTRL_BUTTON_Y_ORIGIN, CTRL_BUTTON_Y_SPACING);
                Array.ForEach(btns, m => m.CachedGo.SetActive(true));
                
                // Lays out whatever suggestions are already visible right away, before any new
                // reply arrives.
                suggestFriendBtns.Where(m => m.gameObject.activeSelf)
                    .PositionSort(1, 151f, -114f);
                suggestScrollView.ResetPositionEx();

                break;

            case 2:
                
                Util.nguiExtraMan.showWidget("UI/panel_social_contact", "panel_social_contact", "FunctionWidget");

                break;

            case 3:
                this.friendSubPanelTr.gameObject.SetActive(false);
                this.suggestFriendPanelTr.gameObject.SetActive(false);
                this.invitationSubPanelGO.gameObject.SetActive(true);
                PlayerInvitationInfoRequest invitationInfoRequest = new PlayerInvitationInfoRequest();
                // Only the request is sent here; no handler for its reply is registered in this
                // class.
                Util.gameMan.msgMan.send(invitationInfoRequest.MajorId, invitationInfoRequest.MinorId, invitationInfoRequest, ThriftSerializerPool.getInstance().getSerializer<PlayerInvitationInfoRequest>(null));

                break;
        }


        // 切换声音
        if (oldTab != null)
        {
            AudioClip clip = Resources.Load("Audio/paging", typeof(AudioClip)) as AudioClip;    
            NGUITools.PlaySound(clip);            
        }
	}

    private void onBtnCloseClicked(NGUIExtraControl sender)
    {
        Util.nguiExtraMan.destroyWidget(this);
    }

    /// <summary>
    /// Opens a name input. Its callback always builds a one-element list, even from empty text, and
    /// applies the same black list confirmation as the all-add button.
    /// </summary>
    private void onSelfFindBtnClick(NGUIExtraControl sender)
    {
        if (Util.gameMan.isDoing(GameMan.DoingThing.FRIEND_OPERATION))
        {
            return;
        }

        Util.nguiExtraMan.uiNotice.showInput(Util._("Please input a role name."), string.Empty, string.Empty, false,
                                             (userData, msg) =>
                                             {
                                                 var roleNames = new List<string>();
                                                 
                                                 // 检查黑名单。
                                                 bool hasBlackList = false;
                                                 
                                                 roleNames.Add(msg);

                                                 if (roleNames.Count != 0 && Util.gameMan.friend.friends[1] != null)
                                                 {
                                                     var blackFirends = Util.gameMan.friend.friends[1];
                                                     if (blackFirends.Any(m => m.Value.RoleName == roleNames[0]))
                                                     {
                                                         hasBlackList = true;
                                                     }
                                                 }

                                                 if (hasBlackList)
                                                 {
                                                     Util.nguiExtraMan.uiNotice.showPrompt(Util._("Add will remove the normal"), false, true, Color.clear, Color.clear,
                                                         (userData2) => {
                                                             Util.gameMan.friend.sendFriendOperationRequest(FriendOperation.UNBLOCK, roleNames);
                                                             Util.gameMan.friend.sendFriendOperationRequest(FriendOperation.ADD, roleNames);
                                                         });

                                                     // On the blacklist path `selfFindTarget` is left
                                                     // unchanged, so a later `FriendNotify` will not hide
                                                     // a matching suggestion.
                                                     return;
                                                 }

                                                 this.selfFindTarget = roleNames[0];
                                                 Util.gameMan.friend.sendFriendOperationRequest(FriendOperation.ADD, roleNames);
                                             }, null, null, null, true);
    }

    private void onBtnRefreshSuggestClicked(NGUIExtraControl sender)
    {
        this.sendFriendSuggestionInfoRequest();
    }

    /// <summary>
    /// Unregisters before the base teardown, mirroring the registration in `initialize`.
    /// </summary>
    protected override void terminate()
    {
        unregisterNetworkMessage();
        base.terminate();
    }

    /// <summary>
    /// All five handlers use the MOL major id, and each one is paired with a deserializer for its
    /// message type. `unregisterNetworkMessage` must list the same pairs to remove them.
    /// </summary>
    private void registerNetworkMessage()
    {
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FRIEND_OPERATION_RES, this.onFriendOperationResponse, ThriftSerializerPool.getInstance().getSerializer<FriendOperationResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FRIEND_INFO_RES, this.onFriendInfoResponse, ThriftSerializerPool.getInstance().getSerializer<FriendInfoResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FRIEND_NTF, this.onFriendNotify, ThriftSerializerPool.getInstance().getSerializer<FriendNotify>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FRIEND_SUGGESTION_NTF, this.onFriendSuggestionNotify, ThriftSerializerPool.getInstance().getSerializer<FriendSuggestionNotify>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_NTF, this.onTokenNotify, ThriftSerializerPool.getInstance().getSerializer<TokenNotify>().deserialize);
    }

    private void unregisterNetworkMessage()
    {
        // Lets teardown run safely after the game manager or its message manager is gone.
        if (Util.gameMan == null || Util.gameMan.msgMan == null)
        {
            return;
        }
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FRIEND_OPERATION_RES, this.onFriendOperationResponse, ThriftSerializerPool.getInstance().getSerializer<FriendOperationResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FRIEND_INFO_RES, this.onFriendInfoResponse, ThriftSerializerPool.getInstance().getSerializer<FriendInfoResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FRIEND_NTF, this.onFriendNotify, ThriftSerializerPool.getInstance().getSerializer<FriendNotify>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FRIEND_SUGGESTION_NTF, this.onFriendSuggestionNotify, ThriftSerializerPool.getInstance().getSerializer<FriendSuggestionNotify>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_NTF, this.onTokenNotify, ThriftSerializerPool.getInstance().getSerializer<TokenNotify>().deserialize, true);
    }

    /// <summary>
    /// Reacts only to OK. Every suggestion item that still has `userData` is hidden, but only when
    /// `SuccessCount` is above 1; a single success, as from a search, leaves the items for
    /// `onFriendNotify`. Hidden items keep their `userData`.
    /// </summary>
    private bool onFriendOperationResponse(byte majorId, int minorId, object msg)
    {
        var fMsg = msg as FriendOperationResponse;

        if (fMsg.ErrorCode == FriendOperationErrorCode.OK)
        {
            foreach (var btn in this.suggestFriendBtns)
            {
                var info = btn.userData as FriendSuggestionInfo;

                if (info == null)
                {
                    continue;
                }

                if (fMsg.SuccessCount > 1)
                {
                    btn.CachedGo.SetActive(false);
                }
            }

            // Because the target is cleared here, the searched item is hidden only if the
            // `FriendNotify` is handled before this response.
            selfFindTarget = string.Empty;

            this.suggestFriendBtns
                .Where(m => m.gameObject.activeSelf)
                .PositionSort(1, 151f, -114f);
            suggestScrollView.ResetPosition();

        }

        return true;
    }

    /// <summary>
    /// Handles only the first response in which the player has no friends. Without `setup`, that
    /// response switches to the suggestion tab. With `setup(0)`, the callback reselects tab 0
    /// instead. Both cases latch `isGotoAddFriend`, and later responses are ignored.
    /// </summary>
    private bool onFriendInfoResponse(byte majorId, int minorId, object msg)
    {
        if (isGotoAddFriend)
        {
            return false;
        }

        var fMsg = msg as FriendInfoResponse;

        if (fMsg.ErrorCode == FriendInfoErrorCode.OK && fMsg.Count == 0)
        {
            if (setChangeFuncCallback == null)
            {
                this.funcTab.SelectedIndex = 1;
            }

            isGotoAddFriend = true;
        }

        if (setChangeFuncCallback != null)
        {
            setChangeFuncCallback();
        }

        return false;
    }

    /// <summary>
    /// A notify with a null or empty friend list is only logged. Otherwise the panel reacts
    /// according to the selected tab, and tab 3 does nothing.
    /// </summary>
    private bool onFriendNotify(byte majorId, int minorId, object msg)
    {
        var fMsg = msg as FriendNotify;

        if (fMsg != null && fMsg.Friends != null && fMsg.Friends.Count > 0)
        {
            switch (this.funcTab.SelectedIndex)
            {
                case 0:
                    Util.gameMan.friend.fetchFriends((friends) =>
                                                     {
                                                         this.refreshFriendList(Util.gameMan.friend.friends[0]);
                                                         refreshTxtInfo();

                                                         if(physicsSign == false)
                                                         {
                                                             friendsScrollView.ResetPositionEx();
                                                         }
                                                         else
                                                         {
                                                             physicsSign = false;
                                                         }
                                                         
                                                     });
                    break;

                case 1:
                    // Hides the suggestion whose role name matches the searched target, then lays
                    // out and scrolls the remaining ones.
                    foreach (var btn in this.suggestFriendBtns)
                    {
                        var info = btn.userData as FriendSuggestionInfo;

                        if (info == null)
                        {
                            continue;
                        }
                        if (info.RoleName == this.selfFindTarget)
                        {
                            btn.CachedGo.SetActive(false);
                        }
                    }

                    selfFindTarget = string.Empty;

                    this.suggestFriendBtns
                        .Where(m => m.gameObject.activeSelf)
                        .PositionSort(1, 151f, -114f);
                    suggestScrollView.ResetPositionEx();


                    break;

                case 2:
                    Util.gameMan.friend.fetchFriends((friends) =>
                                                     {
                                                         // On this tab the black list (index 1) is rebuilt
                                                         // into the same friend item container used for the
                                                         // friend list.
                                                         this.refreshFriendList(Util.gameMan.friend.friends[1]);
                                                         this.refreshTxtInfo();

                                                         friendsScrollView.ResetPositionEx();
                                                     });
                    break;
            }
        }
        else
        {
            Debug.LogError("Receive an interrupted FriendNotify message.");
        }

        return true;
    }

    /// <summary>
    /// A null or empty suggestion list is only logged and leaves the busy flag set until its
    /// timeout. A list that arrives after the user left tab 1 is dropped, but it still clears the
    /// flag.
    /// </summary>
    private bool onFriendSuggestionNotify(byte majorId, int minorId, object msg)
    {
        var reqMsg = msg as FriendSuggestionNotify;

        if (reqMsg != null && reqMsg.SuggestionList != null && reqMsg.SuggestionList.Count > 0)
        {
            Util.gameMan.clearDoing(GameMan.DoingThing.FRIEND_SUGGEST);

            if(this.funcTab.SelectedIndex == 1)
            {
                this.refreshSuggestFriendList(reqMsg.SuggestionList, (selectSuggestFriend == true)?(Util.gameMan.friend.nearFriendAdd):("") );
                if(selectSuggestFriend == true)
                    Util.gameMan.friend.nearFriendAdd = "";
            }
        }
        else
        {
            Debug.LogError("Receive an interrupted FriendSuggestionNotify message.");
        }

        return true;
    }

    /// <summary>
    /// Any non-null token notification rebuilds the limit labels, since the give and receive
    /// counters come from token values.
    /// </summary>
    private bool onTokenNotify(byte majorId, int minorId, object msg)
    {
        var reqMsg = msg as TokenNotify;

        if (reqMsg != null)
        {
            this.refreshTxtInfo();
        }
        else
        {
            Debug.LogError("Receive corrupted TokenNotify.");
        }

        return true;
    }
}
