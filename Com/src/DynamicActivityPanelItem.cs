/*
 * Fills one sub-activity row with its name, description, condition progress, loop type, effective
 * weekdays, a time range, up to three reward icons and a claim button. It then positions the
 * labels and sizes the background sprites according to which labels ended up non-empty. Whether
 * every condition is met decides if the time and weekday lines come from the reward-period fields
 * or the counting-period fields. The claim button sends ActivityGetRewardRequest with the activity
 * id and SubId. The response callback, registered in initialize and removed in terminate, marks
 * the conditions rewarded and disables the button when the SubId matches. The parent panel reads
 * the final spr_bg1 height to space the rows.
 */
using System;
using System.Text;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Fenbemex.ExMethod;
using Fenbemex.ExMethod.Collection;
using Fenbemex.ExMethod.IOSSafeLinq;
using MoeOfLegends;
using Org.ValvoLix.Roc;
using UnityEngine;
using SafeLinq = Fenbemex.ExMethod.IOSSafeLinq.SafeLinq;

public sealed class DynamicActivityPanelItem : NGUIExtraWidget
{
	/// <summary>
	/// Kept so that the claim request and the reward response can use its SubId and Conditions.
	/// </summary>
	public  SubActivityInfo          subActivityInfo;
	public  NGUIExtraIconButton[]    rewardIconArr;
	public  UILabel                  nameLab;
	public  UILabel                  descLab;
	public  UILabel                  loopLab;
	public  UILabel                  weekDayMaskLab;
	public  UILabel                  timeLab;
	public  UILabel                  condLab;
	public  NGUIExtraButton          receiveBtn;
	/// <summary>
	/// Id of the parent activity, sent together with SubId when claiming.
	/// </summary>
	public  string                   activityId;
	/// <summary>
	/// The integer LoopType from the server is cast to this enum, with values 0 to 3.
	/// </summary>
	public enum LoopType
	{
		ONCE  = 0,
		DAY   = LoopType.ONCE  + 1,
		WEEK  = LoopType.DAY   + 1,
		MONTH = LoopType.WEEK  + 1,
	}
	/// <summary>
	/// CondType from the server is cast to these values. SUMMONER_LEVEL is 100, separate from the
	/// sequential 0 to 2. Any other value matches no case in the switches below.
	/// </summary>
	public enum ConditionType
	{
		RECHARGE_SUM        = 0,
		DRAW_PET_GOLD_COINS = ConditionType.RECHARGE_SUM        + 1,
		SINGLE_ARENA_RANK   = ConditionType.DRAW_PET_GOLD_COINS + 1,
		SUMMONER_LEVEL      = 100,
	}
	
	public DynamicActivityPanelItem() : base()
	{
	}
	
