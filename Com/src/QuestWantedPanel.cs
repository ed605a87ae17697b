/*
 * Runs the wanted-quest panel: it fetches the offered wanted quests from the server and shows them
 * in fixed item slots, counts down to the next automatic refresh, and handles paid or free manual
 * refreshes. Outgoing requests are sent from sendQuestWantedInfoRequest and guarded by the
 * QUEST_OPERATION doing-flag. Replies arrive through the callbacks registered in initialize.
 * onQuestWantedInfoResponse resets the slots, counters, free-refresh state and countdown.
 * fixedUpdate then runs the countdown and plays the guide model's animation once the model exists.
 * It also asks for new data when the countdown reaches zero.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using System.Security.Cryptography;

using Org.ValvoLix.Roc;

using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

public sealed class QuestWantedPanel : NGUIExtraWidget
{
	#region Widgets
	public NGUIExtraButton readMeBtn;
	public GameObject readMeGroupGo;

	public NGUIExtraButton closeBtn;
    public NGUIExtraButton refreshBtn;

    public UILabel getRewardCountLab;
    public UILabel refreshTimeLab;

    public Transform priceTr;
    #endregion
    #region Instance Variable
    /// <summary>
    /// One slot per offered quest; refreshQuests fills them by index and hides any slot left over.
    /// </summary>
    public QuestWantedItem[] questWantedItems = new QuestWantedItem[MOLQuest.WANTED_QUEST_NUMBER];

    public GuideModelSubPanel guideModel;

    public NGUIExtraTab funcTab;
    
    /// <summary>
    /// Measures real time between countdown ticks in fixedUpdate; created in initialize, so
    /// fixedUpdate relies on initialize having run first.
    /// </summary>
    private TimerInMillis timer;
    
    /// <summary>
    /// Milliseconds until the server's next automatic refresh, set from each info response and
    /// decreased by fixedUpdate.
    /// </summary>
    private long remainTime;

    /// <summary>
    /// Wanted quests finished today as reported by the server, raised locally on each successful
    /// reward response.
    /// </summary>
    int finishedCount = 0;

    /// <summary>
    /// Set by either response handler so the guide model's animation is re-chosen on a later
    /// fixedUpdate, after its model is available.
    /// </summary>
    private bool needAnimSet = false;
    
    private int freeRefreshCount;
    
    /// <summary>
    /// Free refreshes left: the VIP allowance in freeRefreshCount minus the number the server
    /// reports as used.
    /// </summary>
    private int remainFreeRefreshCount;

    bool isHideMainTrack = false;
    #endregion
    #region Functions
    /// <summary>
    /// True once finishedCount reaches the daily cap, including any value above it the server might
    /// send.
    /// </summary>
    public bool isWantedQuestMaxCount()
    {
        if (finishedCount >= MOLQuest.WANTED_QUEST_MAX_FINISH_COUNT)
            return true;
        return false;
    }

    /// <summary>
    /// Shows the fourth tab (main-quest tracking) only when a main quest exists, then re-lays out
    /// the tab bar.
    /// </summary>
    public void checkMainQuestState()
    {
        int mainQuestCode = MoeOfLegends.Util.gameMan.quest.minMainQuestCode();
        // int.MaxValue from minMainQuestCode means no main quest, so the config lookup is skipped
        // and questInfo stays null, which hides the tab.
        QuestBaseConf.Info questInfo = mainQuestCode != int.MaxValue ? MoeOfLegends.Util.confMan.questBaseConf.getInfoById(mainQuestCode) : null;
        funcTab.tabs[3].CachedGo.SetActive(!(questInfo == null));
        NGUIExtraExMethod.basedOnHideResetDisplay(funcTab, null, 160f);
    }

	/// <summary>
	/// Each time the panel opens it requests fresh wanted data, updates the tab reward marks and
	/// checks the main-quest tab.
	/// </summary>
	protected override void starting()
	{
		base.starting();

        // 每次开启随机任务面板检测
        sendQuestWantedInfoRequest();
        // 刷新界面显示
        refreshDisplayInfo();
        // 检查主线任务
        checkMainQuestState();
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
    /// Each tab's "spr_mark" child is shown when that tab has something to collect: daily reward,
    /// completed achievement, or a claimable wanted-quest reward.
    /// </summary>
    private void refreshDisplayInfo()
    {
        Transform dailyMarkTr = MoeOfLegends.Util.getChildBone(funcTab.tabs[0].CachedTr, "spr_mark");
        dailyMarkTr.gameObject.SetActive(MoeOfLegends.Util.gameMan.quest.canGetDailyQuestReward());
        
        Transform questMarkTr = MoeOfLegends.Util.getChildBone(funcTab.tabs[1].CachedTr, "spr_mark");
        questMarkTr.gameObject.SetActive( MoeOfLegends.Util.gameMan.quest.isAchievementCompleted );

        Transform wantedMarkTr = MoeOfLegends.Util.getChildBone(funcTab.tabs[2].CachedTr, "spr_mark");
        wantedMarkTr.gameObject.SetActive(MoeOfLegends.Util.gameMan.quest.canGetQuestReward((int)MOLQuest.QuestType.WANTED));
    }

    /// <summary>
    /// isForceRefresh is true only for the manual refresh button; the open and countdown paths send
    /// a plain info request.
    /// </summary>
    private void sendQuestWantedInfoRequest(bool isForceRefresh = false)
    {
        // While a quest operation is marked as in progress, no second request is sent. This also
        // keeps the countdown path in fixedUpdate from sending on every tick.
        if (MoeOfLegends.Util.gameMan.isDoing(GameMan.DoingThing.QUEST_OPERATION))
            return;

        QuestWantedInfoRequest req = new QuestWantedInfoRequest();
        req.IsForceRefresh = isForceRefresh;
        MoeOfLegends.Util.gameMan.msgMan.send(req.MajorId, req.MinorId, req, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<QuestWantedInfoRequest>());

        // Marks the quest operation as busy, with 5f as its duration argument, right after
        // sending.
        MoeOfLegends.Util.gameMan.setDoing(GameMan.DoingThing.QUEST_OPERATION, 5f);
    }

    /// <summary>
    /// A null list hides every slot. Otherwise slot i gets entry i. With 2 entries and 3 slots,
    /// slots 0 and 1 are filled and shown and slot 2 is hidden. Entries beyond the slot count are
    /// ignored.
    /// </summary>
    private void refreshQuests(List<QuestWantedInfo> questWantedInfoList, QuestWantedInfo acceptedQuestInfo)
    {
        if (questWantedInfoList == null)
        {
            for (int i = 0; i < questWantedItems.Length; i++)
                questWantedItems[i].CachedGo.SetActive(false);
            return ;
        }

        for (int i = 0; i < MOLQuest.WANTED_QUEST_NUMBER; i++)
        {
            if (i < questWantedInfoList.Count)
            {
                questWantedItems[i].setup(questWantedInfoList[i], acceptedQuestInfo, this);
                questWantedItems[i].CachedGo.SetActive(true);
            }
            else
                questWantedItems[i].CachedGo.SetActive(false);
        }
    }

	#region Events
	internal override void fixedUpdate()
	{
		base.fixedUpdate();

        // The countdown only advances when at least a second has passed.
        long elapsedTime = timer.getElapsedTime();
        if (elapsedTime >= 1000)
        {
            // The full measured time is subtracted, so a tick that arrives late still removes all
            // the time it covered.
            remainTime -= elapsedTime;
            if (remainTime > 0)
            {
                // Hours are not shown. 3725000 ms gives all = 3725, minutes = (3725 % 3600) / 60 =
                // 2, seconds = 3725 % 60 = 5, and the label reads "02:05".
                long all = remainTime / 1000;
                long minutes = (all % 3600) / 60;
                long seconds = all % 60;
                refreshTimeLab.text = string.Format("{0:00}:{1:00}", minutes, seconds);
            }
            else
                sendQuestWantedInfoRequest();
            // Called only inside the one-second branch, so shorter frame times keep building up
            // until a full second has passed.
            timer.update();
        }

        // Waits until the guide model has its transform, then sets the animation once.
        if (needAnimSet && guideModel.mobTr != null)
        {
            setMobAnim();
        }
    }

    /// <summary>
    /// Plays "joy" when an accepted wanted quest has reached its completion count, otherwise
    /// "idle1".
    /// </summary>
    private void setMobAnim()
    {
        bool round = false;
        // acceptWantedQuality of -1 means no wanted quest is accepted, so the quest scan is
        // skipped and the model idles.
        if (MoeOfLegends.Util.gameMan.quest.acceptWantedQuality != -1)
        {
            Dictionary<PID, QuestInfo>.ValueCollection values = MoeOfLegends.Util.gameMan.quest.quests.Values;

            foreach (QuestInfo questInfo in values)
            {
                QuestBaseConf.Info baseInfo = MoeOfLegends.Util.confMan.questBaseConf.getInfoById(questInfo.QuestCode);
                if (baseInfo.type == (int)MOLQuest.QuestType.WANTED)
                {
                    if (questInfo.Counter >= baseInfo.condCount)
                        round = true;
                    // Only the first wanted-type quest found is checked; the loop stops there
                    // whether or not it is complete.
                    break;
                }
            }
        }

        if (round)
        {
            guideModel.playAnim("joy");
        }
        else
        {
            guideModel.playAnim("idle1");
        }

        // Cleared so fixedUpdate does not replay the animation until a response sets the flag
        // again.
        needAnimSet = false;
    }
    
    /// <summary>
    /// The read-me group is visible only while the button is held down.
    /// </summary>
    private void onReadMeBtnPress(NGUIExtraControl sender, bool isDown)
    {
        readMeGroupGo.SetActive(isDown);
    }
    
	private void onBtnCloseClicked(NGUIExtraControl sender)
	{
		MoeOfLegends.Util.nguiExtraMan.destroyWidget(this);
	}

	/// <summary>
	/// Both branches end in a forced info request. A free refresh runs the callback at once;
	/// otherwise a cost prompt is shown first and runs it on confirm.
	/// </summary>
	private void onBtnRefreshClicked(NGUIExtraControl sender)
	{
        if (MoeOfLegends.Util.gameMan.isDoing(GameMan.DoingThing.QUEST_OPERATION))
            return;

        // Before refreshing, checks whether any slot still offers an unclaimed high-quality quest,
        // and if so asks for a second confirmation.
        NGUIExtraNotice.ButtonCallback noticeCallback = delegate(object refreshUserData)
        {
            bool hadHighQuality = false;
            for (int i = 0; i < MOLQuest.WANTED_QUEST_NUMBER; i++)
            {
                if (questWantedItems[i].isHighQualityRemained())
                {
                    hadHighQuality = true;
                    break;
                }
            }

            if (hadHighQuality)
            {
                MoeOfLegends.Util.nguiExtraMan.uiNotice.showPrompt(MoeOfLegends.Util._("There is high quality quest not receiving, continue refresh?"),
                                                       false, true, Color.clear, Color.clear, delegate(object userData)
                                                       {
                                                           sendQuestWantedInfoRequest(true);
                                                       },
                                                       null, null, null, null, null, string.Empty);
            }
            else
                sendQuestWantedInfoRequest(true);
        };

        // With free refreshes left, the cost prompt is skipped, but the high-quality check inside
        // the callback still applies.
        if (remainFreeRefreshCount > 0)
        {
            noticeCallback(null);
        }
        else
        {
            long rawCost = 0;
            int vip = 0;
            PlayerVipConf.Info nextVipInfo = null;
            // Looks up VIP data by each level's daily free wanted-refresh count. When nextVipInfo
            // is non-null, it supplies the level and free count for the hint line.
            MoeOfLegends.Util.gameMan.tokens.getNextVipLevel((v)=> { return v.dailyFreeWantedRefreshCount; }, out rawCost, out vip, out nextVipInfo);

            string text = MoeOfLegends.Util._("Pay 5 gold coins to refresh?");
            if (nextVipInfo != null)
            {
                text += "\n";
                text += string.Format(MoeOfLegends.Util._("VIP {0} can get {1} free times every day."), nextVipInfo.vip, nextVipInfo.dailyFreeWantedRefreshCount);
            }
            MoeOfLegends.Util.nguiExtraMan.uiNotice.showPrompt(text,
                false, true, Color.clear, Color.clear, noticeCallback,
                null, null, null, null, null, "enable_buy_refresh_wanted_pay_notice");
        }
	}

	/// <summary>
	/// Tab index 2 has no case, so selecting it opens nothing. The other tabs open their panels in
	/// the "FunctionWidget" layer.
	/// </summary>
	private void onTabFunctionChanged(NGUIExtraControl oldTab, NGUIExtraControl newTab)
	{
		int tabIndex = funcTab.getTabIndex(newTab);
		switch (tabIndex)
		{
		case 0:
            MoeOfLegends.Util.nguiExtraMan.showWidgetWithLoading("UI/panel_daily_check", "panel_daily_check", null, "FunctionWidget");
            break;
        case 1:
            if (!isHideMainTrack)
                MoeOfLegends.Util.nguiExtraMan.showWidgetWithLoading("UI/panel_achievement", "panel_achievement", null, "FunctionWidget");
            else
                MoeOfLegends.Util.nguiExtraMan.showWidgetWithLoading("UI/panel_achievement", "panel_achievement", null, "FunctionWidget");
			break;
		// Reachable only when checkMainQuestState has left the fourth tab active.
		case 3:
            MoeOfLegends.Util.nguiExtraMan.showWidgetWithLoading("UI/panel_main_task_track", "panel_main_task_track", null, "FunctionWidget");
			break;
		}
	}
    #endregion
    #region Message Handlers
    protected override void initialize()
    {
        base.initialize();
        timer = new TimerInMillis();
        // Tab changes are routed to onTabFunctionChanged for the panel's whole life; network
        // callbacks are registered here and removed in terminate.
        funcTab.onTabChangeE += onTabFunctionChanged;
        registerNetworkMessage();
    }

    protected override void terminate()
    {
        unregisterNetworkMessage();
        base.terminate();
    }

    private void registerNetworkMessage()
    {
        MoeOfLegends.Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_WANTED_INFO_RES, this.onQuestWantedInfoResponse, ThriftSerializerPool.getInstance().getSerializer<QuestWantedInfoResponse>().deserialize);
        MoeOfLegends.Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_GET_REWARD_RES, this.onQuestGetRewardResponse, ThriftSerializerPool.getInstance().getSerializer<QuestGetRewardResponse>().deserialize);
    }

    private void unregisterNetworkMessage()
    {
        // Removal is skipped when the game manager or its message manager no longer exist, since
        // their callbacks cannot be called then.
        if (MoeOfLegends.Util.gameMan == null || MoeOfLegends.Util.gameMan.msgMan == null)
        {
            return;
        }
        MoeOfLegends.Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_WANTED_INFO_RES, this.onQuestWantedInfoResponse, ThriftSerializerPool.getInstance().getSerializer<QuestWantedInfoResponse>().deserialize, true);
        MoeOfLegends.Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_GET_REWARD_RES, this.onQuestGetRewardResponse, ThriftSerializerPool.getInstance().getSerializer<QuestGetRewardResponse>().deserialize, true);
    }

    /// <summary>
    /// Only an OK reply updates the panel. Any other error code is ignored silently, and a reply of
    /// the wrong type is logged. Both handlers return true whatever the outcome.
    /// </summary>
    private bool onQuestWantedInfoResponse(byte majorId, int minorId, object msg)
    {
        QuestWantedInfoResponse resp = msg as QuestWantedInfoResponse;
        if (resp != null)
        {
            if ((int)resp.ErrorCode == (int)QuestWantedInfoErrorCode.OK)
            {
                refreshQuests(resp.AcceptableQuests, resp.AcceptedQuest);
                finishedCount = resp.FinishedCount ;
                // Shows rewards still claimable out of the cap: with a cap of 5 and 2 finished,
                // the label reads "3/5".
                getRewardCountLab.text = (MOLQuest.WANTED_QUEST_MAX_FINISH_COUNT - finishedCount) + "/" + MOLQuest.WANTED_QUEST_MAX_FINISH_COUNT;

                // The VIP level's daily free refreshes, less those the server counts as used.
                freeRefreshCount = (int)MoeOfLegends.Util.confMan.playerVipConf.getInfoByVip(MoeOfLegends.Util.gameMan.tokens.getVipLevel()).dailyFreeWantedRefreshCount;
                // With 3 free per day and 1 used, 2 remain. The button then shows the free count
                // and the price is hidden. At 0 or below, the text is cleared and the price is
                // shown.
                remainFreeRefreshCount = freeRefreshCount - resp.FreeRefreshCount;
                if (remainFreeRefreshCount > 0)
                {
                    refreshBtn.textLab.text = "[f1eb3c]" + string.Format(MoeOfLegends.Util._("(Free {0} times)"), remainFreeRefreshCount) + "[-]";
                    priceTr.gameObject.SetActive(false);
                }
                else
                {
                    refreshBtn.textLab.text = string.Empty;
                    priceTr.gameObject.SetActive(true);
                }

                // Restarts the countdown from the server's value. A zero or negative value leaves
                // the label untouched and makes fixedUpdate request again on its next one-second
                // tick.
                remainTime = resp.RemainingRefreshTime;
                if (remainTime > 0)
                {
                    long all = remainTime / 1000;
                    long minutes = (all % 3600) / 60;
                    long seconds = all % 60;
                    refreshTimeLab.text = string.Format("{0:00}:{1:00}", minutes, seconds);
                }
                needAnimSet = true;
            }
        }
        else
            Debug.LogError("Receive corrupted QuestWantedInfoResponse.");
        return true;
    }

    /// <summary>
    /// Each successful reward claim raises the finished count by one, never past the cap, and
    /// refreshes the label and tab marks without another server round trip.
    /// </summary>
    private bool onQuestGetRewardResponse(byte majorId, int minorId, object msg)
    {
        QuestGetRewardResponse resp = msg as QuestGetRewardResponse;
        if (resp != null)
        {
            if ((int)resp.ErrorCode == (int)QuestGetRewardErrorCode.OK)
            {
                if (finishedCount < MOLQuest.WANTED_QUEST_MAX_FINISH_COUNT)
                    finishedCount++;
                getRewardCountLab.text = (MOLQuest.WANTED_QUEST_MAX_FINISH_COUNT - finishedCount) + "/" + MOLQuest.WANTED_QUEST_MAX_FINISH_COUNT;
                needAnimSet = true;

                refreshDisplayInfo();
            }
        }
        else
            Debug.LogError("Receive corrupted QuestGetRewardResponse.");
        return true;
    }
    #endregion
    #endregion
}
