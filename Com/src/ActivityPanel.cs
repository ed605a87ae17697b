/*
 * Drives an activity panel that lists fixed achievement-based activities alongside server-sent
 * running activities and shows the selected one's details. On start it requests achievement states
 * and the activity list. The activity reply rebuilds the left button list and selects the first
 * button. A fixed button fills the right-hand labels, reward icons and get button from config and
 * achievement state. A running activity's button hands its ActivityInfo to a separate widget
 * instead. Network callbacks are registered in initialize and removed in terminate, and a
 * server-side "doing" flag keeps each request from being sent twice while it is pending.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Fenbemex.ExMethod.Collection;
using Fenbemex.ExMethod.IOSSafeLinq;

using MoeOfLegends;

using Org.ValvoLix.Roc;

public sealed class ActivityPanel : NGUIExtraWidget 
{
	/// <summary>
	/// Holds the achievement codes of the fixed activities. A fixed button's index picks its code
	/// here and its case in setDetail and checkButtonState. The rebuild loop creates buttons from
	/// index 1 upward.
	/// </summary>
	public int[] activityCode;
	public NGUIExtraIconButton[] rewardIconBtnArr;
	#region button hander
	public NGUIExtraButton getBtn;
	#endregion

	public UILabel activityTitle;
	public UILabel activityTipLab;
	public UILabel activityTimeTitle;
	public UILabel activityTimeLab;
	public UILabel activityContentTitle;
	public UILabel activityContentDescLab;
	public UILabel activityTakeConditionTitle;
	public UILabel activityTakeConditionDescLab;
	public UIScrollView leftScrollView;
	public NGUIExtraIconButton activityBtnTemplate;
	public NGUIExtraButton closeBtn;
	public NGUIExtraTab funcTab;
	public UIGrid actGrid;
	public DynamicActivityPanel dynamicActivityWidget;
	public GameObject rightContentGroup;
	public GameObject rightRewardGroup;

	/// <summary>
	/// Config entries keyed by achievement code, reloaded on every rebuild. Button text and loot
	/// lookups index it with activityCode values.
	/// </summary>
	private Dictionary<int, QuestAchievementConf.Info> questConfAchievement;
	
	/// <summary>
	/// Per-code achievement state, replaced by the game's achievement dictionary once the info
	/// reply succeeds. checkButtonState indexes it directly, so the code must be present by then.
	/// </summary>
	private Dictionary<int, Com.BradeRio.MoeOfLegends.GameServer.Protocol.QuestAchievementInfo> itemDicState = new Dictionary<int, Com.BradeRio.MoeOfLegends.GameServer.Protocol.QuestAchievementInfo>();

	/// <summary>
	/// Running activities left after filtering and sorting in the last info reply. It stays null
	/// until that reply lists some, and it is reused when a reward reply rebuilds the list.
	/// </summary>
	private Com.BradeRio.MoeOfLegends.GameServer.Protocol.ActivityInfo[] dynamicActivitiesArr;
	
	private List<NGUIExtraIconButton> lsButtons = new List<NGUIExtraIconButton>();

	/// <summary>
	/// Index of the fixed activity last clicked. The get button and the reward reply both act on
	/// it.
	/// </summary>
	private int nSelectedIdx;

	private NGUIExtraWidget parentWidget;

	/// <summary>
	/// Hides the parent's GameObject while this panel is up. The parent is destroyed together with
	/// this panel when another tab is chosen.
	/// </summary>
	public void setParent(NGUIExtraWidget parent) {
		this.parentWidget = parent;
		parent.CachedGo.SetActive(false);
	}

	/// <summary>
	/// The callback list is cleared first so that enabling the panel again does not add a second
	/// handler.
	/// </summary>
	private void OnEnable() {
		getBtn.clickCallbacks.Clear();
		getBtn.clickCallbacks.Add(this.onGetBtnClicked);
	}

	protected override void starting () { 
		base.starting ();

		// Tab markers are refreshed before the request replies arrive.
		this.detectionTabTip();
		
		rightContentGroup.SetActive(true);
		dynamicActivityWidget.CachedGo.SetActive(false);

		// The fixed activities' states come with the achievement info.
		if(!Util.gameMan.isDoing(GameMan.DoingThing.ACHIEVEMENT_INFO)) {
			var req = new Com.BradeRio.MoeOfLegends.GameServer.Protocol.QuestAchievementInfoRequest();
			Util.gameMan.msgMan.send((byte)req.MajorId, (int)req.MinorId, req, ThriftSerializerPool.getInstance().getSerializer<Com.BradeRio.MoeOfLegends.GameServer.Protocol.QuestAchievementInfoRequest>());
			Util.gameMan.setDoing(GameMan.DoingThing.ACHIEVEMENT_INFO, 5f);
		}
		// Then the running activities, the list being built from their reply.
		var activityReq = new Com.BradeRio.MoeOfLegends.GameServer.Protocol.ActivityInfoRequest();
		Util.gameMan.msgMan.send((byte)activityReq.MajorId, (int)activityReq.MinorId, activityReq, ThriftSerializerPool.getInstance().getSerializer<Com.BradeRio.MoeOfLegends.GameServer.Protocol.ActivityInfoRequest>());
	}


	/// <summary>
	/// Rebuilds every left button and keeps the highlight on the same position. The position is
	/// read from the sprite name, then the config map is reloaded and the old buttons destroyed.
	/// Fixed buttons are built first, running activities after them, and the list is then laid out
	/// as a vertical grid 95 units apart.
	/// </summary>
	private void getAllAchievementFromConf(int newCategory = 0, object[] newCategoryUserData = null) {
		// save last user selected tag
		int nPrevSelected = lsButtons.IndexOf(m => m.transform.FindAllChild<UISprite>("spr_bg").spriteName == "ui_sprscale_anniu1");

		questConfAchievement = Util.confMan.questAchievementConf.getUniqueIdMap();
		
		lsButtons.DestroyAndClear();
		
		// Starting at 1, a code array of length 4 yields fixed buttons 1, 2 and 3.
		for(int i = 1; i < activityCode.Length; i++)
		{
			refreshLeftBtns(i);
		}

		if(newCategoryUserData != null) {
			// index is the length of the code.
			// this makes sure we didn't conflict with the old buttons.
			int _j = activityCode.Length;
			int i = 0;
			// With a code array of length 4 and two running activities, _j takes 4 and 5 while i
			// takes 0 and 1. Those buttons are named btn_activity_4 and btn_activity_5. The loop
			// bound comes from the array length.
			for(; _j < activityCode.Length + newCategoryUserData.Length; _j++, i++) {
				refreshLeftBtns(_j, newCategoryUserData[i]);
			}
		}


		lsButtons.PositionGridVSort(Vector2.zero, 0f, -95f, 1);



		// Highlight is restored only by position. If the rebuilt list is too short for the old
		// index, no highlight is restored.
		if(nPrevSelected > -1 && nPrevSelected < lsButtons.Count) {
			var spr_bg = lsButtons[nPrevSelected].transform.FindAllChild<UISprite>("spr_bg");

			spr_bg.spriteName = "ui_sprscale_anniu1";
		}

	}

	/// <summary>
	/// Fills the right-hand text for fixed activity 1, 2 or 3. Each case switches the section
	/// titles on or off and blanks the labels it hides. Any other index leaves the labels as they
	/// were.
	/// </summary>
	private void setDetail(int idx) {
		switch(idx) {
			case 1:
				activityTitle.text = Util._("Activity Five Stars Title");
				activityTimeTitle.gameObject.SetActive(false);
				activityTimeLab.text = string.Empty;
				activityContentTitle.gameObject.SetActive(true);
				activityContentDescLab.text = Util._("Activity Five Stars Desc");
				activityTakeConditionTitle.gameObject.SetActive(false);
				activityTakeConditionDescLab.text = string.Empty;
				break;
			case 2:
				activityTitle.text = Util._("Activity Cellphone Bind Title");
				activityTimeTitle.gameObject.SetActive(false);
				activityTimeLab.text = string.Empty;
				activityContentTitle.gameObject.SetActive(true);
				activityContentDescLab.text = Util._("Activity Cellphone Bind Desc");
				activityTakeConditionTitle.gameObject.SetActive(false);
				activityTakeConditionDescLab.text = string.Empty;
				break;
			case 3:
				activityTitle.text = Util._("Activity Invite Friends Title");
				activityTimeTitle.gameObject.SetActive(true);
				activityTimeLab.text = Util._("Forever");
				activityContentTitle.gameObject.SetActive(true);
				activityContentDescLab.text = Util._("Activity Invite Friends Desc");
				activityTakeConditionTitle.gameObject.SetActive(true);
				activityTakeConditionDescLab.text = Util._("Facebook get reward condition");
				break;
		}
	}

	/// <summary>
	/// Returns true as soon as any recharge count is above zero. An empty array or all zeros gives
	/// false.
	/// </summary>
	private bool checkRecharge() {
		int i = 0;
		for(i = 0; i < Util.gameMan.tokens.rechargeCounts.Length; i++) {
			if(Util.gameMan.tokens.rechargeCounts[i] > 0) break;
		}
		if(i < Util.gameMan.tokens.rechargeCounts.Length)
			return true;
		return false;
	}
	
	private void checkButtonState(int idx) {
		switch(idx) {
			case 1:
				// A RewardTime of 0 means not yet collected. The label then depends on the
				// fiveStars flag: "evaluate" before the first click and "Can Get" after it. Both
				// keep the button enabled, while a nonzero RewardTime disables it.
				if(itemDicState[activityCode[idx]].RewardTime == 0) {
					if(!Util.gameMan.quest.fiveStars) {
						getBtn.Enable = true;
						getBtn.textLab.text = Util._("evaluate");
					}
					else {
						getBtn.Enable = true;
						getBtn.textLab.text = Util._("Can Get");
					}
				}
				else {
					getBtn.Enable = false;
					getBtn.textLab.text = Util._("got");
				}
				break;
			case 3:
				break;
		}
	}
	
	/// <summary>
	/// Shows the marker on each of the first four tabs from its own condition. Tab 0 is this
	/// panel's rewards, followed by the month card, the daily check-in and the free stamina.
	/// funcTab must have at least four tabs.
	/// </summary>
	public void detectionTabTip() {
		Util.getChildBone(funcTab.tabs[0].CachedTr, "spr_mark", 0).gameObject.SetActive(Util.gameMan.quest.canGetActivityReward() || Util.gameMan.quest.isActivityConditionCompleted);
		Util.getChildBone(funcTab.tabs[1].CachedTr, "spr_mark", 0).gameObject.SetActive(Util.gameMan.tokens.canDrawAnyMonthCard());
		Util.getChildBone(funcTab.tabs[2].CachedTr, "spr_mark", 0).gameObject.SetActive(!Util.gameMan.player.isCheckedInToday);
		Util.getChildBone(funcTab.tabs[3].CachedTr, "spr_mark", 0).gameObject.SetActive(Util.gameMan.tokens.canReceiveFreePhysical());
	}

	#region left buttons
	/// <summary>
	/// Clones the template under the grid and registers the shared click handler. It sets user data
	/// to tell the button types apart: an int index for a fixed activity, or the ActivityInfo
	/// object for a running one. onActivityBtnClicked branches on that type.
	/// </summary>
	private void refreshLeftBtns(int idx, object userData = null) {
		NGUIExtraIconButton tmpBtn = Instantiate(activityBtnTemplate) as NGUIExtraIconButton;
		tmpBtn.gameObject.SetActive(true);
		tmpBtn.transform.parent = actGrid.transform;
		tmpBtn.transform.position = Vector3.zero;
		tmpBtn.transform.localScale = Vector3.one;
		tmpBtn.name = "btn_activity_" + idx;

		tmpBtn.clickCallbacks.Add(this.onActivityBtnClicked);

		if(userData == null) {
			tmpBtn.UserData = idx;
			// Indices at or past the code array length get no config text here.
			if(idx < activityCode.Length)
				tmpBtn.textLab.text = questConfAchievement[activityCode[idx]].desc;

		}
		else {
			var dynamicActUserData = userData as Com.BradeRio.MoeOfLegends.GameServer.Protocol.ActivityInfo;
			tmpBtn.textLab.text = dynamicActUserData.Name;
			tmpBtn.UserData = dynamicActUserData;
			tmpBtn.transform.FindAllChild<UISprite>("spr_tubiao").spriteName = dynamicActUserData.Icon;

			// The red mark is shown when at least one sub-activity passes
			// MOLQuest.subActivityDetection.
			if(dynamicActUserData.SubActivities.Any(subAct =>
			{
				return MOLQuest.subActivityDetection(subAct);
			})) 
				tmpBtn.transform.FindAllChild<UISprite>("spr_mark").cachedGameObject.SetActive(true);
			else
				tmpBtn.transform.FindAllChild<UISprite>("spr_mark").cachedGameObject.SetActive(false);
			
		}


		switch(idx)
		{
		case 1:
			tmpBtn.contentSpr.spriteName = "ui_spr_wuxingjiangli";
			break;
		}
		
		// Index 0 also fills the right side with activity 1's rewards, button state and details.
		if(idx == 0)
		{
			List<InvLootConf.Info> lootList = Util.confMan.invLootConf.getInfoById(questConfAchievement[activityCode[0]].lootId);
			refreshRewardIcons(lootList);
			checkButtonState(1);
			setDetail(1);	
			rightRewardGroup.SetActive(true);
		}
		lsButtons.Add(tmpBtn);
	}
	
	/// <summary>
	/// Hides every reward slot, then fills slots 0 to Count-1 in order. The loot list must not be
	/// longer than rewardIconBtnArr. A loot count of 1 leaves the number label blank, while a count
	/// of 3 shows "3".
	/// </summary>
	private void refreshRewardIcons(List<InvLootConf.Info> lootId) {
		rewardIconBtnArr.ForEach(m => 
		{
			m.CachedGo.SetActive(false);
		});
		int i = 0;
		for(; i < lootId.Count; i++) {
			int toId = lootId[i].invId;
			InvBaseConf.Info info = Util.confMan.invBaseConf.getInfoById(toId);
			rewardIconBtnArr[i].textLab.text = info.name;
			if(lootId[i].count > 1) {
				rewardIconBtnArr[i].txtLayers[0].text = lootId[i].count.ToString();
			} else {
				rewardIconBtnArr[i].txtLayers[0].text = string.Empty;
			}
			rewardIconBtnArr[i].CachedGo.SetActive(true);
			// The icon atlas loads asynchronously and Util.onUISpriteLoaded applies the sprite
			// later. The asset name is the file name with ".unity3d" removed.
			Util.resMan.loadResource("prefabs/icons/" + info.iconFileName, info.iconFileName.Replace(".unity3d", string.Empty), typeof(UIAtlas), 0, Util.onUISpriteLoaded, new Util.UISpriteLoadedUserData(rewardIconBtnArr[i].contentSpr, info.iconSpriteName), "Icon");
			rewardIconBtnArr[i].frameSpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)info.quality);
			rewardIconBtnArr[i].showFrame(true);
			rewardIconBtnArr[i].UserData = info.id;
			rewardIconBtnArr[i].GetComponent<UnityEngine.BoxCollider>().enabled = true;
		}

	}

	#endregion


	#region handler
	/// <summary>
	/// Any tab other than 0 destroys this panel and its parent when a parent is set, then opens
	/// that tab's own widget. Tab 0 opens nothing.
	/// </summary>
	private void onTabFunctionChanged(NGUIExtraControl oldTab, NGUIExtraControl newTab) {
		int newIdx = funcTab.getTabIndex(newTab);
		// except the first tab, all the others a seperate widget.
		if(newIdx != 0 && parentWidget != null) {
			Util.nguiExtraMan.destroyWidget(this);
			Util.nguiExtraMan.destroyWidget(parentWidget);
		}

		switch(newIdx) {
		case 1:
			Util.nguiExtraMan.showWidgetWithLoading("UI/panel_month_card", "panel_month_card", null, "FunctionWidget");
			break;
		case 2:
			Util.nguiExtraMan.showWidgetWithLoading("UI/panel_daily", "panel_daily", null, "FunctionWidget");
			break;
		case 3:
			Util.nguiExtraMan.showWidgetWithLoading("UI/panel_get_free_physical_power", "panel_get_free_physical_power", null, "FunctionWidget");
			break;

		case 4:
			Util.nguiExtraMan.showWidgetWithLoading("UI/panel_convert", "panel_convert", null, "FunctionWidget");
			break;
		}

		// The paging sound is skipped when there is no previous tab.
		if(oldTab != null) {
			var clip = Resources.Load("Audio/paging", typeof(AudioClip)) as AudioClip;
			NGUITools.PlaySound(clip);
		}
	}
	
	private void onRewardIconBtnArrClicked(NGUIExtraControl sender) {
	}
	
	/// <summary>
	/// For activity 1, the first click opens a web page and sets fiveStars without sending
	/// anything. A later click sends the reward request. checkButtonState then updates the label to
	/// match.
	/// </summary>
	private void onGetBtnClicked(NGUIExtraControl sender) {
		bool needSendMsg = false;
		switch(nSelectedIdx) {
			case 1:
				if(!Util.gameMan.quest.fiveStars) {
					getBtn.GetComponent<UIButton>().normalSprite = "ui_sprscale_anniu1";
					needSendMsg = false;
					Application.OpenURL("http://review.example/");
					Util.gameMan.quest.fiveStars = true;
				}
				else {
					needSendMsg = true;
				}
				break;
			case 3:
				break;
		}
		checkButtonState(nSelectedIdx);

		if(needSendMsg) {
			// A request that is still pending blocks a repeat until
			// onQuestAchievementGetRewardResponse clears the flag on success, or the 5 second
			// value lapses.
			if(Util.gameMan.isDoing(GameMan.DoingThing.ACHIEVEMENT_GET_REWARD))
				// ignore the click request.
				return;

			var req = new Com.BradeRio.MoeOfLegends.GameServer.Protocol.QuestAchievementGetRewardRequest();

			req.AchievementCode = activityCode[nSelectedIdx];

			Util.gameMan.msgMan.send((byte)req.MajorId, (int)req.MinorId, req, ThriftSerializerPool.getInstance().getSerializer<Com.BradeRio.MoeOfLegends.GameServer.Protocol.QuestAchievementGetRewardRequest>());

			Util.gameMan.setDoing(GameMan.DoingThing.ACHIEVEMENT_GET_REWARD, 5f);
		}

	}
	
	/// <summary>
	/// Resets the second UISprite in each button's hierarchy and marks the sender's. This is the
	/// same sprite name that getAllAchievementFromConf reads to restore the highlight.
	/// </summary>
	private void onActivityBtnClicked(NGUIExtraControl sender) {
		for(int i = 0; i < lsButtons.Count; i++)
		{
			lsButtons[i].GetComponentsInChildren<UISprite>()[1].spriteName = "ui_sprscale_anniu2";
		} 
		sender.GetComponentsInChildren<UISprite>()[1].spriteName = "ui_sprscale_anniu1";


		// An int marks a fixed activity. Its details, rewards and button state are drawn from the
		// config and the achievement state at that index.
		if(sender.UserData is int) {
			int n = (int)sender.UserData;
			rightContentGroup.SetActive(true);
			rightRewardGroup.SetActive(true);

			dynamicActivityWidget.CachedGo.SetActive(false);
			getBtn.GetComponent<UIButton>().normalSprite = "ui_sprscale_anniu3";
			nSelectedIdx = n;
			setDetail(n);	
			List<InvLootConf.Info> info = Util.confMan.invLootConf.getInfoById(questConfAchievement[activityCode[n]].lootId);
			refreshRewardIcons(info);
			checkButtonState(n);

		} else {

			// Any other user data is treated as a running activity. The fixed content groups are
			// hidden and the ActivityInfo is passed to the dynamic widget.
			var dynamicActivityInfo = sender.UserData as Com.BradeRio.MoeOfLegends.GameServer.Protocol.ActivityInfo;

			rightContentGroup.SetActive(false);
			rightRewardGroup.SetActive(false);
			dynamicActivityWidget.CachedGo.SetActive(true);  
			dynamicActivityWidget.setup(dynamicActivityInfo);
		}


	}
	
	private void onBtnCloseClicked(NGUIExtraControl sender) {
		Util.nguiExtraMan.destroyWidget(this);
	}
	#endregion
	
	#region erlang handler
	/// <summary>
	/// Callbacks are registered here, before starting sends the requests whose replies they handle.
	/// </summary>
	protected override void initialize() {
		base.initialize();
		funcTab.onTabChangeE += onTabFunctionChanged;
		registerNetworkMessage();
	}

	/// <summary>
	/// Callbacks are removed before the base teardown so that no reply reaches a destroyed panel.
	/// </summary>
	protected override void terminate() {
		unregisterNetworkMessage();
		base.terminate();
	}

	private void registerNetworkMessage() {
		Util.gameMan.msgMan.addMessageCallback((byte)Com.BradeRio.MoeOfLegends.GameServer.Protocol.GameServerMajorId.MOL, (int)Com.BradeRio.MoeOfLegends.GameServer.Protocol.GameServerMinorId.ACTIVITY_INFO_RES, this.onActivityInfoResponse, ThriftSerializerPool.getInstance().getSerializer<Com.BradeRio.MoeOfLegends.GameServer.Protocol.ActivityInfoResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)Com.BradeRio.MoeOfLegends.GameServer.Protocol.GameServerMajorId.MOL, (int)Com.BradeRio.MoeOfLegends.GameServer.Protocol.GameServerMinorId.ACTIVITY_GET_REWARD_RES, this.onActivityGetRewardResponse, ThriftSerializerPool.getInstance().getSerializer<Com.BradeRio.MoeOfLegends.GameServer.Protocol.ActivityGetRewardResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)Com.BradeRio.MoeOfLegends.GameServer.Protocol.GameServerMajorId.MOL, (int)Com.BradeRio.MoeOfLegends.GameServer.Protocol.GameServerMinorId.QUEST_ACHIEVEMENT_INFO_RES, this.onQuestAchievementResponse, ThriftSerializerPool.getInstance().getSerializer<Com.BradeRio.MoeOfLegends.GameServer.Protocol.QuestAchievementInfoResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)Com.BradeRio.MoeOfLegends.GameServer.Protocol.GameServerMajorId.MOL, (int)Com.BradeRio.MoeOfLegends.GameServer.Protocol.GameServerMinorId.QUEST_ACHIEVEMENT_GET_REWARD_RES, this.onQuestAchievementGetRewardResponse, ThriftSerializerPool.getInstance().getSerializer<Com.BradeRio.MoeOfLegends.GameServer.Protocol.QuestAchievementGetRewardResponse>().deserialize);
	}

	private void unregisterNetworkMessage() {
		// Nothing is removed when the game manager or its message manager is already gone.
		if (Util.gameMan == null || Util.gameMan.msgMan == null) {
			return;
		}
		Util.gameMan.msgMan.removeMessageCallback((byte)Com.BradeRio.MoeOfLegends.GameServer.Protocol.GameServerMajorId.MOL, (int)Com.BradeRio.MoeOfLegends.GameServer.Protocol.GameServerMinorId.ACTIVITY_INFO_RES, this.onActivityInfoResponse, ThriftSerializerPool.getInstance().getSerializer<Com.BradeRio.MoeOfLegends.GameServer.Protocol.ActivityInfoResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)Com.BradeRio.MoeOfLegends.GameServer.Protocol.GameServerMajorId.MOL, (int)Com.BradeRio.MoeOfLegends.GameServer.Protocol.GameServerMinorId.ACTIVITY_GET_REWARD_RES, this.onActivityGetRewardResponse, ThriftSerializerPool.getInstance().getSerializer<Com.BradeRio.MoeOfLegends.GameServer.Protocol.ActivityGetRewardResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)Com.BradeRio.MoeOfLegends.GameServer.Protocol.GameServerMajorId.MOL, (int)Com.BradeRio.MoeOfLegends.GameServer.Protocol.GameServerMinorId.QUEST_ACHIEVEMENT_INFO_RES, this.onQuestAchievementResponse, ThriftSerializerPool.getInstance().getSerializer<Com.BradeRio.MoeOfLegends.GameServer.Protocol.QuestAchievementInfoResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)Com.BradeRio.MoeOfLegends.GameServer.Protocol.GameServerMajorId.MOL, (int)Com.BradeRio.MoeOfLegends.GameServer.Protocol.GameServerMinorId.QUEST_ACHIEVEMENT_GET_REWARD_RES, this.onQuestAchievementGetRewardResponse, ThriftSerializerPool.getInstance().getSerializer<Com.BradeRio.MoeOfLegends.GameServer.Protocol.QuestAchievementGetRewardResponse>().deserialize, true);
	}

	/// <summary>
	/// Builds the list from the activity reply. With no activities only fixed buttons are made.
	/// Otherwise, the running activities are filtered, sorted and stored before the list is
	/// rebuilt.
	/// </summary>
	private bool onActivityInfoResponse(byte majorId, int minorId, object msg) {
		var responseObj = msg as Com.BradeRio.MoeOfLegends.GameServer.Protocol.ActivityInfoResponse;

		if(responseObj.Activities == null) {
			getAllAchievementFromConf();
		} else {
			// filter
			var filteredDynamicActivitiesArr = responseObj.Activities.Where(m => 
											m.BeginTime == 0 || m.EndTime == 0 || (Util.gameMan.player.serverTime >= m.BeginTime && Util.gameMan.player.serverTime <= m.EndTime));
			var list = filteredDynamicActivitiesArr.ToList();
			// order by string in ascending order
			list.Sort((l, r) => string.CompareOrdinal(l.Id, r.Id));

			dynamicActivitiesArr = list.ToArray();

			getAllAchievementFromConf(dynamicActivitiesArr.Length, dynamicActivitiesArr);
		}



		// Calls the first button's first click callback to select it as if it had been clicked.
		lsButtons[0].clickCallbacks[0](lsButtons[0]);

		return true;
	}	

	private bool onActivityGetRewardResponse(byte majorId, int minorId, object msg) {
		var responseObj = msg as Com.BradeRio.MoeOfLegends.GameServer.Protocol.ActivityGetRewardResponse;
		if(responseObj != null && responseObj.ErrorCode == 0) {
			// Rebuilds with the stored running activities. A null array leaves only the fixed
			// buttons.
			getAllAchievementFromConf(dynamicActivitiesArr == null ? 0 : dynamicActivitiesArr.Length, dynamicActivitiesArr);
			detectionTabTip();
		}
		return true;
	}
	
	internal bool onQuestAchievementResponse(byte majorId, int minorId, object msg) {
		Com.BradeRio.MoeOfLegends.GameServer.Protocol.QuestAchievementInfoResponse rsp = msg as Com.BradeRio.MoeOfLegends.GameServer.Protocol.QuestAchievementInfoResponse;
		if(rsp == null) {
			Debug.LogError("Receive an interrupted QuestAchievementResponse message.");
		} else {
			if(rsp.ErrorCode == 0) {
				Util.gameMan.clearDoing(GameMan.DoingThing.ACHIEVEMENT_INFO);
				// Takes the game's achievement dictionary by reference, so later changes there
				// show up in checkButtonState.
				itemDicState = Util.gameMan.quest.achievements;
			}
		}
		return true;
	}
	
	internal bool onQuestAchievementGetRewardResponse(byte majorId, int minorId, object msg) {
		Com.BradeRio.MoeOfLegends.GameServer.Protocol.QuestAchievementGetRewardResponse rsp = msg as Com.BradeRio.MoeOfLegends.GameServer.Protocol.QuestAchievementGetRewardResponse;
		if(rsp == null) {
			Debug.LogError("Receive an interrupted QuestAchievementGetRewardResponse message.");
		} else {
			if(rsp.ErrorCode == 0) {
				Util.gameMan.clearDoing(GameMan.DoingThing.ACHIEVEMENT_GET_REWARD);
				// Refreshes the get button for the current selection, which shows "got" once
				// RewardTime is set.
				checkButtonState(nSelectedIdx);
			}
		}
		return true;
	}
	#endregion
}