	/// <summary>
	/// The order matters: all label texts are set first, then positions are chosen by which texts
	/// are empty, then background heights are computed from the final labels and icon visibility.
	/// </summary>
	public void setup(string activityId, SubActivityInfo subActivityInfo)
	{
		// The button is shown again here because a previous setup may have hidden it. It is hidden
		// later if RewardCount is 0.
		this.receiveBtn.CachedGo.SetActive(true);
		this.activityId        = activityId;
		this.subActivityInfo   = subActivityInfo;
		this.nameLab.text      = subActivityInfo.Name;
		this.descLab.text      = subActivityInfo.Desc;
		
		// This is true only when isActivityConditionSuccess holds for each condition. It picks
		// reward-period fields over counting-period fields for both the time and weekday lines,
		// and it gates the claim button.
		bool conditionsIsOk = SafeLinq.All(subActivityInfo.Conditions, cond => this.isActivityConditionSuccess(cond));
		
		// The "[time hide]" marker in the name clears the time line. "[type hide]" and "[mask
		// hide]" below work the same way for the loop and weekday lines.
		if(!nameLab.text.Contains("[time hide]")) {
			if(conditionsIsOk) {
				if(subActivityInfo.RewardBeginTime == 0 || subActivityInfo.RewardEndTime == 0) {
					this.timeLab.text = string.Empty;
				} else {
					var beginTime = Util.unixTimeInMillisToDateTime(subActivityInfo.RewardBeginTime);
					var endTime   = Util.unixTimeInMillisToDateTime(subActivityInfo.RewardEndTime);
					this.timeLab.text = string.Format("{0}{1:yyyy-MM-dd HH:mm} ~ {2:yyyy-MM-dd HH:mm}", Util._("Reward Time: "), beginTime, endTime);
				}
			} else {
				if(subActivityInfo.CountBeginTime == 0 || subActivityInfo.CountEndTime == 0) {
					this.timeLab.text = string.Empty;
				} else {
					var beginTime = Util.unixTimeInMillisToDateTime(subActivityInfo.CountBeginTime);
					var endTime   = Util.unixTimeInMillisToDateTime(subActivityInfo.CountEndTime);
					this.timeLab.text = string.Format("{0}{1:yyyy-MM-dd HH:mm} ~ {2:yyyy-MM-dd HH:mm}", Util._("Time: "), beginTime, endTime);
				}
			}
		} else {
			this.timeLab.text = string.Empty;
		}
		
		// Condition progress is shown only for sub-activities that give a reward. Each condition
		// is formatted by outputCondInfo, with "\n" passed as the separator.
		if(subActivityInfo.RewardCount > 0) {
			this.condLab.text = subActivityInfo.Conditions.ToString(m => this.outputCondInfo(m), "\n");
		} else {
			this.condLab.text = string.Empty;
		}
		// A LoopType value outside the enum leaves loopType empty, which gives "Loop Type: " with
		// nothing after it.
		if(subActivityInfo.LoopType != (int)LoopType.ONCE && !nameLab.text.Contains("[type hide]")) {
			var loopType = string.Empty;
			switch((LoopType)subActivityInfo.LoopType) {
			case LoopType.ONCE:
				loopType = Util._("Onetime");
				break;
			case LoopType.DAY:
				loopType = Util._("Every Day");
				break;
			case LoopType.WEEK:
				loopType = Util._("Every Week");
				break;
			case LoopType.MONTH:
				loopType = Util._("Every Month");
				break;
			}
			this.loopLab.text = string.Format("{0}: {1}", Util._("Loop Type"), loopType);
		} else {
			this.loopLab.text = string.Empty;
		}
		// Bit 0 is Monday through bit 6 Sunday. A value of 127 or more sets all seven bits, and
		// then the label is not assigned at all and keeps its earlier text, as it also does under
		// "[mask hide]". For example, mask 20 (0x4 | 0x10) builds ",Wednesday,Friday", trimmed to
		// "Wednesday,Friday". A mask of 0 gives the caption with an empty list.
		StringBuilder weekDayMaskSb = null;
		if(!nameLab.text.Contains("[mask hide]")) {
			if(conditionsIsOk) {
				weekDayMaskSb = new StringBuilder();
				if(subActivityInfo.RewardWeekDayMask < 127) {
					if((subActivityInfo.RewardWeekDayMask & 0x1) != 0) {  weekDayMaskSb.Append(Util._("Monday"));   }
					if((subActivityInfo.RewardWeekDayMask & 0x2) != 0) {  weekDayMaskSb.Append(string.Format(",{0}", Util._("Tuesday"))); }
					if((subActivityInfo.RewardWeekDayMask & 0x4) != 0) {  weekDayMaskSb.Append(string.Format(",{0}", Util._("Wednesday"))); }
					if((subActivityInfo.RewardWeekDayMask & 0x8) != 0) {  weekDayMaskSb.Append(string.Format(",{0}", Util._("Thursday"))); }
					if((subActivityInfo.RewardWeekDayMask & 0x10) != 0) { weekDayMaskSb.Append(string.Format(",{0}", Util._("Friday"))); }
					if((subActivityInfo.RewardWeekDayMask & 0x20) != 0) { weekDayMaskSb.Append(string.Format(",{0}", Util._("Saturday"))); }
					if((subActivityInfo.RewardWeekDayMask & 0x40) != 0) { weekDayMaskSb.Append(string.Format(",{0}", Util._("Sunday"))); }
					// TrimStart removes the leading comma left when Monday is absent, because only
					// Monday is appended without a comma.
					this.weekDayMaskLab.text = string.Format("{0}: {1}", Util._("Get Reward Effective Day"), weekDayMaskSb.ToString().TrimStart(','));
				}
			} else {
				weekDayMaskSb = new StringBuilder();
				if(subActivityInfo.CountWeekDayMask < 127) {
					if((subActivityInfo.CountWeekDayMask & 0x1) != 0) {  weekDayMaskSb.Append(Util._("Monday"));   }
					if((subActivityInfo.CountWeekDayMask & 0x2) != 0) {  weekDayMaskSb.Append(string.Format(",{0}", Util._("Tuesday"))); }
					if((subActivityInfo.CountWeekDayMask & 0x4) != 0) {  weekDayMaskSb.Append(string.Format(",{0}", Util._("Wednesday"))); }
					if((subActivityInfo.CountWeekDayMask & 0x8) != 0) {  weekDayMaskSb.Append(string.Format(",{0}", Util._("Thursday"))); }
					if((subActivityInfo.CountWeekDayMask & 0x10) != 0) { weekDayMaskSb.Append(string.Format(",{0}", Util._("Friday"))); }
					if((subActivityInfo.CountWeekDayMask & 0x20) != 0) { weekDayMaskSb.Append(string.Format(",{0}", Util._("Saturday"))); }
					if((subActivityInfo.CountWeekDayMask & 0x40) != 0) { weekDayMaskSb.Append(string.Format(",{0}", Util._("Sunday"))); }
					this.weekDayMaskLab.text = string.Format("{0}: {1}", Util._("Activity Effective Day"), weekDayMaskSb.ToString().TrimStart(','));
				}
			}
		}
		
		// The button is enabled only when every condition is met. It is then forced off, with the
		// text "Already Draw", if every condition already has a nonzero RewardedTime.
		if(subActivityInfo.RewardCount > 0) {
			receiveBtn.Enable = conditionsIsOk;
			if(SafeLinq.All(subActivityInfo.Conditions, m => m.RewardedTime != 0)) {
				receiveBtn.Enable = false;
				receiveBtn.textLab.text = Util._("Already Draw");
			}
			this.receiveBtn.CachedGo.SetActive(true);
		} else {
			this.receiveBtn.CachedGo.SetActive(false);
		}
		
		// The three loot slots map to rewardIconArr indices 0 to 2, so rewardIconArr needs at
		// least three entries.
		var invCodeArr = new int[] {subActivityInfo.LootInvCode1, subActivityInfo.LootInvCode2, subActivityInfo.LootInvCode3};
		var invCodeCountArr = new int[] {(int)subActivityInfo.LootInvCount1, (int)subActivityInfo.LootInvCount2, (int)subActivityInfo.LootInvCount3};
		for(int i = 0; i < invCodeArr.Length; i++) {
			this.rewardIconArr[i].clickCallbacks.Add(MOLStorage.onBtnInventoryClicked);
		}
		// This runs before the height calculation because that calculation checks which icons are
		// active.
		this.refreshRewardIcons(invCodeArr, invCodeCountArr);
		
		// loopLab goes at the description's y when there is no description and 25 below it
		// otherwise. weekDayMaskLab always sits 5 below that.
		if(string.IsNullOrEmpty(descLab.text)) {
			loopLab.transform.Set().SetLocalPY(descLab.transform.localPosition.y);
			weekDayMaskLab.transform.Set().SetLocalPY(descLab.transform.localPosition.y - 5);
		} else {
			loopLab.transform.Set().SetLocalPY(descLab.transform.localPosition.y - 25);
			weekDayMaskLab.transform.Set().SetLocalPY(loopLab.transform.localPosition.y - 5);
		}
		
		// When only the weekday line is shown, loopLab is moved onto it so that the time label,
		// which is placed relative to loopLab, follows the weekday line.
		if(string.IsNullOrEmpty(loopLab.text) && !string.IsNullOrEmpty(weekDayMaskLab.text)) {
			weekDayMaskLab.pivot = UIWidget.Pivot.Left;
			loopLab.transform.Set().SetLocalPY(weekDayMaskLab.transform.localPosition.y);
		}
		
		// The time label takes loopLab's y when neither line shows and goes 35 below loopLab
		// otherwise.
		if(string.IsNullOrEmpty(loopLab.text) && string.IsNullOrEmpty(weekDayMaskLab.text)) {
			this.timeLab.transform.Set().SetLocalPY(loopLab.transform.localPosition.y);
		} else {
			this.timeLab.transform.localPosition = timeLab.transform.localPosition.Set().SetY(loopLab.transform.localPosition.y - 35);
		}
		
		// The separator "line4" goes 30 below the time label when a time is shown, and onto it
		// otherwise.
		var line4 = transform.FindAllChild<Transform>("line4");
		if(string.IsNullOrEmpty(timeLab.text)) {
			line4.Set().SetLocalPY(timeLab.transform.localPosition.y);
		} else {
			line4.Set().SetLocalPY(timeLab.transform.localPosition.y - 30);
		}
		
		// Each shown section adds its label height plus 10. The weekday line counts only when the
		// loop line is empty, and 70 is added if any reward icon or the button is active.
		// timeLab.height is always added. Example: description 40, loop 20, time 20 and rewards
		// give 50 + 30 + 30 + 70 + 20 = 200, so spr_bg2 is 200 and spr_bg1 is 225.
		int bgHeight = 0;
		int descHeight = string.IsNullOrEmpty(descLab.text) ? 0 : descLab.height + 10;
		int loopAndWdHeight = 0;
		int timeHeight = 0;
		int rehBHeight = 0;
		
		if(!string.IsNullOrEmpty(loopLab.text)) {
			loopAndWdHeight += loopLab.height + 10;
		}
		if(string.IsNullOrEmpty(loopLab.text) && !string.IsNullOrEmpty(weekDayMaskLab.text)) {
			loopAndWdHeight += weekDayMaskLab.height + 10;
		}
		if(!string.IsNullOrEmpty(timeLab.text)) {
			timeHeight += timeLab.height + 10;
		}
		if(rewardIconArr.Any(m => m.CachedGo.activeInHierarchy) || receiveBtn.CachedGo.activeInHierarchy) {
			rehBHeight = 70;
		}
		bgHeight = descHeight + loopAndWdHeight + timeHeight + rehBHeight + timeLab.height;
		this.transform.FindAllChild<UISprite>("spr_bg2").height = bgHeight;
		this.transform.FindAllChild<UISprite>("spr_bg1").height = bgHeight + 25;
	}
	
