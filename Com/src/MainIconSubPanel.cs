/*
 * Shows and arranges the main screen's feature buttons, their reminder badges and the online gift
 * countdown. FixedUpdate drives two real-time timers: every 10 seconds it recomputes visibility,
 * layout and badges, and every second it updates the gift countdown. Server responses and
 * notifications call the same refresh methods sooner. A successful gift claim resets
 * nextGiftbagInfoIndex, so the next countdown pass searches for the following gift. initialize
 * registers the message callbacks and terminate removes them, while button handlers open other
 * panels, several of them gated by function unlock checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Fenbemex.ExMethod.IOSSafeLinq;

public sealed class MainIconSubPanel : NGUIExtraSubWidget
{
	/// <summary>
	/// Period, in seconds, of the visibility and badge check that FixedUpdate schedules.
	/// </summary>
	private const float CHECK_FUNCTION_AVAILABLE_TIME = 10f;

	/// <summary>
	/// Period, in seconds, of the online gift countdown refresh.
	/// </summary>
	private const float ONLINE_GIFTBAG_UPDATE_TIME = 1f;

	public UITweener panelTweener;

	public NGUIExtraIconButton rechargeBtn;

	public NGUIExtraIconButton alchemyBtn;

	public NGUIExtraIconButton lotteryBtn;

	public NGUIExtraIconButton worldBossBtn;

	public NGUIExtraIconButton onlineGiftBagBtn;

	public NGUIExtraIconButton taskBtn;

	public NGUIExtraIconButton giftBagBtn;

	public NGUIExtraIconButton fightBtn;

	public NGUIExtraIconButton faqBtn;

	public UnityEngine.GameObject onlineGiftFx;

	/// <summary>
	/// Real-time deadline for the next check; its starting value of 0 makes the first FixedUpdate
	/// run the check at once.
	/// </summary>
	private float nextCheckFuncAvailableTime;

	/// <summary>
	/// Real-time deadline for the next countdown refresh, pushed one second ahead by each
	/// onlineGiftbagInfoRefresh call.
	/// </summary>
	private float nextOnlineGiftbagUpdateTime;

	/// <summary>
	/// Position of the next unclaimed gift in the id-sorted gift config list, or -1 when it has not
	/// been located yet or no gift remains.
	/// </summary>
	private int nextGiftbagInfoIndex = -1;

	/// <summary>
	/// Same pattern as the header panel: Fight2 plays the tweener in reverse, and any other scene
	/// plays it forward.
	/// </summary>
	public void onSceneChanged(SceneMan.SceneType oldSceneType, SceneMan.SceneType newSceneType, int slot)
	{
		if (newSceneType == SceneMan.SceneType.Fight2)
		{
			panelTweener.PlayReverse();
		}
		else
		{
			panelTweener.PlayForward();
		}
	}

	/// <summary>
	/// The initial layout uses playAni false, so buttons snap into place instead of tweening from
	/// where the prefab left them.
	/// </summary>
	protected override void starting()
	{
		base.starting();
		onlineGiftbagInfoRefresh();
		funcUnlockDetection(playAni: false);
	}

	/// <summary>
	/// Uses realtimeSinceStartup, which Time.timeScale does not affect, so both timers keep their
	/// pace when game time is slowed or paused.
	/// </summary>
	internal void FixedUpdate()
	{
		if (UnityEngine.Time.realtimeSinceStartup >= nextCheckFuncAvailableTime)
		{
			MOLHero.checkWorldBoss();
			// The next deadline is measured from now rather than added to the old deadline, so a
			// stall does not cause a burst of catch-up checks.
			nextCheckFuncAvailableTime = UnityEngine.Time.realtimeSinceStartup + 10f;
			funcUnlockDetection();
			refreshActivityAvailable();
		}
		if (UnityEngine.Time.realtimeSinceStartup >= nextOnlineGiftbagUpdateTime)
		{
			onlineGiftbagInfoRefresh();
		}
	}

	/// <summary>
	/// Works in two phases: it locates the next gift if the index is unset, then shows either that
	/// gift's countdown or a claimable state. Every path reschedules the next call one second
	/// ahead.
	/// </summary>
	public void onlineGiftbagInfoRefresh()
	{
		if (nextGiftbagInfoIndex == -1)
		{
			// The lookup runs only while the index is -1. In ascending id order, the first id
			// above the player's last claimed code is chosen, so ids 1, 2, 3 with last code 1
			// yield index 1 (id 2). If no id is larger, the index stays -1 and the button is
			// hidden below.
			List<InvDurationGiftbagConf.Info> list = new List<InvDurationGiftbagConf.Info>(Util.confMan.invDurationGiftbagConf.getUniqueIdMap().Values);
			list.Sort((InvDurationGiftbagConf.Info l, InvDurationGiftbagConf.Info r) => l.id - r.id);
			int i = 0;
			for (int count = list.Count; i < count; i++)
			{
				if (list[i].id > Util.gameMan.player.lastGetDurationGiftbagCode)
				{
					nextGiftbagInfoIndex = i;
					break;
				}
			}
		}
		if (nextGiftbagInfoIndex != -1)
		{
			// This list and the click handler's are sorted the same way, as is the gift panel's, so
			// the index stored above names the same gift in each.
			List<InvDurationGiftbagConf.Info> list2 = new List<InvDurationGiftbagConf.Info>(Util.confMan.invDurationGiftbagConf.getUniqueIdMap().Values);
			list2.Sort((InvDurationGiftbagConf.Info l, InvDurationGiftbagConf.Info r) => l.id - r.id);
			onlineGiftBagBtn.gameObject.SetActive(value: true);
			// Computes the gift's wait in milliseconds minus the time since the last claim; the
			// long cast before multiplying keeps large minute counts from overflowing int. A
			// 5-minute gift with 120000 ms elapsed shows 180000 ms formatted by F.Time.
			long remainingTime = (long)list2[nextGiftbagInfoIndex].mins * 60L * 1000L - Util.gameMan.player.nowToLastGetDurationGiftbagTime;
			// At zero or below the gift is ready: the label switches to "Can Get" and the effect
			// and mark sprite are shown. Otherwise both are hidden and the countdown is shown.
			if (remainingTime <= 0)
			{
				onlineGiftBagBtn.setText(Util._("Can Get"));
				onlineGiftFx.SetActive(value: true);
				onlineGiftBagBtn.transform.FindAllChild("spr_mark").SetActive(value: true);
			}
			else
			{
				onlineGiftFx.SetActive(value: false);
				onlineGiftBagBtn.setText(remainingTime.ToString(F.Time));
				onlineGiftBagBtn.transform.FindAllChild("spr_mark").SetActive(value: false);
			}
		}
		else
		{
			onlineGiftBagBtn.gameObject.SetActive(value: false);
			if (onlineGiftBagBtn.gameObject.activeInHierarchy)
			{
				funcUnlockDetection();
			}
		}
		nextOnlineGiftbagUpdateTime = UnityEngine.Time.realtimeSinceStartup + 1f;
	}

	/// <summary>
	/// Sets the first overlay layer, the badge, on the gift and task buttons from current player,
	/// token and quest state; no message contents are read here.
	/// </summary>
	public void refreshActivityAvailable()
	{
		// The gift badge shows when any one condition holds; the check-in condition counts only
		// once unlock id 22 is open.
		bool flag = (Util.gameMan.tokens.canDrawAnyMonthCard() || (GameMan.isFuncUnlock(22) && !Util.gameMan.player.isCheckedInToday) || Util.gameMan.tokens.canReceiveFreePhysical() || Util.gameMan.quest.canGetActivityReward() || Util.gameMan.quest.isActivityConditionCompleted) ? true : false;
		giftBagBtn.overLayers[0].spr.cachedGameObject.SetActive(flag);
		// Task badge rules depend on level. Levels 9 to 11 watch achievements only, level 12 and
		// up also watches daily and quest rewards, and below 9 the badge is left as it was.
		if (Util.gameMan.hero.level >= 9 && Util.gameMan.hero.level < 12)
		{
			taskBtn.overLayers[0].spr.cachedGameObject.SetActive(Util.gameMan.quest.isAchievementCompleted);
		}
		else if (Util.gameMan.hero.level >= 12)
		{
			bool active = Util.gameMan.quest.canGetDailyQuestReward() || Util.gameMan.quest.isAchievementCompleted || Util.gameMan.quest.canGetQuestReward(3);
			taskBtn.overLayers[0].spr.cachedGameObject.SetActive(active);
		}
	}

	/// <summary>
	/// Public entry point that reruns visibility and layout with animation.
	/// </summary>
	public void updateFunc()
	{
		funcUnlockDetection();
	}

	/// <summary>
	/// Updates which gated buttons are visible, then packs every visible button into a grid.
	/// playAni decides whether buttons already on screen slide to their new slots.
	/// </summary>
	private void funcUnlockDetection(bool playAni = true)
	{
		UnityEngine.GameObject[] buttons = new UnityEngine.GameObject[7]
		{
			onlineGiftBagBtn.CachedGo,
			taskBtn.CachedGo,
			rechargeBtn.CachedGo,
			giftBagBtn.CachedGo,
			alchemyBtn.CachedGo,
			worldBossBtn.CachedGo,
			faqBtn.CachedGo
		};
		IEnumerable<UnityEngine.GameObject> previouslyActive = SafeLinq.Where(buttons, (UnityEngine.GameObject m) => m.activeSelf);
		// The world boss button needs both the unlock and checkWorldBoss to be true. The FAQ
		// button appears whenever triggeredFaqId is nonzero.
		bool worldBossAvailable = GameMan.isFuncUnlock(33) && MOLHero.checkWorldBoss();
		worldBossBtn.CachedGo.SetActive(worldBossAvailable);
		giftBagBtn.CachedGo.SetActive(GameMan.isFuncUnlock(21));
		faqBtn.CachedGo.SetActive(Util.settingMan.triggeredFaqId != 0);
		// Visible buttons are ordered by GameObject name, so grid order follows object names
		// rather than the array order above.
		IEnumerable<UnityEngine.GameObject> activeButtons = SafeLinq.Where(buttons, (UnityEngine.GameObject m) => m.activeSelf).HOrderBy((UnityEngine.GameObject m) => m.name);
		int index = 0;
		UnityEngine.Vector3 origin = new UnityEngine.Vector3(281f, -279f, 0f);
		foreach (UnityEngine.GameObject tmpItem in activeButtons)
		{
			// Lays buttons out in five columns 120 units apart, with rows stepping down from the
			// origin. Index 6 gives column 6 % 5 = 1 and row -6 / 5 = -1, so (401, -399, 0); the
			// division is done on integers before the float cast.
			UnityEngine.Vector3 position = origin + new UnityEngine.Vector3((float)(index % 5) * 120f, (float)(-index / 5) * 120f, 0f);
			// Only buttons that were visible before this pass move with localPositionTo; newly
			// shown ones are placed directly.
			if (playAni && SafeLinq.Any(previouslyActive, (UnityEngine.GameObject m) => m == tmpItem))
			{
				tmpItem.transform.localPositionTo(0.5f, position);
			}
			else
			{
				tmpItem.transform.localPosition = position;
			}
			index++;
		}
	}

	private void onBtnRechargeClicked(NGUIExtraControl sender)
	{
		// The value at token index 39 picks the regular recharge panel when it is above 300, and
		// the first-recharge panel at 300 or less.
		long rechargedAmount = Util.gameMan.tokens.values[39];
		if (rechargedAmount > 300)
		{
			Util.nguiExtraMan.showWidgetWithLoading("UI/panel_recharge", "panel_recharge");
		}
		else
		{
			Util.nguiExtraMan.showWidgetWithLoading("UI/panel_first_recharge", "panel_first_recharge");
		}
	}

	private void onBtnAlchemyClicked(NGUIExtraControl sender)
	{
		if (!Util.gameMan.isAlchemyGoldCoinUnlocked())
		{
			Util.nguiExtraMan.uiNotice.showNotice(Util._("The function is unlocked"));
		}
		else
		{
			Util.nguiExtraMan.showWidgetWithLoading("UI/panel_alchemy", "panel_alchemy");
		}
	}

	private void onBtnLotteryHeroClicked(NGUIExtraControl sender)
	{
		Util.nguiExtraMan.showWidgetWithLoading("UI/panel_lottery_hero", "panel_lottery_hero");
	}

	/// <summary>
	/// Proceeds only when checkWorldBoss returns true; autoSelectedBoss then decides whether any
	/// boss window is open.
	/// </summary>
	private void onBtnWorldBossClicked(NGUIExtraControl sender)
	{
		if (MOLHero.checkWorldBoss())
		{
			autoSelectedBoss();
		}
	}

	/// <summary>
	/// Does nothing until a gift has been located. The remaining time is computed at click and
	/// captured by the callback, which runs once the panel loads and passes it the gift index. The
	/// complete flag is set only for a strictly negative remaining time.
	/// </summary>
	private void onBtnOnlineGiftBagClicked(NGUIExtraControl sender)
	{
		if (nextGiftbagInfoIndex == -1)
		{
			return;
		}
		List<InvDurationGiftbagConf.Info> list = new List<InvDurationGiftbagConf.Info>(Util.confMan.invDurationGiftbagConf.getUniqueIdMap().Values);
		list.Sort((InvDurationGiftbagConf.Info l, InvDurationGiftbagConf.Info r) => l.id - r.id);
		InvDurationGiftbagConf.Info info = list[nextGiftbagInfoIndex];
		long remainingTime = (long)info.mins * 60L * 1000L - Util.gameMan.player.nowToLastGetDurationGiftbagTime;
		Util.nguiExtraMan.showWidgetWithLoading("UI/panel_online_giftbag", "panel_online_giftbag", delegate(NGUIExtraWidget w)
		{
			OnlineGiftbagPanel onlineGiftbagPanel = w as OnlineGiftbagPanel;
			if (remainingTime < 0)
			{
				onlineGiftbagPanel.refresh(nextGiftbagInfoIndex, isComplete: true);
			}
			else
			{
				onlineGiftbagPanel.refresh(nextGiftbagInfoIndex);
			}
		});
	}

	/// <summary>
	/// Opens the boss check panel for the first config whose window contains the server time, then
	/// stops; if no window is open it does nothing.
	/// </summary>
	private void autoSelectedBoss()
	{
		List<SceneWorldBossConf.Info> list = new List<SceneWorldBossConf.Info>(Util.confMan.sceneWorldBossConf.getUniqueIdMap().Values);
		int i = 0;
		for (int count = list.Count; i < count; i++)
		{
			// The window opens 5 minutes before beginMins and closes at endMins, both counted in
			// milliseconds from today's start. beginMins 720 and endMins 780 give minutes 715 to
			// 780 after the day begins, inclusive at both ends.
			long beginTime = Util.getTodayBeginForUnixTime() + (long)(list[i].beginMins - 5) * 60 * 1000;
			long endTime = Util.getTodayBeginForUnixTime() + (long)list[i].endMins * 60 * 1000;
			if (Util.gameMan.player.ServerTimeWithOffset >= beginTime && endTime >= Util.gameMan.player.ServerTimeWithOffset)
			{
				Util.nguiExtraMan.showWidget("UI/panel_worldboss_check", "panel_worldboss_check");
				break;
			}
		}
	}

	private void onBtnFightClicked(NGUIExtraControl sender)
	{
		if (GameMan.isFuncUnlock(39))
		{
			Util.nguiExtraMan.showWidgetWithLoading("UI/panel_upgrade_fight", "panel_upgrade_fight");
		}
		else
		{
			Util.nguiExtraMan.uiNotice.showNotice(string.Format(Util._("Unlock {0} require role lv.{1}"), Util._("Gem Up CS"), GameMan.getFuncUnlockLevel(39)));
		}
	}

	private void onBtnGiftBagClicked(NGUIExtraControl sender)
	{
		Util.nguiExtraMan.showWidgetWithLoading("UI/panel_activity", "panel_activity");
	}

	private void onBtnFaqClicked(NGUIExtraControl sender)
	{
		Util.nguiExtraMan.showWidgetWithLoading("UI/panel_faq", "panel_faq");
	}

	/// <summary>
	/// While unlock id 23 is open the task button leads to the daily check panel; otherwise it
	/// leads to the main task track panel.
	/// </summary>
	private void onBtnTaskClicked(NGUIExtraControl sender)
	{
		if (GameMan.isFuncUnlock(23))
		{
			Util.nguiExtraMan.showWidgetWithLoading("UI/panel_daily_check", "panel_daily_check");
		}
		else
		{
			Util.nguiExtraMan.showWidgetWithLoading("UI/panel_main_task_track", "panel_main_task_track");
		}
	}

	/// <summary>
	/// Callbacks are registered here and removed in terminate, each with the same major/minor id,
	/// handler and deserializer.
	/// </summary>
	protected override void initialize()
	{
		base.initialize();
		registerNetworkMessage();
	}

	protected override void terminate()
	{
		unregisterNetworkMessage();
		base.terminate();
	}

	private void registerNetworkMessage()
	{
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_ACHIEVEMENT_NTF, this.onQuestAchievementNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<QuestAchievementNotify>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_CHECK_IN_RES, this.onPlayerCheckInResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<PlayerCheckInResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_GET_DURATION_GIFTBAG_RES, this.onInventoryGetDurationGiftbagResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<InventoryGetDurationGiftbagResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.HERO_INFO_NTF, this.onHeroInfoNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<HeroInfoNotify>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_NTF, this.onQuestNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<QuestNotify>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_GET_CHECK_IN_INFO_RES, this.onPlayerGetCheckInInfoResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<PlayerGetCheckInInfoResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.ACTIVITY_INFO_RES, this.onActivityInfoResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<ActivityInfoResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.ACTIVITY_GET_REWARD_RES, this.onActivityGetRewardResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<ActivityGetRewardResponse>().deserialize);
	}

	/// <summary>
	/// Skips removal when the game manager or its message manager no longer exists.
	/// </summary>
	private void unregisterNetworkMessage()
	{
		if (Util.gameMan == null || Util.gameMan.msgMan == null)
		{
			return;
		}
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_ACHIEVEMENT_NTF, this.onQuestAchievementNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<QuestAchievementNotify>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_CHECK_IN_RES, this.onPlayerCheckInResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<PlayerCheckInResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_GET_DURATION_GIFTBAG_RES, this.onInventoryGetDurationGiftbagResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<InventoryGetDurationGiftbagResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.HERO_INFO_NTF, this.onHeroInfoNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<HeroInfoNotify>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_NTF, this.onQuestNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<QuestNotify>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_GET_CHECK_IN_INFO_RES, this.onPlayerGetCheckInInfoResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<PlayerGetCheckInInfoResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.ACTIVITY_INFO_RES, this.onActivityInfoResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<ActivityInfoResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.ACTIVITY_GET_REWARD_RES, this.onActivityGetRewardResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<ActivityGetRewardResponse>().deserialize, true);
	}

	/// <summary>
	/// Both this handler and the check-in response handler below only rerun the badge check,
	/// whatever the payload.
	/// </summary>
	private bool onQuestAchievementNotify(byte majorId, int minorId, object msg)
	{
		refreshActivityAvailable();
		return true;
	}

	private bool onPlayerCheckInResponse(byte majorId, int minorId, object msg)
	{
		refreshActivityAvailable();
		return true;
	}

	/// <summary>
	/// A successful claim clears the index, so the next onlineGiftbagInfoRefresh searches again
	/// from the player's last claimed code. Other error codes keep the current gift.
	/// </summary>
	private bool onInventoryGetDurationGiftbagResponse(byte majorId, int minorId, object msg)
	{
		InventoryGetDurationGiftbagResponse inventoryGetDurationGiftbagResponse = msg as InventoryGetDurationGiftbagResponse;
		if (inventoryGetDurationGiftbagResponse != null)
		{
			if (inventoryGetDurationGiftbagResponse.ErrorCode == InventoryGetDurationGiftbagErrorCode.OK)
			{
				nextGiftbagInfoIndex = -1;
			}
		}
		else
		{
			UnityEngine.Debug.LogError("Receive corrupted InventoryGetDurationGiftbagResponse.");
		}
		return true;
	}

	/// <summary>
	/// Reruns the unlock-gated visibility and layout with animation, then the badges.
	/// </summary>
	private bool onHeroInfoNotify(byte majorId, int minorId, object msg)
	{
		HeroInfoNotify heroInfoNotify = msg as HeroInfoNotify;
		if (heroInfoNotify != null)
		{
			funcUnlockDetection();
			refreshActivityAvailable();
		}
		else
		{
			UnityEngine.Debug.LogError("Receive an interrupted HeroInfoNotify message.");
		}
		return true;
	}

	/// <summary>
	/// Does the same as the hero handler, but returns false when the payload is not a QuestNotify.
	/// </summary>
	private bool onQuestNotify(byte majorId, int minorId, object msg)
	{
		QuestNotify questNotify = msg as QuestNotify;
		if (questNotify != null)
		{
			funcUnlockDetection();
			refreshActivityAvailable();
			return true;
		}
		return false;
	}

	/// <summary>
	/// This and the two response handlers after it refresh badges only on the OK error code. A
	/// wrong payload type is logged, and the handler still returns true.
	/// </summary>
	private bool onPlayerGetCheckInInfoResponse(byte majorId, int minorId, object msg)
	{
		PlayerGetCheckInInfoResponse playerGetCheckInInfoResponse = msg as PlayerGetCheckInInfoResponse;
		if (playerGetCheckInInfoResponse != null)
		{
			if (playerGetCheckInInfoResponse.ErrorCode == PlayerGetCheckInInfoErrorCode.OK)
			{
				refreshActivityAvailable();
			}
		}
		else
		{
			UnityEngine.Debug.LogError("Receive corrupted PlayerCheckInResponse.");
		}
		return true;
	}

	private bool onActivityInfoResponse(byte majorId, int minorId, object msg)
	{
		ActivityInfoResponse activityInfoResponse = msg as ActivityInfoResponse;
		if (activityInfoResponse != null)
		{
			if (activityInfoResponse.ErrorCode == ActivityInfoErrorCode.OK)
			{
				refreshActivityAvailable();
			}
		}
		else
		{
			UnityEngine.Debug.LogError("Receive an interrupted ActivityInfoResponse message.");
		}
		return true;
	}

	private bool onActivityGetRewardResponse(byte majorId, int minorId, object msg)
	{
		ActivityGetRewardResponse activityGetRewardResponse = msg as ActivityGetRewardResponse;
		if (activityGetRewardResponse != null)
		{
			if (activityGetRewardResponse.ErrorCode == ActivityGetRewardErrorCode.OK)
			{
				refreshActivityAvailable();
			}
		}
		else
		{
			UnityEngine.Debug.LogError("Receive an interrupted ActivityGetRewardResponse message.");
		}
		return true;
	}
}