	protected override void starting()
	{
		base.starting();
	}
	
	/// <summary>
	/// Every icon is hidden first, and only slots with a nonzero known code are shown. An unknown
	/// code makes the method return early, so all later slots stay hidden as well.
	/// </summary>
	private void refreshRewardIcons(int[] invCodeArr, int[] invCodeCountArr)
	{
		rewardIconArr.ForEach(m => {
			m.CachedGo.SetActive(false);
		});
		for(int i = 0; i < invCodeArr.Length; i++) {
			var invCode = invCodeArr[i];
			if(invCode == 0) {
				continue;
			}
			
			if(!Util.confMan.invBaseConf.getUniqueIdMap().ContainsKey(invCode)) {
				return;
			}
			
			var itemInfo = Util.confMan.invBaseConf.getInfoById(invCode);
			
			this.rewardIconArr[i].textLab.text = itemInfo.name;
			// A count is drawn only above 1, so a single item shows no number.
			if(invCodeCountArr[i] > 1) {
				this.rewardIconArr[i].txtLayers[0].text = invCodeCountArr[i].ToString(F.WNoCol);
			} else {
				this.rewardIconArr[i].txtLayers[0].text = string.Empty;
			}
			this.rewardIconArr[i].CachedGo.SetActive(true);
			
			// The atlas bundle name is the icon file name with ".unity3d" stripped. The sprite is
			// applied through Util.onUISpriteLoaded using the content sprite and sprite name
			// passed as user data.
			Util.resMan.loadResource(
				"prefabs/icons/" + itemInfo.iconFileName,
				itemInfo.iconFileName.Replace(".unity3d", string.Empty),
				typeof(UIAtlas),
				0,
				Util.onUISpriteLoaded,
				new Util.UISpriteLoadedUserData(this.rewardIconArr[i].contentSpr, itemInfo.iconSpriteName),
				"Icon",
				false);
			this.rewardIconArr[i].frameSpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)itemInfo.quality);
			this.rewardIconArr[i].showFrame(true);
			// The item id is stored on the button for the inventory click callback added in setup.
			this.rewardIconArr[i].UserData = itemInfo.id;
			this.rewardIconArr[i].GetComponent<BoxCollider>().enabled = true;
		}
	}
	
	/// <summary>
	/// Builds a description line, then a progress line colored with NGUI [rrggbb]...[-] tags:
	/// 43ff3e when the condition is met and f65d42 when it is not. The current value is capped by
	/// Mathf.Min, so 150 toward 100 shows "100/100". For arena rank, lower is better and 0 means
	/// unranked, shown as "--". Rank 5 against target 10 shows "5/10" in the met color. Summoner
	/// level uses the hero's level rather than CurrCondCount.
	/// </summary>
	private string outputCondInfo(ActivityConditionInfo activityConditionInfo)
	{
		var sb = new StringBuilder();
		switch((ConditionType)activityConditionInfo.CondType) {
		case ConditionType.RECHARGE_SUM:
			sb.AppendLine(string.Format(Util._("pay step to {0}"), activityConditionInfo.CondCount));
			break;
		case ConditionType.DRAW_PET_GOLD_COINS:
			sb.AppendLine(string.Format(Util._("draw pet to {0}"), activityConditionInfo.CondCount));
			break;
		case ConditionType.SUMMONER_LEVEL:
			sb.AppendLine(string.Format(Util._("player level to {0}"), activityConditionInfo.CondCount));
			break;
		case ConditionType.SINGLE_ARENA_RANK:
			sb.AppendLine(string.Format(Util._("single arena rank {0}"), activityConditionInfo.CondCount));
			break;
		}
		
		switch((ConditionType)activityConditionInfo.CondType) {
		case ConditionType.RECHARGE_SUM:
		case ConditionType.DRAW_PET_GOLD_COINS:
			bool flag = activityConditionInfo.CurrCondCount >= activityConditionInfo.CondCount;
			sb.Append(string.Format("[{2}]{0}/{1}[-]", Mathf.Min(activityConditionInfo.CurrCondCount, activityConditionInfo.CondCount), activityConditionInfo.CondCount, flag ? "43ff3e" : "f65d42"));
			break;
		case ConditionType.SINGLE_ARENA_RANK:
			if(activityConditionInfo.CurrCondCount > 0) {
				flag = activityConditionInfo.CurrCondCount <= activityConditionInfo.CondCount;
				sb.Append(string.Format("[{2}]{0}/{1}[-]", Mathf.Min(activityConditionInfo.CurrCondCount, activityConditionInfo.CondCount), activityConditionInfo.CondCount, flag ? "43ff3e" : "f65d42"));
			} else {
				sb.Append("[f65d42]--[-]");
			}
			break;
		case ConditionType.SUMMONER_LEVEL:
			flag = Util.gameMan.hero.level >= activityConditionInfo.CondCount;
			sb.Append(string.Format("[{2}]{0}/{1}[-]", Mathf.Min(Util.gameMan.hero.level, activityConditionInfo.CondCount), activityConditionInfo.CondCount, flag ? "43ff3e" : "f65d42"));
			break;
		}

		return sb.ToString();
	}
	
	/// <summary>
	/// Uses the same per-type tests as outputCondInfo's coloring. An unrecognized CondType counts
	/// as not met.
	/// </summary>
	private bool isActivityConditionSuccess(ActivityConditionInfo condition)
	{
		bool conditionIsOk = false;
		switch((ConditionType)condition.CondType) {
		case ConditionType.RECHARGE_SUM:
		case ConditionType.DRAW_PET_GOLD_COINS:
			conditionIsOk = condition.CurrCondCount >= condition.CondCount;
			break;
		case ConditionType.SINGLE_ARENA_RANK:
			if(condition.CurrCondCount > 0) {
				conditionIsOk = condition.CurrCondCount <= condition.CondCount;
			} else {
				conditionIsOk = false;
			}
			break;
		case ConditionType.SUMMONER_LEVEL:
			conditionIsOk = Util.gameMan.hero.level >= condition.CondCount;
			break;
		}
		return conditionIsOk;
	}
	
	/// <summary>
	/// Only the request is sent here, and the row changes only when a successful response arrives.
	/// </summary>
	private void onBtnReceiveClicked(NGUIExtraControl sender)
	{
		var req = new ActivityGetRewardRequest();
		req.Id    = this.activityId;
		req.SubId = this.subActivityInfo.SubId;
		Util.gameMan.msgMan.send((byte)req.MajorId, (int)req.MinorId, req, ThriftSerializerPool.getInstance().getSerializer<ActivityGetRewardRequest>(null));
	}
	
	private void onBtnCloseClicked(NGUIExtraControl sender)
	{
		Util.nguiExtraMan.destroyWidget(this);
	}
	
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
		// Each row registers its own callback for the same message, so every row receives each
		// reward response and filters it by SubId.
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.ACTIVITY_GET_REWARD_RES, this.onActivityGetRewardResponse, ThriftSerializerPool.getInstance().getSerializer<ActivityGetRewardResponse>().deserialize);
	}

	private void unregisterNetworkMessage()
	{
		// If the game manager or message manager is already gone, there is nothing to unregister.
		if (Util.gameMan == null || Util.gameMan.msgMan == null)
		{
			return;
		}
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.ACTIVITY_GET_REWARD_RES, this.onActivityGetRewardResponse, ThriftSerializerPool.getInstance().getSerializer<ActivityGetRewardResponse>().deserialize, true);
	}

	/// <summary>
	/// A non-OK error code leaves the row unchanged. On success for this SubId, every condition
	/// gets the server time as RewardedTime, so a later setup also shows "Already Draw". The method
	/// returns true on every path.
	/// </summary>
	private bool onActivityGetRewardResponse(byte majorId, int minorId, object msg)
	{
		var rsMsg = msg as ActivityGetRewardResponse;
		if(rsMsg != null) {
			var errorCode = rsMsg.ErrorCode;
			if(errorCode != ActivityGetRewardErrorCode.OK) {
				return true;
			}
			if(rsMsg.SubId == this.subActivityInfo.SubId) {
				// All condition rewarded, cur condition no use.
				this.subActivityInfo.Conditions.ForEach((cond) => {
					cond.RewardedTime = Util.gameMan.player.serverTime;
				});
				this.receiveBtn.Enable     = false;
				this.receiveBtn.textLab.text = Util._("Already Draw");
			}
		} else {
			Debug.LogError("Receive an interrupted ActivityGetRewardResponse message.");
		}
		return true;
	}
}
