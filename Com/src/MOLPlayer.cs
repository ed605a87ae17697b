/*
 * Holds the local player's game state on a Unity component and keeps it in step with the game
 * server. registerNetworkMessage binds one handler to each server message id. Each handler casts
 * the deserialized message, writes fields such as the formation arrays, the mines dictionary or
 * challengeExploits, and then shows notices or clears busy flags on the shared Util.gameMan.
 * Between server messages, FixedUpdate moves serverTime and the gift-bag, free-draw and mine
 * timers forward by the milliseconds measured with the timer that Start creates. The query methods
 * read the same arrays and dictionary for other screens, and unregisterNetworkMessage removes the
 * handlers in the same order they were added.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Org.ValvoLix.Roc;
using Fenbemex.ExMethod.IOSSafeLinq;
using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

/// <summary>
/// Unity calls Start once and FixedUpdate on each physics step for this component. The network
/// handlers run only after registerNetworkMessage has been called.
/// </summary>
public class MOLPlayer : MonoBehaviour
{
    /// <summary>
    /// Keyed with PIDEqualityComparer so lookups match PIDs by value. Entries are added, replaced
    /// and removed only by the mine notify and response handlers below.
    /// </summary>
    public readonly Dictionary<PID, AreaMineInfo> mines = new Dictionary<PID, AreaMineInfo>(new PIDEqualityComparer());
    /// <summary>
    /// Starts true before any server data arrives. Within this class it is written only by
    /// onPlayerEnterGameResponse, which copies the server's value, and by
    /// onPlayerSendFlowerResponse.
    /// </summary>
    public bool canSendFlower = true;
	/// <summary>
	/// int.MaxValue stands for "no rank yet" until the enter-game response sets a real one.
	/// </summary>
	public int singleArenaHistoryRank = int.MaxValue;
    /// <summary>
    /// Nine fixed slots for the main formation. Notify handlers replace each element by SlotIndex,
    /// so a server index must be within 0..8.
    /// </summary>
    public readonly FightFormationSlot[] formationSlots = new FightFormationSlot[] 
    {
        new FightFormationSlot(), new FightFormationSlot(), new FightFormationSlot(), 
        new FightFormationSlot(), new FightFormationSlot(), new FightFormationSlot(), 
        new FightFormationSlot(), new FightFormationSlot(), new FightFormationSlot()
    };
    /// <summary>
    /// Arena formation with the same nine-slot layout and the same SlotIndex rule as
    /// formationSlots.
    /// </summary>
    public readonly FightFormationSlot[] arenaFormationSlots = new FightFormationSlot[] 
    { 
        new FightFormationSlot(), new FightFormationSlot(), new FightFormationSlot(), 
        new FightFormationSlot(), new FightFormationSlot(), new FightFormationSlot(), 
        new FightFormationSlot(), new FightFormationSlot(), new FightFormationSlot() 
    };
    /// <summary>
    /// Keyed by MobPartyCode. Each entry holds the best star result seen for that team (see
    /// onChallengeExploitNotify).
    /// </summary>
    public readonly Dictionary<int, ChallengeExploitInfo> challengeExploits = new Dictionary<int, ChallengeExploitInfo>();

    /// <summary>
    /// Formation types are passed as ints through the methods and messages below and compared with
    /// these members cast to int. By default enum numbering, MAIN is 0 and ARENA is 1.
    /// </summary>
    public enum FormationType
    {
        MAIN,
        ARENA,
        MAX
    }

    /// <summary>
    /// 4 h in milliseconds: 4 * 60 * 60 * 1000 = 14,400,000. SettledTime is capped at this value in
    /// FixedUpdate.
    /// </summary>
    public const long MINE_EXHAUSTED_TIME = 4 * 60 * 60 * 1000;
    /// <summary>
    /// Declared only as a constant. The mines dictionary does not check this cap when the notify
    /// handler adds entries.
    /// </summary>
    public const int MAX_MINES = 2;

    /// <summary>
    /// Unity skips NonSerialized fields when it serializes the component, so this PID exists only
    /// at run time. onPlayerEnterGameResponse sets it from PlayerId.
    /// </summary>
    [NonSerialized]
    public PID id;
    public string playerName;
    public long vipExpiredTime;
    public bool vipExpiredRemind;
    /// <summary>
    /// The server clock in milliseconds. onPlayerServerTimeNotify sets it, and FixedUpdate then
    /// adds the measured frame time, so the value keeps running between sync messages.
    /// </summary>
    public long serverTime;
    /// <summary>
    /// The server's time zone offset in milliseconds, the same unit as TotalMilliseconds in
    /// ServerTimeWithOffset. Only onPlayerServerTimeNotify writes it.
    /// </summary>
    public int serverTimeZoneOffset;
    public bool isAutoAbandonMines;
    public int ruinMaxFloor;
    /// <summary>
    /// Stays null until a RuinGetInfoResponse with OK arrives, and then holds the list from that
    /// message as it was sent.
    /// </summary>
    public List<RuinPetInfo> ruinPetInfo;
    /// <summary>
    /// Milliseconds since the last duration gift bag was claimed. It starts from the enter-game
    /// response value and grows in FixedUpdate with no upper cap.
    /// </summary>
    public long nowToLastGetDurationGiftbagTime; 
    /// <summary>
    /// Set at entry, then replaced with DurationGiftbagCode after each successful claim.
    /// </summary>
    public int lastGetDurationGiftbagCode;
    public bool isFirstRechargeReward;
    /// <summary>
    /// Milliseconds left until the next free pet draw. It is set at entry and again after each
    /// successful draw, and FixedUpdate counts it down between those points.
    /// </summary>
    public long nowToNextFreeDrawPetTime;
    /// <summary>
    /// Set once from the enter-game response. Unlike the gift-bag and free-draw timers, FixedUpdate
    /// does not advance it.
    /// </summary>
    public long nowToLastGetSingleArenaRewardTime;
    /// <summary>
    /// Role levels at which another formation slot opens. Below 6 there is 1 slot, from 6 there are
    /// 2, from 8 there are 3, from 20 there are 4, and from 30 there are 5.
    /// </summary>
    public readonly static int[] FORMATION_LV_MAX_NUM = { 6, 8, 20, 30 };
    /// <summary>
    /// Replaced by each PlayerWeekChallengeCountNotify. Nothing else in this class changes it.
    /// </summary>
    public long weekChallengeCount;

    private bool isInScenario;
    private bool isShowCheckIn;
    /// <summary>
    /// Created in Start and read in FixedUpdate. It measures the real milliseconds that pass
    /// between frames, which drive every local countdown.
    /// </summary>
    private TimerInMillis timer;
    /// <summary>
    /// Written from IsTodayChecked by the check-in info response, and set to true by a successful
    /// check-in response.
    /// </summary>
    public bool isCheckedInToday;
    public bool IsInScenario { get { return isInScenario; } set { isInScenario = value; } }
    public bool IsShowCheckIn { get { return isShowCheckIn; } set { isShowCheckIn = value; } }
    /// <summary>
    /// Cleared by onWorldBossEndNotify. While it is true, a reborn response with NO_MORE_GOLD_COINS
    /// opens the recharge prompt.
    /// </summary>
    public bool IsWorldBossAutoReborn { get; set; }
    /// <summary>
    /// Cleared together with IsWorldBossAutoReborn when the world boss end notify arrives.
    /// </summary>
    public bool IsWorldBossAutoFight { get; set; }

    /// <summary>
    /// A non-null value means a result is waiting: onWorldBossEndNotify stores it, and FixedUpdate
    /// consumes it.
    /// </summary>
    public WorldBossEndNotify WorldBossEndNtf { get; set; }                     // 世界BOSS活动结束奖励通知

    /// <summary>
    /// Moves serverTime by the gap between the server's zone offset and the device's zone offset.
    /// Local date math then shows the server's wall clock. Example: the server is at UTC+8
    /// (28,800,000 ms) and the device is at UTC+0, so 28,800,000 ms is added.
    /// </summary>
    public long ServerTimeWithOffset
    {
        get
        {
            // The device offset is read again on each access from the current local zone, so a
            // daylight-saving shift is picked up. Example: the server is at UTC+8 and the device
            // at UTC+9, so the difference is 28,800,000 - 32,400,000 = -3,600,000 ms.
            int timeOffset = serverTimeZoneOffset - (int)System.TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).TotalMilliseconds;
            // The sum is not a real UTC instant. It is used for local-time date math, such as
            // ServerTimeString.
            return serverTime + timeOffset;
        }
    }

    /// <summary>
    /// Formats the server's time of day as HH:mm:ss. It subtracts the start of today, taken from
    /// Util, from ServerTimeWithOffset.
    /// </summary>
    public string ServerTimeString
    {
        get
        {
            // Milliseconds since the start of today. Example:
            // 3,723,000 ms gives 1 h, 2 min and 3 s, which formats as "01:02:03".
            long millisSinceToday = (ServerTimeWithOffset - Util.getTodayBeginForUnixTime());
            long hour = millisSinceToday / (3600 * 1000);
            // Dividing by 60 and then by 1000 is the same as dividing by 60,000, which gives whole
            // minutes. The % 60 then keeps only the minutes within the current hour.
            long minute = millisSinceToday / 60 / 1000 % 60;
            long second = millisSinceToday / 1000 % 60;
            return string.Format("{0:00}:{1:00}:{2:00}", hour, minute, second);
        }
    }

    /// <summary>
    /// FixedUpdate reads this timer, and Unity runs Start before the component's first FixedUpdate,
    /// so the timer exists by the time it is first measured.
    /// </summary>
    private void Start()
    {
        timer = new TimerInMillis();
    }

    /// <summary>
    /// Runs the local clocks between server messages. serverTime and the gift-bag timer count up,
    /// the free-draw timer counts down, and each mine's countdown and settle time move by the same
    /// elapsed amount.
    /// </summary>
    internal void FixedUpdate()
    {
        #region World Boss Reward
        // The world boss result is held back while the Fight2 scene is loaded. It then shows once,
        // because the field is cleared right after the panel is set up.
        if (WorldBossEndNtf != null && !Util.sceneMan.hasScene(SceneMan.SceneType.Fight2))
        {
            // The panel is looked up by resource path and widget name, then cast so that its setup
            // method can receive the six result fields from the stored notify.
            WorldBossRewardPanel worldBossRewardPanel = Util.nguiExtraMan.showWidget("UI/panel_world_boss_reward", "panel_world_boss_reward") as WorldBossRewardPanel;
            worldBossRewardPanel.setup(WorldBossEndNtf.IsWin, WorldBossEndNtf.Ranking, WorldBossEndNtf.RankingSilverCoins, WorldBossEndNtf.PercentSilverCoins, WorldBossEndNtf.KillSilverCoins, WorldBossEndNtf.FirstKillRoleName);
            WorldBossEndNtf = null;
        }
        #endregion
        // Milliseconds since the timer was created or last updated. The value is read once, and
        // that same step is applied to every clock below.
        long time = timer.getElapsedTime();
        // A zero or negative step changes nothing. It also returns before timer.update, so the
        // next frame measures from the same point.
        if (time <= 0)
        {
            return;
        }
        // Adding the step keeps serverTime and ServerTimeString moving between server time
        // notifies.
        serverTime += time;
        // This counts up from the last gift-bag claim. onInventoryGetDurationGiftbagResponse
        // resets it to 0.
        nowToLastGetDurationGiftbagTime += time;
        // The countdown stops at 0 and is never driven negative. Zero means a free pet draw is
        // available.
        if (nowToNextFreeDrawPetTime > 0)
        {
            nowToNextFreeDrawPetTime -= time;
            // Example: 1,500 ms are left and a 2,000 ms step gives -500. That becomes 0, so the
            // free draw counts as ready.
            if (nowToNextFreeDrawPetTime < 0)
            {
                nowToNextFreeDrawPetTime = 0;
            }
        }
        // The loop changes only properties of each mine's Detail and never the dictionary itself,
        // so iterating over Values does not invalidate the enumerator.
        foreach (AreaMineInfo i in mines.Values)
        {
            // Only mines that still have time left advance. An expired mine keeps RemainingTime 0
            // and a frozen SettledTime.
            if (i.Detail.RemainingTime > 0)
			{
				// Example: RemainingTime is 3,000 and the step is 5,000 ms, giving -2,000. The
				// check below clamps that to 0.
				long newRemainingTime = i.Detail.RemainingTime - time;
				if (newRemainingTime <= 0) {
					newRemainingTime = 0;
				}
				i.Detail.RemainingTime = newRemainingTime;

				// Settle time is credited only while the mine is still running after this step. On
				// the frame the countdown reaches 0, no extra settle time is added.
				if (i.Detail.RemainingTime > 0)
				{
					long newSettledTime = i.Detail.SettledTime + time;

					// Example: SettledTime is 14,399,000 and 5,000 ms pass. The result would be
					// 14,404,000, so it is clamped to 14,400,000.
					if (newSettledTime >= MINE_EXHAUSTED_TIME) {
						newSettledTime = MINE_EXHAUSTED_TIME;
					}

					i.Detail.SettledTime = newSettledTime;
				}
			}
        }
        // Resets the measuring point only after the elapsed time has been applied, so each
        // millisecond is counted once.
        timer.update();
    }

    /// <summary>
    /// Matches a pet by both PID parts, Time and ClockSeqAndNode. A formationType other than MAIN
    /// or ARENA always returns false.
    /// </summary>
    public bool isPetInFormation(PID invId, int formationType = (int)FormationType.MAIN)
    {
        bool isPetInCollect = false;
        if (formationType == (int)MOLPlayer.FormationType.MAIN)
        {
            foreach (FightFormationSlot slot in formationSlots)
            {
                // invId is read without a null check, so callers must pass a non-null PID. Slots
                // whose UnitId is null are skipped.
                if (slot != null && slot.UnitId != null && (invId.ClockSeqAndNode == slot.UnitId.ClockSeqAndNode) && (invId.Time == slot.UnitId.Time))
                {
                    isPetInCollect = true;
                    break;
                }
            }
        }
        else if (formationType == (int)MOLPlayer.FormationType.ARENA)
        {
            foreach (FightFormationSlot slot in arenaFormationSlots)
            {
                if (slot != null && slot.UnitId != null && (invId.ClockSeqAndNode == slot.UnitId.ClockSeqAndNode) && (invId.Time == slot.UnitId.Time))
                {
                    isPetInCollect = true;
                    break;
                }
            }
        }
        return isPetInCollect;
    }

    /// <summary>
    /// Searches the formation slots of every owned mine and returns true on the first PID match.
    /// </summary>
    public bool isPetInMineFormation(PID invId)
    {
		// Unlike isPetInFormation, the match here uses PID.Equals on the slot's UnitId, so it
		// follows PID's own equality rules and not a field-by-field comparison.
		foreach (var pair in mines)
        {
			// Detail is read without a check, so each stored mine is expected to carry one. Only a
			// null slot list is skipped.
			if (pair.Value.Detail.FormationSlots == null) {
				continue;
			}
			// length is read once per mine. The loop does not change the list, so the cached count
			// stays valid.
			for (int l = 0, length = pair.Value.Detail.FormationSlots.Count; l < length; ++l)
    		{
				var slot = pair.Value.Detail.FormationSlots[l];
	            if (slot != null && invId.Equals(slot.UnitId))
	            {
	                return true;
	            }				
			}
        }
        return false;
    }

    /// <summary>
    /// Empty slots are skipped before matching. A pet that is not in the chosen formation is
    /// reported as not the leader.
    /// </summary>
    public bool isPetFormationLeader(PID invId, int formationType = (int)MOLPlayer.FormationType.MAIN)
    {
        // Any formationType other than MAIN selects the arena slots here, while isPetInFormation
        // returns false for unknown types. Matching uses OtherExMethod.Compare instead of
        // comparing the two PID parts inline.
        FightFormationSlot slot = formationType == (int)MOLPlayer.FormationType.MAIN ? 
            formationSlots.SkipWhere(m => m.UnitId == null).FirstOrDefault(m => OtherExMethod.Compare(m.UnitId, invId)) 
            : arenaFormationSlots.SkipWhere(m => m.UnitId == null).FirstOrDefault(m => OtherExMethod.Compare(m.UnitId, invId));
        // Only the first matching slot counts, and its IsLeader flag is the result.
        return slot == null ? false : slot.IsLeader;
    }

    /// <summary>
    /// Looks at the main formation only. It resolves each placed pet to its storage entry to read
    /// its pet type.
    /// </summary>
    public bool isPetInFormationByType(int petType)
    {
        bool hasSameType = false;
        // The loop stops at the first placed pet whose storage entry has the requested type, so
        // the result is false only after every slot has been checked.
        foreach (FightFormationSlot slot in formationSlots)
        {
            if (slot != null && slot.UnitId != null)
            {
                // The predicate compares both PID parts, Time and ClockSeqAndNode, in the same way
                // isPetInFormation does, to find the pet's storage record.
                InventoryInfo findInfo = Util.gameMan.storage.findInventory(MOLStorage.SlotType.PET, (InventoryInfo findInv) =>
                {
                    return ((findInv.Id.Time == slot.UnitId.Time) && (findInv.Id.ClockSeqAndNode == slot.UnitId.ClockSeqAndNode));
                });
                // findInfo is used without a null check. Each pet placed in the main formation
                // must therefore also have an entry in PET storage.
                if (MOLStorage.getPetType(findInfo.InvCode) == petType)
                {
                    hasSameType = true;
                    break;
                }
            }
        }
        return hasSameType;
    }

    /// <summary>
    /// Collects the PID of every pet placed in any owned mine. Mines with no slot list are skipped,
    /// and the array is empty when there are no mines.
    /// </summary>
    public PID[] getMinePetInfo()
    {
        List<PID> result = new List<PID>();
        // The dictionary is read through Util.gameMan.player, not this, so the result comes from
        // that player's mines. A pet placed in two mines is added twice, because nothing removes
        // duplicates.
        foreach (KeyValuePair<PID, AreaMineInfo> kvp in Util.gameMan.player.mines)
        {
			if (kvp.Value.Detail.FormationSlots == null) {
				continue;
			}

			for (int l = 0, length = kvp.Value.Detail.FormationSlots.Count; l < length; ++l)
            {
				var slot = kvp.Value.Detail.FormationSlots[l];
                if (slot != null && slot.UnitId != null)
                {
                    result.Add(slot.UnitId);
                }
            }
        }
        // ToArray returns a new array, so callers can keep it even after the mines dictionary
        // changes.
        return result.ToArray();
    }

    /// <summary>
    /// Returns the quality of the first main-formation pet of the given type. POOR is returned both
    /// when no such pet exists and when the match really is POOR.
    /// </summary>
    public MOLStorage.Quality getPetQualityInFormationByType(int petType)
    {
        foreach (FightFormationSlot slot in formationSlots)
        {
            if (slot != null && slot.UnitId != null)
            {
                // Uses the same storage lookup as isPetInFormationByType. findInfo is again used
                // without a null check.
                InventoryInfo findInfo = Util.gameMan.storage.findInventory(MOLStorage.SlotType.PET, (InventoryInfo findInv) =>
                {
                    return ((findInv.Id.Time == slot.UnitId.Time) && (findInv.Id.ClockSeqAndNode == slot.UnitId.ClockSeqAndNode));
                });
                if (MOLStorage.getPetType(findInfo.InvCode) == petType)
                {
                    // The quality comes from the base config entry for the pet's InvCode and is
                    // cast from its stored int to the Quality enum.
                    InvBaseConf.Info baseConfInfo = Util.confMan.invBaseConf.getInfoById(findInfo.InvCode);
                    return (MOLStorage.Quality)baseConfInfo.quality;
                }
            }
        }
        return MOLStorage.Quality.POOR;
    }

    /// <summary>
    /// Any formationType other than MAIN counts the arena formation.
    /// </summary>
    public int petNumInFormation(int formationType = (int)MOLPlayer.FormationType.MAIN)
    {
        // Only slots that hold a unit are counted, so the result lies between 0 and the nine slots
        // of the array.
        int petNum = 0;
        if (formationType == (int)MOLPlayer.FormationType.MAIN)
        {
            foreach (FightFormationSlot slot in formationSlots)
            {
                if (slot != null && slot.UnitId != null)
                {
                    petNum++;
                }
            }
        }
        else
        {
            // Example: ARENA, or any value other than MAIN such as MAX, counts
            // arenaFormationSlots.
            foreach (FightFormationSlot slot in arenaFormationSlots)
            {
                if (slot != null && slot.UnitId != null)
                {
                    petNum++;
                }
            }
        }
        return petNum;
    }

	/// <summary>
	/// Uses the current hero level. See the level table in FORMATION_LV_MAX_NUM.
	/// </summary>
	public static int petLimitNumInFormation()
    {
		// Reads the hero level at the moment of the call, so the limit follows the hero's current
		// level.
		return petLimitNumInFormation(Util.gameMan.hero.level);
    }

    /// <summary>
    /// Maps a role level to a slot count from 1 to 5. Example: level 7 is not below 6 but is below
    /// 8, so the result is 2.
    /// </summary>
    public static int petLimitNumInFormation(int roleLevel)
    {
        int petNum = 0;
        
        // Each threshold belongs to the higher count. Examples: level 6 gives 2, level 29 gives 4
        // and level 30 gives 5. Any level below 6, including 0 or a negative value, gives 1.
        if (roleLevel < FORMATION_LV_MAX_NUM[0])
        {
            petNum = 1;
        }
        else if (roleLevel < FORMATION_LV_MAX_NUM[1])
        {
            petNum = 2;
        }
        else if (roleLevel < FORMATION_LV_MAX_NUM[2])
        {
            petNum = 3;
        }
        else if (roleLevel < FORMATION_LV_MAX_NUM[3])
        {
            petNum = 4;
        }
        else 
        {
            petNum = 5;
        }
        return petNum;
    }

    /// <summary>
    /// Returns the level that opens the next slot, or -1 when all five are open. Example: level 25
    /// gives 4 slots and index 3, so the result is 30.
    /// </summary>
    public static int petLimitNumInFormationNextLv(int roleLevel)
    {
        // The current slot count n works as an index: FORMATION_LV_MAX_NUM[n - 1] is the level
        // that unlocks slot n + 1. Example: level 7 gives n = 2, and the result is 8.
        int index = petLimitNumInFormation(roleLevel);
        // At 5 slots, 5 is greater than the table length of 4, so the result is -1, meaning no
        // further unlock.
        return index > FORMATION_LV_MAX_NUM.Length ? -1 : FORMATION_LV_MAX_NUM[index - 1];
    }

    // [ Tip ] 先弹出战斗前提示，如果确定开始战斗则判断出战阵是否开启新开孔位
    public static void battleBeforeTipFormationDialogue(Action battle, Action intoFormation)
    {
        // The +1 on both counts cancels out. The prompt appears only when the slot limit is
        // greater than the number of pets placed.
        int existsPetNum = Util.gameMan.player.petNumInFormation() + 1;
        // With no argument, petLimitNumInFormation uses the hero's level. Because this method is
        // static, the pet count is read from Util.gameMan.player instead of an instance.
        int limitNum = petLimitNumInFormation() + 1;
        // This filter accepts every pet, so the prompt also requires at least one pet in storage.
        List<InventoryInfo> invList = Util.gameMan.storage.getInventoriesByFilter(MOLStorage.SlotType.PET, (InventoryInfo inv) => { return true; });
        // Example: a level 10 hero has 3 slots and 2 placed pets. limitNum 4 minus existsPetNum 3
        // is 1, so with at least one pet in storage the prompt opens. With 3 pets placed, the
        // difference is 0 and the battle runs at once.
        if (limitNum - existsPetNum > 0 && invList.Count > 0)
        {
            // Both callbacks that run an action check their Action for null before calling it. The
            // callback between them is empty.
            NGUIExtraNoticePrompt noticePrompt = Util.nguiExtraMan.uiNotice.showPrompt(Util._("formation has empty slot,start battle?"),
                true, true, Color.clear, Color.clear,
                (object userData) =>
                {
                    if (intoFormation != null)
                    {
                        intoFormation();
                    }
                },
                null,
                (object userData) =>
                {

                },
                null,
                (object userData) =>
                {
                    if (battle != null)
                    {
                        battle();
                    }
                },
                null,
                null
                );
            // The close button is hidden so the player must pick one of the two actions. OK goes
            // to the formation screen and Cancel starts the battle.
            noticePrompt.closeBtn.gameObject.SetActive(false);
            // The prompt's default captions are overwritten after it is built, so these two texts
            // are the labels the player sees on the OK and Cancel buttons.
            noticePrompt.okBtn.GetComponent<NGUIExtraButton>().textLab.text = Util._("Change Formation");
            noticePrompt.cancelBtn.GetComponent<NGUIExtraButton>().textLab.text = Util._("Continue Challenge");
        }
        else
        {
            // With no free slot or no pets, the battle starts at once. This branch calls battle
            // without a null check, unlike the prompt callbacks.
            battle();
        }
    }

    internal void registerNetworkMessage()
    {
        // Each entry binds the MOL major id and one minor id to a handler and to the deserializer
        // for that message type. The handler then receives the deserialized object as object and
        // casts it back. A new message needs a matching line in unregisterNetworkMessage as well.
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_SERVER_TIME_NTF, this.onPlayerServerTimeNotify, ThriftSerializerPool.getInstance().getSerializer<PlayerServerTimeNotify>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_ENTER_GAME_RES, this.onPlayerEnterGameResponse, ThriftSerializerPool.getInstance().getSerializer<PlayerEnterGameResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FIGHT_FORMATION_NTF, this.onFightFormationNotify, ThriftSerializerPool.getInstance().getSerializer<FightFormationNotify>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FIGHT_FORMATION_NTF2, this.onFightFormationNotify2, ThriftSerializerPool.getInstance().getSerializer<FightFormationNotify2>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FIGHT_CHANGE_FORMATION_RES, this.onFightChangeFormationResponse, ThriftSerializerPool.getInstance().getSerializer<FightChangeFormationResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FIGHT_CHANGE_FORMATION_RES2, this.onFightChangeFormationResponse2, ThriftSerializerPool.getInstance().getSerializer<FightChangeFormationResponse2>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.CHALLENGE_EXPLOIT_NTF, this.onChallengeExploitNotify, ThriftSerializerPool.getInstance().getSerializer<ChallengeExploitNotify>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.CHALLENGE_TEAM_RES, this.onChallengeTeamResponse, ThriftSerializerPool.getInstance().getSerializer<ChallengeTeamResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.CHALLENGE_STAR_REWARD_INFO_RES, this.onChallengeStarRewardInfoResponse, ThriftSerializerPool.getInstance().getSerializer<ChallengeStarRewardInfoResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.CHALLENGE_MOP_UP_RES, this.onChallengeMopUpResponse, ThriftSerializerPool.getInstance().getSerializer<ChallengeMopUpResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.AREA_MINE_NTF, this.onAreaMineNotify, ThriftSerializerPool.getInstance().getSerializer<AreaMineNotify>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.AREA_MINE_ABANDON_RES, this.onAreaMineAbandonResponse, ThriftSerializerPool.getInstance().getSerializer<AreaMineAbandonResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FRIEND_ADDED_NTF, this.onFriendAddedNotify, ThriftSerializerPool.getInstance().getSerializer<FriendAddedNotify>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.AREA_MINE_ATTACK_RES, this.onAreaMineAttackResponse, ThriftSerializerPool.getInstance().getSerializer<AreaMineAttackResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.AREA_MINE_LIST_RES, this.onAreaMineListResponse, ThriftSerializerPool.getInstance().getSerializer<AreaMineListResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.AREA_MINE_SETTLE_RES, this.onAreaMineSettleResponse, ThriftSerializerPool.getInstance().getSerializer<AreaMineSettleResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.AREA_MINE_HIDE_RES, this.onAreaMineHideResponse, ThriftSerializerPool.getInstance().getSerializer<AreaMineHideResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.AREA_MINE_GOLD_DOUBLE_RES, this.onAreaMineGoldDoubleResponse, ThriftSerializerPool.getInstance().getSerializer<AreaMineGoldDoubleResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.AREA_ROB_LIST_RES, this.onAreaRobListResponse, ThriftSerializerPool.getInstance().getSerializer<AreaRobListResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.AREA_ROB_ATTACK_RES, this.onAreaRobAttackResponse, ThriftSerializerPool.getInstance().getSerializer<AreaRobAttackResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.WORLD_BOSS_FIGHT_RES, this.onWorldBossFightResponse, ThriftSerializerPool.getInstance().getSerializer<WorldBossFightResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.WORLD_BOSS_END_NTF, this.onWorldBossEndNotify, ThriftSerializerPool.getInstance().getSerializer<WorldBossEndNotify>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.WORLD_BOSS_REBORN_RES, this.onWorldBossRebornResponse, ThriftSerializerPool.getInstance().getSerializer<WorldBossRebornResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.WORLD_BOSS_GET_REWARD_RES, this.onWorldBossGetRewardResponse, ThriftSerializerPool.getInstance().getSerializer<WorldBossGetRewardResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.RUIN_GET_INFO_RES, this.onRuinGetInfoResponse, ThriftSerializerPool.getInstance().getSerializer<RuinGetInfoResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.RUIN_TRANSPORT_RES, this.onRuinTransportResponse, ThriftSerializerPool.getInstance().getSerializer<RuinTransportResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.RUIN_FIGHT_RES, this.onRuinFightResponse, ThriftSerializerPool.getInstance().getSerializer<RuinFightResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.RUIN_RESET_RES, this.onRuinResetResponse, ThriftSerializerPool.getInstance().getSerializer<RuinResetResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.RUIN_DOUBLE_INCOME_RES, this.onRuinDoubleIncomeResponse, ThriftSerializerPool.getInstance().getSerializer<RuinDoubleIncomeResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.RUIN_MOP_UP_RES, this.onRuinMopUpResponse, ThriftSerializerPool.getInstance().getSerializer<RuinMopUpResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.ARENA_SINGLE_GET_REWARD_RES, this.onArenaSingleGetRewardResponse, ThriftSerializerPool.getInstance().getSerializer<ArenaSingleGetRewardResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.ARENA_SINGLE_FIGHT_RES, this.onArenaSingleFightResponse, ThriftSerializerPool.getInstance().getSerializer<ArenaSingleFightResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.CHAT_SEND_RES, this.onChatSendResponse, ThriftSerializerPool.getInstance().getSerializer<ChatSendResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_GET_CHECK_IN_INFO_RES, this.onPlayerGetCheckInInfoResponse, ThriftSerializerPool.getInstance().getSerializer<PlayerGetCheckInInfoResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_CHECK_IN_RES, this.onPlayerCheckInResponse, ThriftSerializerPool.getInstance().getSerializer<PlayerCheckInResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_SEND_FLOWER_RES, this.onPlayerSendFlowerResponse, ThriftSerializerPool.getInstance().getSerializer<PlayerSendFlowerResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_WORSHIP_RES, this.onPlayerWorshipResponse, ThriftSerializerPool.getInstance().getSerializer<PlayerWorshipResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PET_DRAW_RES, this.onLotteryPetResponse, ThriftSerializerPool.getInstance().getSerializer<PetDrawResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_GET_DURATION_GIFTBAG_RES, this.onInventoryGetDurationGiftbagResponse, ThriftSerializerPool.getInstance().getSerializer<InventoryGetDurationGiftbagResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_WEEK_CHALLENGE_COUNT_NTF, this.onPlayerWeekChallengeCountNotify, ThriftSerializerPool.getInstance().getSerializer<PlayerWeekChallengeCountNotify>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_FAQ_REWARD_RES, this.onPlayerFaqRewardResponse, ThriftSerializerPool.getInstance().getSerializer<PlayerFaqRewardResponse>().deserialize);
    }

    internal void unregisterNetworkMessage()
    {
        // Passes the same major id, minor id, handler and deserializer as at registration, so that
        // each callback can be matched and removed.
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_SERVER_TIME_NTF, this.onPlayerServerTimeNotify, ThriftSerializerPool.getInstance().getSerializer<PlayerServerTimeNotify>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_ENTER_GAME_RES, this.onPlayerEnterGameResponse, ThriftSerializerPool.getInstance().getSerializer<PlayerEnterGameResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FIGHT_FORMATION_NTF, this.onFightFormationNotify, ThriftSerializerPool.getInstance().getSerializer<FightFormationNotify>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FIGHT_FORMATION_NTF2, this.onFightFormationNotify2, ThriftSerializerPool.getInstance().getSerializer<FightFormationNotify2>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FIGHT_CHANGE_FORMATION_RES, this.onFightChangeFormationResponse, ThriftSerializerPool.getInstance().getSerializer<FightChangeFormationResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FIGHT_CHANGE_FORMATION_RES2, this.onFightChangeFormationResponse2, ThriftSerializerPool.getInstance().getSerializer<FightChangeFormationResponse2>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.CHALLENGE_EXPLOIT_NTF, this.onChallengeExploitNotify, ThriftSerializerPool.getInstance().getSerializer<ChallengeExploitNotify>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.CHALLENGE_TEAM_RES, this.onChallengeTeamResponse, ThriftSerializerPool.getInstance().getSerializer<ChallengeTeamResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.CHALLENGE_STAR_REWARD_INFO_RES, this.onChallengeStarRewardInfoResponse, ThriftSerializerPool.getInstance().getSerializer<ChallengeStarRewardInfoResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.CHALLENGE_MOP_UP_RES, this.onChallengeMopUpResponse, ThriftSerializerPool.getInstance().getSerializer<ChallengeMopUpResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.AREA_MINE_NTF, this.onAreaMineNotify, ThriftSerializerPool.getInstance().getSerializer<AreaMineNotify>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.AREA_MINE_ABANDON_RES, this.onAreaMineAbandonResponse, ThriftSerializerPool.getInstance().getSerializer<AreaMineAbandonResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FRIEND_ADDED_NTF, this.onFriendAddedNotify, ThriftSerializerPool.getInstance().getSerializer<FriendAddedNotify>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.AREA_MINE_ATTACK_RES, this.onAreaMineAttackResponse, ThriftSerializerPool.getInstance().getSerializer<AreaMineAttackResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.AREA_MINE_LIST_RES, this.onAreaMineListResponse, ThriftSerializerPool.getInstance().getSerializer<AreaMineListResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.AREA_MINE_SETTLE_RES, this.onAreaMineSettleResponse, ThriftSerializerPool.getInstance().getSerializer<AreaMineSettleResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.AREA_MINE_HIDE_RES, this.onAreaMineHideResponse, ThriftSerializerPool.getInstance().getSerializer<AreaMineHideResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.AREA_MINE_GOLD_DOUBLE_RES, this.onAreaMineGoldDoubleResponse, ThriftSerializerPool.getInstance().getSerializer<AreaMineGoldDoubleResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.AREA_ROB_LIST_RES, this.onAreaRobListResponse, ThriftSerializerPool.getInstance().getSerializer<AreaRobListResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.AREA_ROB_ATTACK_RES, this.onAreaRobAttackResponse, ThriftSerializerPool.getInstance().getSerializer<AreaRobAttackResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.WORLD_BOSS_FIGHT_RES, this.onWorldBossFightResponse, ThriftSerializerPool.getInstance().getSerializer<WorldBossFightResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.WORLD_BOSS_END_NTF, this.onWorldBossEndNotify, ThriftSerializerPool.getInstance().getSerializer<WorldBossEndNotify>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.WORLD_BOSS_REBORN_RES, this.onWorldBossRebornResponse, ThriftSerializerPool.getInstance().getSerializer<WorldBossRebornResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.WORLD_BOSS_GET_REWARD_RES, this.onWorldBossGetRewardResponse, ThriftSerializerPool.getInstance().getSerializer<WorldBossGetRewardResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.RUIN_GET_INFO_RES, this.onRuinGetInfoResponse, ThriftSerializerPool.getInstance().getSerializer<RuinGetInfoResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.RUIN_TRANSPORT_RES, this.onRuinTransportResponse, ThriftSerializerPool.getInstance().getSerializer<RuinTransportResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.RUIN_FIGHT_RES, this.onRuinFightResponse, ThriftSerializerPool.getInstance().getSerializer<RuinFightResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.RUIN_RESET_RES, this.onRuinResetResponse, ThriftSerializerPool.getInstance().getSerializer<RuinResetResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.RUIN_DOUBLE_INCOME_RES, this.onRuinDoubleIncomeResponse, ThriftSerializerPool.getInstance().getSerializer<RuinDoubleIncomeResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.RUIN_MOP_UP_RES, this.onRuinMopUpResponse, ThriftSerializerPool.getInstance().getSerializer<RuinMopUpResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.ARENA_SINGLE_GET_REWARD_RES, this.onArenaSingleGetRewardResponse, ThriftSerializerPool.getInstance().getSerializer<ArenaSingleGetRewardResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.ARENA_SINGLE_FIGHT_RES, this.onArenaSingleFightResponse, ThriftSerializerPool.getInstance().getSerializer<ArenaSingleFightResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.CHAT_SEND_RES, this.onChatSendResponse, ThriftSerializerPool.getInstance().getSerializer<ChatSendResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_GET_CHECK_IN_INFO_RES, this.onPlayerGetCheckInInfoResponse, ThriftSerializerPool.getInstance().getSerializer<PlayerGetCheckInInfoResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_CHECK_IN_RES, this.onPlayerCheckInResponse, ThriftSerializerPool.getInstance().getSerializer<PlayerCheckInResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_SEND_FLOWER_RES, this.onPlayerSendFlowerResponse, ThriftSerializerPool.getInstance().getSerializer<PlayerSendFlowerResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_WORSHIP_RES, this.onPlayerWorshipResponse, ThriftSerializerPool.getInstance().getSerializer<PlayerWorshipResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PET_DRAW_RES, this.onLotteryPetResponse, ThriftSerializerPool.getInstance().getSerializer<PetDrawResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_GET_DURATION_GIFTBAG_RES, this.onInventoryGetDurationGiftbagResponse, ThriftSerializerPool.getInstance().getSerializer<InventoryGetDurationGiftbagResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_WEEK_CHALLENGE_COUNT_NTF, this.onPlayerWeekChallengeCountNotify, ThriftSerializerPool.getInstance().getSerializer<PlayerWeekChallengeCountNotify>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_FAQ_REWARD_RES, this.onPlayerFaqRewardResponse, ThriftSerializerPool.getInstance().getSerializer<PlayerFaqRewardResponse>().deserialize, true);
    }

    /// <summary>
    /// Resets the local clock to the server's value. FixedUpdate then advances serverTime from this
    /// point.
    /// </summary>
    internal bool onPlayerServerTimeNotify(byte majorId, int minorId, object msg)
    {
        // The as-cast gives null when the message is missing or of another type. That case is
        // logged and still returns true, like a handled message.
        PlayerServerTimeNotify rsp = msg as PlayerServerTimeNotify;
        if (rsp == null)
        {
            Debug.LogError("Receive an interrupted PlayerServerTimeNotify message.");
            return true;
        }
        // The timer is not reset here. The next FixedUpdate therefore adds the time it measured
        // since its last update on top of this server value.
        this.serverTime = rsp.ServerTime;
        // The offset is stored together with the time so that ServerTimeWithOffset can shift the
        // clock to the server's wall time.
        this.serverTimeZoneOffset = rsp.ServerTimeZoneOffset;
        return true;
    }

    /// <summary>
    /// Every handler here returns true, whether the message was handled, malformed or a failure.
    /// </summary>
    internal bool onPlayerEnterGameResponse(byte majorId, int minorId, object msg)
    {
        PlayerEnterGameResponse rsp = msg as PlayerEnterGameResponse;
        if (rsp == null)
        {
            Debug.LogError("Receive an interrupted PlayerEnterGameResponse message.");
            return true;
        }
        // Only OK and FROZEN have their own behaviour. Any other code is logged, and the current
        // panels stay as they are.
        switch (rsp.ErrorCode)
        {
            case PlayerEnterGameErrorCode.OK:
                {
                    this.id = rsp.PlayerId;
                    // These values are plain copies of the response fields. FixedUpdate later
                    // moves the gift-bag and free-draw values forward from these starting points.
                    this.ruinMaxFloor = rsp.RuinMaxFloor;
                    this.canSendFlower = rsp.CanSendFlower;
                    this.nowToLastGetDurationGiftbagTime = rsp.NowToLastGetDurationGiftBagTime;
                    this.lastGetDurationGiftbagCode = rsp.LastGetDurationGiftBagCode;
                    // Part of this response is written into other managers. The wanted quality
                    // goes to the quest manager, and the physical power time and recharge counts
                    // go to the token manager.
                    Util.gameMan.quest.acceptWantedQuality = rsp.AcceptedWantedQuality;
                    this.isFirstRechargeReward = rsp.IsFirstRechargeReward;
                    this.nowToNextFreeDrawPetTime = rsp.NowToFreeDrawPetTime;
                    this.nowToLastGetSingleArenaRewardTime = rsp.NowToLastGetSingleAreanRewardTime;
                    // Replaces the int.MaxValue placeholder with the rank the server sent.
                    this.singleArenaHistoryRank = rsp.SingleArenaHistoryRank;
                    Util.gameMan.tokens.LastGetPhysicalPowerTime = rsp.LastGetPhysicalPowerTime;
                    // Copies by index, so rechargeCounts must be at least as long as the list the
                    // server sends.
                    if (rsp.RechargeCounts != null)
                    {
                        for (int i = 0; i < rsp.RechargeCounts.Count; i++)
                        {
                            Util.gameMan.tokens.rechargeCounts[i] = rsp.RechargeCounts[i];
                        }
                    }
                    // The arena and activity requests are sent 5 seconds after entry, not in the
                    // same frame as the UI setup below.
                    this.DelayInvoke(() =>
                    {
                        // 请求竞技场数据
                        ArenaSingleInfoRequest getArenaSingleInfoRequest = new ArenaSingleInfoRequest();
                        // Both delayed requests use the same send pattern: major id, minor id, the
                        // message and its serializer. No fields are set on either request before
                        // it is sent.
                        Util.gameMan.msgMan.send((byte)getArenaSingleInfoRequest.MajorId, getArenaSingleInfoRequest.MinorId, getArenaSingleInfoRequest, ThriftSerializerPool.getInstance().getSerializer<ArenaSingleInfoRequest>());
                        // 请求活动数据
                        ActivityInfoRequest request = new ActivityInfoRequest();
                        Util.gameMan.msgMan.send((byte)request.MajorId, request.MinorId, request, ThriftSerializerPool.getInstance().getSerializer<ActivityInfoRequest>());
                    }, 5f);
                    // The background widget is destroyed by name before popAllWidgets clears the
                    // rest of the stack.
                    Util.nguiExtraMan.destroyWidget("panel_background");
                    // Old panels are cleared before the main UI is built, so the login widgets do
                    // not stay stacked under it.
                    Util.nguiExtraMan.popAllWidgets();
                    // The main UI panels are opened in this order, each by a resource path under
                    // UI/ and a widget name.
                    Util.nguiExtraMan.showWidget("UI/panel_main", "panel_main");
                    Util.nguiExtraMan.showWidget("UI/panel_fight_bar", "panel_fight_bar");
                    Util.nguiExtraMan.showWidget("UI/panel_nameboard", "panel_nameboard");
                    Util.nguiExtraMan.showWidget("UI/panel_numboard", "panel_numboard");
                    Util.nguiExtraMan.showWidget("UI/panel_inventory_notice", "panel_inventory_notice");
                    Util.nguiExtraMan.showWidget("UI/panel_guide", "panel_guide");
                    // A card count of 0 skips this block. The card type is cast to int and used as
                    // an index into MAX_LOOT_COUNT. Example: a level 9 hero whose count equals the
                    // cap for that type triggers the loot request. A level 10 hero gets the notice
                    // whatever the count.
                    if (rsp.NumOfTreasureCards > 0)
                    {
                        // Below level 10, reaching the daily cap for the given card type sends an
                        // automatic loot request. In every other case, only a notice with the card
                        // count is shown.
                        if (Util.gameMan.hero.level < 10 && rsp.NumOfTreasureCards >= TreasureCardsPanel.MAX_LOOT_COUNT[(int)rsp.TypeOfTreasureCards])
                        {
                            // 玩家等级10级以下、获得的宝藏卡达到每日上限，自动领取达到上限的一类的宝藏卡
                            TreasureCardsLootRequest req = new TreasureCardsLootRequest();
                            // No fields are set on the loot request before it is sent.
                            Util.gameMan.msgMan.send((byte)req.MajorId, req.MinorId, req, ThriftSerializerPool.getInstance().getSerializer<TreasureCardsLootRequest>());
                        }
                        else
                        {
                            // 玩家等级高于9级直接显示宝藏卡数量
                            Util.gameMan.mainPanel.noticePanel.addTreasureCardsNotice(rsp.NumOfTreasureCards, rsp.TypeOfTreasureCards);
                        }
                    }
                    // A positive entry count moves the player to the main city after the login
                    // music is stopped. A count of 0 shows the lottery hero panel instead.
                    if (rsp.EnterGameCount > 0)
                    {
                        // 销毁登录场景音乐
                        GameObject obj = GameObject.Find("/login_bgm");
                        // The lookup above uses a path that starts with /, so GameObject.Find
                        // searches only root objects. If the object is not found, nothing is
                        // destroyed.
                        if (obj != null)
                        {
                            Destroy(obj);
                        }
                        // The scene change is requested only after the login music object has been
                        // removed.
                        Util.sceneMan.changeTo(SceneMan.SceneType.MainCity);
                    }
                    else
                    {
                        // This branch also runs for a negative count, because only values above 0
                        // go to the main city.
                        Util.nguiExtraMan.showWidget("UI/panel_special_show_lottery_hero", "panel_special_show_lottery_hero");
                    }
                    break;
                }
            case PlayerEnterGameErrorCode.FROZEN:
                {
                    // Logout runs from the prompt callback, so the frozen account leaves only
                    // after the player dismisses the notice.
                    Util.nguiExtraMan.uiNotice.showPrompt(Util._("You are frozen"), false, false, Color.clear, Color.clear, (object userData) =>
                    {
                        Util.gameMan.logout();
                    });
                    break;
                }
            default:
                {
                    // The failure is only logged. The login panels were not popped, because
                    // popping happens only in the OK branch.
                    Debug.LogError("Player enter game failed. ErrorCode: " + rsp.ErrorCode);
                    break;
                }
        }
        return true;
    }

    /// <summary>
    /// This first notify carries no formation type, so it writes only the main formation.
    /// </summary>
    internal bool onFightFormationNotify(byte majorId, int minorId, object msg)
    {
        FightFormationNotify rsp = msg as FightFormationNotify;
        if (rsp == null)
        {
            Debug.LogError("Receive an interrupted FightFormationNotify message.");
            return true;
        }

        // Only the slots sent are replaced. Slots not in the message keep their current content.
        if (rsp.Slots != null && rsp.Slots.Count > 0)
        {
            for (int l = 0, length = rsp.Slots.Count; l < length; ++l)
            {
				var obj = rsp.Slots[l];
				// The slot object from the message becomes the array element itself. Later reads
				// such as isPetFormationLeader therefore see the server's UnitId and IsLeader
				// values directly.
				formationSlots[obj.SlotIndex] = obj;
            }
        }
        return true;
    }

    internal bool onFightFormationNotify2(byte majorId, int minorId, object msg)
    {
        FightFormationNotify2 rsp = msg as FightFormationNotify2;
        if (rsp == null)
        {
            Debug.LogError("Receive an interrupted FightFormationNotify2 message.");
            return true;
        }
        // A missing or empty slot list leaves both formations as they are.
        if (rsp.Slots != null && rsp.Slots.Count > 0)
        {
            // Any formation type other than MAIN is written into the arena slots.
            if (rsp.FormationType == (int)MOLPlayer.FormationType.MAIN)
            {
                for (int l = 0, length = rsp.Slots.Count; l < length; ++l)
            	{
					var obj = rsp.Slots[l];
                    formationSlots[obj.SlotIndex] = obj;
                }
            }
            else
            {
                for (int l = 0, length = rsp.Slots.Count; l < length; ++l)
            	{
            		var obj = rsp.Slots[l];
                    // Uses the same per-slot replacement as the main branch, with the same
                    // SlotIndex rule, but writes into the arena array.
                    arenaFormationSlots[obj.SlotIndex] = obj;
                }
            }
        }
        return true;
    }

    internal bool onFightChangeFormationResponse(byte majorId, int minorId, object msg)
    {
        FightChangeFormationResponse rsp = msg as FightChangeFormationResponse;
        if (rsp == null)
        {
            Debug.LogError("Receive an interrupted FightChangeFormationResponse message.");
            return true;
        }
        // The doing flag is cleared before the error-code switch, so it is released for every
        // result, including unknown codes.
        Util.gameMan.clearDoing(GameMan.DoingThing.FORMATION_CHANGE);
        switch (rsp.ErrorCode)
        {
            case FightChangeFormationErrorCode.OK:
                {
                    // The clip is loaded from Resources on each successful change and is played
                    // only when the load finds it.
                    AudioClip clip = Resources.Load("Audio/fx_change_formation", typeof(AudioClip)) as AudioClip;
                    if (clip != null)
                    {
                        NGUITools.PlaySound(clip);
                    }
                    break;
                }
            // Each known refusal code maps to its own notice. The formation arrays are not touched
            // here, because they change only through the formation notifies.
            case FightChangeFormationErrorCode.LEADER_CAN_NOT_LEAVE:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Leader can not leave formation"), Color.clear, Color.clear);
                break;
            case FightChangeFormationErrorCode.INVALID_SLOT_INDEX:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Invalid slot index"), Color.clear, Color.clear);
                break;
            case FightChangeFormationErrorCode.INVALID_UNIT:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Invalid unit"), Color.clear, Color.clear);
                break;
            case FightChangeFormationErrorCode.CAN_NOT_HAVE_MORE_PET:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Can not have more pet in formation"), Color.clear, Color.clear);
                break;
            case FightChangeFormationErrorCode.PET_TYPE_REPEATED:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Can not put same type pet in formation"), Color.clear, Color.clear);
                break;
            default:
                {
                    Debug.LogError("Change formation failed. ErrorCode: " + rsp.ErrorCode);
                    break;
                }
        }
        return true;
    }

    internal bool onFightChangeFormationResponse2(byte majorId, int minorId, object msg)
    {
        FightChangeFormationResponse2 rsp = msg as FightChangeFormationResponse2;
        if (rsp == null)
        {
            Debug.LogError("Receive an interrupted FightChangeFormationResponse message.");
            return true;
        }
        // Like the first version, the flag is cleared before the error-code switch. On OK, nothing
        // is played or shown.
        Util.gameMan.clearDoing(GameMan.DoingThing.FORMATION_CHANGE);
        switch (rsp.ErrorCode)
        {
            case FightChangeFormationErrorCode2.OK:
                {
                    break;
                }
            // An invalid formation type is only logged and is not shown to the player as a notice.
            case FightChangeFormationErrorCode2.INVALID_FORMATION_TYPE:
                Debug.LogError("Invalid formation type");
                break;
            case FightChangeFormationErrorCode2.LEADER_CAN_NOT_LEAVE:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Leader can not leave formation"), Color.clear, Color.clear);
                break;
            case FightChangeFormationErrorCode2.INVALID_SLOT_INDEX:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Invalid slot index"), Color.clear, Color.clear);
                break;
            case FightChangeFormationErrorCode2.INVALID_UNIT:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Invalid unit"), Color.clear, Color.clear);
                break;
            case FightChangeFormationErrorCode2.CAN_NOT_HAVE_MORE_PET:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Can not have more pet in formation"), Color.clear, Color.clear);
                break;
            case FightChangeFormationErrorCode2.PET_TYPE_REPEATED:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Can not put same type pet in formation"), Color.clear, Color.clear);
                break;
            default:
                {
                    Debug.LogError("Change formation failed. ErrorCode: " + rsp.ErrorCode);
                    break;
                }
        }
        return true;
    }

    internal bool onChallengeExploitNotify(byte majorId, int minorId, object msg)
    {
        ChallengeExploitNotify rsp = msg as ChallengeExploitNotify;
        // An empty exploit list is logged and ignored in the same way as a missing message.
        if (rsp == null || rsp.Exploits == null || rsp.Exploits.Count <= 0)
        {
            Debug.LogError("Receive an interrupted ChallengeExploitNotify message.");
            return true;
        }
        // Exploits are merged one at a time. If a message names the same MobPartyCode twice, the
        // second entry is compared against the record the first one has just written.
        for (int l = 0, length = rsp.Exploits.Count; l < length; ++l)
        {
            var exploit = rsp.Exploits[l];
            ChallengeExploitInfo exist;
            // exist is fetched before the entry is replaced, so the old Star and Time values are
            // still available for the comparison below.
            bool hasExists = challengeExploits.TryGetValue(exploit.MobPartyCode, out exist);
            // Chapter and Count always come from the new data. Star and Time come from whichever
            // record has more stars.
            challengeExploits[exploit.MobPartyCode] = new ChallengeExploitInfo();
            // Example of an upgrade: the stored result is 2 stars and the new one is 3 stars. All
            // five fields, including the new Time, then come from the new data.
            challengeExploits[exploit.MobPartyCode].Chapter = exploit.Chapter;
            challengeExploits[exploit.MobPartyCode].MobPartyCode = exploit.MobPartyCode;
            challengeExploits[exploit.MobPartyCode].Star = exploit.Star;
            challengeExploits[exploit.MobPartyCode].Time = exploit.Time;
            challengeExploits[exploit.MobPartyCode].Count = exploit.Count;
            // When the stars are equal, the older Time is kept. Example: the stored result is 3
            // stars and the new one is 2 or 3 stars, so the stored 3 stars and their time remain.
            if (hasExists && exploit.Star <= exist.Star) {
                challengeExploits[exploit.MobPartyCode].Star = exist.Star;
                challengeExploits[exploit.MobPartyCode].Time = exist.Time;
            }
        }
        return true;
    }

    internal bool onChallengeTeamResponse(byte majorId, int minorId, object msg)
    {
        ChallengeTeamResponse rsp = msg as ChallengeTeamResponse;
        if (rsp == null)
        {
            Debug.LogError("Receive an interrupted ChallengeTeamResponse message.");
            return true;
        }
        // The busy flag is released before the result is examined, so it is freed on success, on
        // each listed refusal and on unknown codes.
        Util.gameMan.clearDoing(GameMan.DoingThing.CHALLENGE_TEAM);
        // The fight mask is hidden on every failure so the screen is not left blocked. On OK it
        // stays up for the fight.
        if (rsp.ErrorCode != ChallengeTeamErrorCode.OK)
        {
            Util.gameMan.maskPanel.hideFightMask();
        }
        switch (rsp.ErrorCode)
        {
            case ChallengeTeamErrorCode.OK:
                {
                    break;
                }
            case ChallengeTeamErrorCode.IS_FIGHTING:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("You are fighting already"), Color.clear, Color.clear);
                break;
            case ChallengeTeamErrorCode.INVALID_CHAPTER:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Invalid chapter"), Color.clear, Color.clear);
                break;
            case ChallengeTeamErrorCode.INVALID_MOB_PARTY:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Invalid challenge team"), Color.clear, Color.clear);
                break;
            // The physical power and boss count shortages are handed to the token manager instead
            // of showing a plain notice.
            case ChallengeTeamErrorCode.NO_MORE_PHYSICAL_POWER:
                Util.gameMan.tokens.onNoMorePhysicalPower();
                break;
            case ChallengeTeamErrorCode.IS_LOCKED:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("The challenge team is locked"), Color.clear, Color.clear);
                break;
            case ChallengeTeamErrorCode.NO_MORE_CHALLENGE_BOSS_COUNT:
                Util.gameMan.tokens.onNoMoreChallengeBossCount();
                break;
            case ChallengeTeamErrorCode.NO_MORE_TYPE_COUNT:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("The active copy challenge times has run out"), Color.clear, Color.clear);
                break;
            default:
                {
                    Debug.LogError("Challenge team failed. ErrorCode: " + rsp.ErrorCode);
                    break;
                }
        }
        return true;
    }

    internal bool onChallengeStarRewardInfoResponse(byte majorId, int minorId, object msg)
    {
        ChallengeStarRewardInfoResponse rsp = msg as ChallengeStarRewardInfoResponse;
        if (rsp == null)
        {
            Debug.LogError("Receive an interrupted ChallengeStarRewardInfoResponse message.");
            return true;
        }
        // The star-reward flag is released for every result. An OK result leaves all state in this
        // class unchanged.
        Util.gameMan.clearDoing(GameMan.DoingThing.CHALLENGE_STAR_REWARD);
        switch (rsp.ErrorCode)
        {
            case ChallengeStarRewardInfoErrorCode.OK:
                {
                    break;
                }
            case ChallengeStarRewardInfoErrorCode.INVALID_CHAPTER:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Invalid chapter"), Color.clear, Color.clear);
                break;
            default:
                {
                    Debug.LogError("Challenge star reward failed. ErrorCode: " + rsp.ErrorCode);
                    break;
                }
        }
        return true;
    }

    internal bool onChallengeMopUpResponse(byte majorId, int minorId, object msg)
    {
        ChallengeMopUpResponse rsp = msg as ChallengeMopUpResponse;
        if (rsp == null)
        {
            Debug.LogError("Receive an interrupted ChallengeMopUpResponse message.");
            return true;
        }
        // Both flags are cleared, because a mop-up may have been started as a challenge-team
        // action.
        Util.gameMan.clearDoing(GameMan.DoingThing.CHALLENGE_TEAM);
        Util.gameMan.clearDoing(GameMan.DoingThing.MOP_UP);
        switch (rsp.ErrorCode)
        {
            case ChallengeMopUpErrorCode.OK:
                {
                    break;
                }
            case ChallengeMopUpErrorCode.NOT_DEFEATED:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("You haven't defeated this team"), Color.clear, Color.clear);
                break;
            case ChallengeMopUpErrorCode.INVALID_CHAPTER:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Invalid chapter"), Color.clear, Color.clear);
                break;
            case ChallengeMopUpErrorCode.INVALID_MOB_PARTY:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Invalid challenge team"), Color.clear, Color.clear);
                break;
            // The physical power, boss count and mop-up count shortages are handed to the token
            // manager. The per-boss limit is the exception and shows a plain notice.
            case ChallengeMopUpErrorCode.NO_MORE_PHYSICAL_POWER:
                Util.gameMan.tokens.onNoMorePhysicalPower();
                break;
            case ChallengeMopUpErrorCode.IS_LOCKED:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("The challenge team is locked"), Color.clear, Color.clear);
                break;
            case ChallengeMopUpErrorCode.NO_MORE_CHALLENGE_BOSS_COUNT:
                Util.gameMan.tokens.onNoMoreChallengeBossCount();
                break;
            case ChallengeMopUpErrorCode.NO_MORE_CHALLENGE_THIS_BOSS_COUNT:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("No more challenge this boss count"), Color.clear, Color.clear);
                break;
            case ChallengeMopUpErrorCode.NO_MORE_CHALLENGE_MOP_UP_COUNT:
                Util.gameMan.tokens.onNoMoreChallengeMopUpCount();
                break;
            default:
                {
                    Debug.LogError("Challenge mop up failed. ErrorCode: " + rsp.ErrorCode);
                    break;
                }
        }
        return true;
    }

    private bool onAreaMineNotify(byte majorId, int minorId, object msg)
    {
        AreaMineNotify rsp = msg as AreaMineNotify;
        // An empty mine list is logged and ignored in the same way as a missing message.
        if (rsp == null || rsp.Mines == null || rsp.Mines.Count <= 0)
        {
            Debug.LogError("Receive corrupted AreaMineNotify.");
            return true;
        }
        for (int l = 0, length = rsp.Mines.Count; l < length; ++l)
        {
            var mine = rsp.Mines[l];
            // Op chooses how each entry changes mines. Entries are applied in message order, so an
            // ADD followed by a DEL for the same id leaves no entry.
            switch (mine.Op)
            {
                case AreaMineOperation.ADD:
                    // Dictionary.Add throws on a PID that is already present, so an ADD must name
                    // a new mine. MODIFY overwrites an existing entry, and unknown ops are
                    // ignored.
                    mines.Add(mine.MineId, mine);
                    break;
                case AreaMineOperation.DEL:
                    // Removing a PID that is not present does nothing.
                    mines.Remove(mine.MineId);
                    break;
                case AreaMineOperation.MODIFY:
                    // The indexer also inserts when the id is absent, so a MODIFY for an unknown
                    // mine adds it. The AreaMineInfo from the message is stored, and FixedUpdate
                    // then changes its Detail in place.
                    mines[mine.MineId] = mine;
                    break;
            }
        }
        return true;
    }

    internal bool onAreaMineAbandonResponse(byte majorId, int minorId, object msg)
    {
        AreaMineAbandonResponse rsp = msg as AreaMineAbandonResponse;
        if (rsp == null)
        {
            Debug.LogError("Receive an interrupted AreaMineAbandonResponse message.");
            return true;
        }
        // MINE_OPERATION is released in the same way by the abandon, attack, list, settle, hide
        // and gold-double handlers.
        Util.gameMan.clearDoing(GameMan.DoingThing.MINE_OPERATION);
        switch (rsp.ErrorCode)
        {
            case AreaMineAbandonErrorCode.OK:
                {
                    // The mine is removed on OK either way. IsActive only decides which notice is
                    // shown.
                    mines.Remove(rsp.MineId);
                    if (rsp.IsActive)
                    {
                        Util.nguiExtraMan.uiNotice.showNotice(Util._("Abandon mine success"), Color.clear, Color.clear);
                    }
                    else
                    {
                        Util.nguiExtraMan.uiNotice.showNotice(Util._("Your mine collapsed for your level is to high"), Color.clear, Color.clear);
                    }
                    break;
                }
            // An INVALID_MINE answer leaves the local entry in mines untouched.
            case AreaMineAbandonErrorCode.INVALID_MINE:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Invalid mine"), Color.clear, Color.clear);
                break;
            default:
                {
                    Debug.LogError("Area mine abandon failed. ErrorCode: " + rsp.ErrorCode);
                    break;
                }
        }
        return true;
    }

    private bool onFriendAddedNotify(byte majorId, int minorId, object msg)
    {
        // response is captured by the fetchFriends callback below and is read only when that
        // callback runs.
        FriendAddedNotify response = msg as FriendAddedNotify;
        // Notices only about players who are not already in the normal friend group. The check
        // runs after the friend list has been fetched.
        Util.gameMan.friend.fetchFriends(friends => 
        {
            // The friend groups are indexed by the NORMAL status cast to int, and a friend is
            // matched by role name only.
            if (friends != null && friends[(int)MOLFriend.Status.NORMAL] != null && friends[(int)MOLFriend.Status.NORMAL].Values.Any(m => { return m.RoleName == response.RoleName; })) {
                return;
            }
            // nearFriendAdd keeps the new name for the friend notice that is added on the next
            // line.
            Util.gameMan.friend.nearFriendAdd = response.RoleName;
            Util.gameMan.mainPanel.noticePanel.addFriendNotice();
        });
        return true;
    }

    private bool onAreaMineAttackResponse(byte majorId, int minorId, object msg)
    {
        AreaMineAttackResponse rsp = msg as AreaMineAttackResponse;
        if (rsp == null)
        {
            Debug.LogError("Receive corrupted AreaMineAttackResponse.");
            return true;
        }
        Util.gameMan.clearDoing(GameMan.DoingThing.MINE_OPERATION);
        // As in the other attack and fight handlers, the fight mask is hidden only when the
        // request was refused.
        if (rsp.ErrorCode != AreaMineAttackErrorCode.OK)
        {
            Util.gameMan.maskPanel.hideFightMask();
        }
        switch (rsp.ErrorCode)
        {
            case AreaMineAttackErrorCode.OK:
                {
                    break;
                }
            case AreaMineAttackErrorCode.INVALID_MINE:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Invalid mine"), Color.clear, Color.clear);
                break;
            case AreaMineAttackErrorCode.CANNOT_HAVE_MORE:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Your mine count reach the limit"), Color.clear, Color.clear);
                break;
            case AreaMineAttackErrorCode.TARGET_IS_FRIENDLY:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Target is friendly"), Color.clear, Color.clear);
                break;
            case AreaMineAttackErrorCode.TARGET_IS_IN_FIGHTING:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Target is in fighting"), Color.clear, Color.clear);
                break;
            default:
                {
                    Debug.LogError("Area mine attack failed. ErrorCode: " + rsp.ErrorCode);
                    break;
                }
        }
        return true;
    }

    private bool onAreaMineListResponse(byte majorId, int minorId, object msg)
    {
        AreaMineListResponse rsp = msg as AreaMineListResponse;
        if (rsp == null)
        {
            Debug.LogError("Receive corrupted AreaMineListResponse.");
            return true;
        }
        Util.gameMan.clearDoing(GameMan.DoingThing.MINE_OPERATION);
        switch (rsp.ErrorCode)
        {
            // OK changes no local state here. The mine entries come from AreaMineNotify.
            case AreaMineListErrorCode.OK:
                {
                    break;
                }
            default:
                {
                    Debug.LogError("Area mine list failed. ErrorCode: " + rsp.ErrorCode);
                    break;
                }
        }
        return true;
    }

    private bool onAreaMineSettleResponse(byte majorId, int minorId, object msg)
    {
        AreaMineSettleResponse rsp = msg as AreaMineSettleResponse;
        if (rsp == null)
        {
            Debug.LogError("Receive corrupted AreaMineSettleResponse.");
            return true;
        }
        Util.gameMan.clearDoing(GameMan.DoingThing.MINE_OPERATION);
        switch (rsp.ErrorCode)
        {
            // This branch reads mines[rsp.MineId] with the indexer, which throws
            // KeyNotFoundException when the id is absent. An OK is therefore expected only for a
            // mine that is already in the dictionary.
            case AreaMineSettleErrorCode.OK:
                {
                    // The settle time is written before the optional removal. After IsRemoved, the
                    // mine is no longer in the dictionary.
                    mines[rsp.MineId].Detail.SettledTime = rsp.SettledTime;
                    Debug.Log("Settled " + rsp.SettledTime);
                    // IsRemoved drops the mine right after it is settled, so FixedUpdate stops
                    // counting it.
                    if (rsp.IsRemoved)
                    {
                        mines.Remove(rsp.MineId);
                    }
                    break;
                }
            case AreaMineSettleErrorCode.INVALID_MINE:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Invalid mine"), Color.clear, Color.clear);
                break;
            case AreaMineSettleErrorCode.NOT_OWEN:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("You do not have the mine"), Color.clear, Color.clear);
                break;
            default:
                {
                    Debug.LogError("Area mine settle failed. ErrorCode: " + rsp.ErrorCode);
                    break;
                }
        }
        return true;
    }

    private bool onAreaMineHideResponse(byte majorId, int minorId, object msg)
    {
        AreaMineHideResponse rsp = msg as AreaMineHideResponse;
        if (rsp == null)
        {
            Debug.LogError("Receive corrupted AreaMineHideResponse.");
            return true;
        }
        Util.gameMan.clearDoing(GameMan.DoingThing.MINE_OPERATION);
        switch (rsp.ErrorCode)
        {
            // Like the settle branch, this one indexes mines directly and expects the mine to be
            // present.
            case AreaMineHideErrorCode.OK:
                {
                    // Overwrites the local settle time with the server value, so the next
                    // FixedUpdate continues from that point.
                    mines[rsp.MineId].Detail.IsHidden = true;
                    mines[rsp.MineId].Detail.SettledTime = rsp.SettledTime;
                    Debug.Log("Hide " + rsp.SettledTime);
                    Util.nguiExtraMan.uiNotice.showNotice(Util._("Hide success"), Color.clear, Color.clear);
                    break;
                }
            case AreaMineHideErrorCode.INVALID_MINE:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Invalid mine"), Color.clear, Color.clear);
                break;
            case AreaMineHideErrorCode.NOT_OWEN:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("You do not have the mine"), Color.clear, Color.clear);
                break;
            case AreaMineHideErrorCode.ALREADY_HIDDEN:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("The mine is hidden already"), Color.clear, Color.clear);
                break;
            default:
                {
                    Debug.LogError("Area mine hide failed. ErrorCode: " + rsp.ErrorCode);
                    break;
                }
        }
        return true;
    }

    private bool onAreaMineGoldDoubleResponse(byte majorId, int minorId, object msg)
    {
        AreaMineGoldDoubleResponse rsp = msg as AreaMineGoldDoubleResponse;
        if (rsp == null)
        {
            Debug.LogError("Receive corrupted AreaMineGoldDoubleResponse.");
            return true;
        }
        Util.gameMan.clearDoing(GameMan.DoingThing.MINE_OPERATION);
        switch (rsp.ErrorCode)
        {
            case AreaMineGoldDoubleErrorCode.OK:
                {
                    // Overwrites the local settle time with the server value, so the next
                    // FixedUpdate continues from that point.
                    mines[rsp.MineId].Detail.IsGoldDouble = true;
                    // GoldDoubleType is copied from the response's Type field along with the flag
                    // and the settle time.
                    mines[rsp.MineId].Detail.GoldDoubleType = rsp.Type;
                    mines[rsp.MineId].Detail.SettledTime = rsp.SettledTime;
                    Debug.Log("Double " + rsp.SettledTime);
                    Util.nguiExtraMan.uiNotice.showNotice(Util._("Gold double success"), Color.clear, Color.clear);
                    break;
                }
            case AreaMineGoldDoubleErrorCode.INVALID_MINE:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Invalid mine"), Color.clear, Color.clear);
                break;
            case AreaMineGoldDoubleErrorCode.NOT_OWEN:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("You do not have the mine"), Color.clear, Color.clear);
                break;
            case AreaMineGoldDoubleErrorCode.ALREADY_GOLD_DOUBLE:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("The mine is gold double already"), Color.clear, Color.clear);
                break;
            // A lack of gold here shows nothing. Only the flag is released.
            case AreaMineGoldDoubleErrorCode.NO_MORE_GOLD_COINS:
                break;
            default:
                {
                    Debug.LogError("Area mine gold double failed. ErrorCode: " + rsp.ErrorCode);
                    break;
                }
        }
        return true;
    }

    private bool onAreaRobListResponse(byte majorId, int minorId, object msg)
    {
        AreaRobListResponse rsp = msg as AreaRobListResponse;
        if (rsp == null)
        {
            Debug.LogError("Receive corrupted AreaRobAttackResponse.");
            return true;
        }
        // ROB_OPERATION is shared by the rob list handler and the rob attack handler.
        Util.gameMan.clearDoing(GameMan.DoingThing.ROB_OPERATION);
        switch (rsp.ErrorCode)
        {
            case AreaRobListErrorCode.OK:
                {
                    break;
                }
            case AreaRobListErrorCode.NO_MORE_GOLD_COINS:
                // The callback receives the recharge widget once it is shown and turns its VIP
                // button off. Every gold shortage in this class passes this same callback.
                Util.gameMan.tokens.onNoMoreGoldCoins((NGUIExtraWidget w) =>
                {
                    (w as RechargePanel).setVipBtn(false);
                });
                break;
            default:
                {
                    Debug.LogError("Area rob list failed. ErrorCode: " + rsp.ErrorCode);
                    break;
                }
        }
        return true;
    }

    private bool onAreaRobAttackResponse(byte majorId, int minorId, object msg)
    {
        AreaRobAttackResponse rsp = msg as AreaRobAttackResponse;
        if (rsp == null)
        {
            Debug.LogError("Receive corrupted AreaRobAttackResponse.");
            return true;
        }
        Util.gameMan.clearDoing(GameMan.DoingThing.ROB_OPERATION);
        if (rsp.ErrorCode != AreaRobAttackErrorCode.OK)
        {
            Util.gameMan.maskPanel.hideFightMask();
        }
        switch (rsp.ErrorCode)
        {
            case AreaRobAttackErrorCode.OK:
                {
                    break;
                }
            case AreaRobAttackErrorCode.IS_FIGHTING:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("You are fighting"), Color.clear, Color.clear);
                break;
            // Running out of rob attempts is handed to the token manager instead of showing a
            // notice.
            case AreaRobAttackErrorCode.NO_MORE_AREA_ROB_COUNT:
                Util.gameMan.tokens.onNoMoreAreaRobCount();
                break;
            case AreaRobAttackErrorCode.IS_PROTECTED:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Target is in protect time"), Color.clear, Color.clear);
                break;
            default:
                {
                    Debug.LogError("Area rob attack failed. ErrorCode: " + rsp.ErrorCode);
                    break;
                }
        }
        return true;
    }

    private bool onWorldBossFightResponse(byte majorId, int minorId, object msg)
    {
        WorldBossFightResponse rsp = msg as WorldBossFightResponse;
        if (rsp == null)
        {
            Debug.LogError("Receive corrupted WorldBossFightResponse.");
            return true;
        }
        // WORLD_BOSS_OPERATION is released by the fight, reborn and reward handlers. This fight
        // handler does not touch the fight mask.
        Util.gameMan.clearDoing(GameMan.DoingThing.WORLD_BOSS_OPERATION);
        switch (rsp.ErrorCode)
        {
            case WorldBossFightErrorCode.OK:
                {
                    break;
                }
            case WorldBossFightErrorCode.INVALID_WORLD_BOSS:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Invalid world boss"), Color.clear, Color.clear);
                break;
            case WorldBossFightErrorCode.YOU_ARE_DEAD:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("You are dead. Please waiting for reborn"), Color.clear, Color.clear);
                break;
            default:
                {
                    Debug.LogError("WorldBossFight failed. ErrorCode: " + rsp.ErrorCode);
                    break;
                }
        }
        return true;
    }

    private bool onWorldBossEndNotify(byte majorId, int minorId, object msg)
    {
        WorldBossEndNotify rsp = msg as WorldBossEndNotify;
        if (rsp == null)
        {
            Debug.LogError("Receive corrupted WorldBossEndNotify.");
            return true;
        }
        // Stops auto reborn and auto fight when the event ends. The result is only stored here,
        // and FixedUpdate shows it once the player is out of Fight2.
        Util.gameMan.player.IsWorldBossAutoReborn = false;
        // Both flags are written through Util.gameMan.player and not through this. WorldBossEndNtf
        // on the next line is set on this instance.
        Util.gameMan.player.IsWorldBossAutoFight = false;
        WorldBossEndNtf = rsp;
        return true;
    }

    private bool onWorldBossRebornResponse(byte majorId, int minorId, object msg)
    {
        WorldBossRebornResponse rsp = msg as WorldBossRebornResponse;
        if (rsp == null)
        {
            Debug.LogError("Receive corrupted WorldBossRebornResponse.");
            return true;
        }
        Util.gameMan.clearDoing(GameMan.DoingThing.WORLD_BOSS_OPERATION);
        switch (rsp.ErrorCode)
        {
            case WorldBossRebornErrorCode.OK:
                {
                    break;
                }
            case WorldBossRebornErrorCode.NO_MORE_GOLD_COINS:
                // The recharge prompt appears only in auto reborn mode. A manual reborn without
                // gold shows nothing.
                if (Util.gameMan.player.IsWorldBossAutoReborn)
                {
                    Util.gameMan.tokens.onNoMoreGoldCoins((NGUIExtraWidget w) =>
                    {
                        (w as RechargePanel).setVipBtn(false);
                    });
                }
                break;
            default:
                {
                    Debug.LogError("WorldBossReborn failed. ErrorCode: " + rsp.ErrorCode);
                    break;
                }
        }
        return true;
    }

    private bool onWorldBossGetRewardResponse(byte majorId, int minorId, object msg)
    {
        WorldBossGetRewardResponse rsp = msg as WorldBossGetRewardResponse;
        if (rsp == null)
        {
            Debug.LogError("Receive corrupted WorldBossGetRewardResponse.");
            return true;
        }
        Util.gameMan.clearDoing(GameMan.DoingThing.WORLD_BOSS_OPERATION);
        switch (rsp.ErrorCode)
        {
            case WorldBossGetRewardErrorCode.OK:
                {
                    break;
                }
            // A reward that was already taken ends with no notice and no log.
            case WorldBossGetRewardErrorCode.IS_GOT_ALREADY:
                break;
            default:
                {
                    Debug.LogError("WorldBossGetReward failed. ErrorCode: " + rsp.ErrorCode);
                    break;
                }
        }
        return true;
    }

    private bool onRuinGetInfoResponse(byte majorId, int minorId, object msg)
    {
        RuinGetInfoResponse rsp = msg as RuinGetInfoResponse;
        if (rsp == null)
        {
            Debug.LogError("Receive corrupted RuinGetInfoResponse.");
            return true;
        }
        // Only OK changes state. Other codes are dropped without a log.
        switch (rsp.ErrorCode)
        {
            case RuinGetInfoErrorCode.OK:
                {
                    this.ruinPetInfo = rsp.RuinPetInfo;
                    break;
                }
        }
        return true;
    }

    private bool onRuinTransportResponse(byte majorId, int minorId, object msg)
    {
        RuinTransportResponse rsp = msg as RuinTransportResponse;
        if (rsp == null)
        {
            Debug.LogError("Receive corrupted RuinTransportResponse.");
            return true;
        }
        // RUIN_OPERATION is released by the transport, fight, reset and double-income handlers.
        Util.gameMan.clearDoing(GameMan.DoingThing.RUIN_OPERATION);
        switch (rsp.ErrorCode)
        {
            case RuinTransportErrorCode.OK:
                {
                    break;
                }
            case RuinTransportErrorCode.MOB_STILL_ALIVE:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Mob is still alive"), Color.clear, Color.clear);
                break;
            case RuinTransportErrorCode.REACHED_MAX_FLOOR:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Reach max floor"), Color.clear, Color.clear);
                break;
            default:
                {
                    Debug.LogError("Ruin transport failed. ErrorCode: " + rsp.ErrorCode);
                    break;
                }
        }
        return true;
    }

    private bool onRuinFightResponse(byte majorId, int minorId, object msg)
    {
        RuinFightResponse rsp = msg as RuinFightResponse;
        if (rsp == null)
        {
            Debug.LogError("Receive corrupted RuinFightResponse.");
            return true;
        }
        Util.gameMan.clearDoing(GameMan.DoingThing.RUIN_OPERATION);
        if (rsp.ErrorCode != RuinFightErrorCode.OK)
        {
            Util.gameMan.maskPanel.hideFightMask();
        }
        switch (rsp.ErrorCode)
        {
            case RuinFightErrorCode.OK:
                {
                    break;
                }
            case RuinFightErrorCode.MOB_IS_KILLED:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Mob is killed"), Color.clear, Color.clear);
                break;
            case RuinFightErrorCode.IS_FIGHTING:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("You are in fighting"), Color.clear, Color.clear);
                break;
            default:
                {
                    Debug.LogError("Ruin fight failed. ErrorCode: " + rsp.ErrorCode);
                    break;
                }
        }
        return true;
    }

    private bool onRuinResetResponse(byte majorId, int minorId, object msg)
    {
        RuinResetResponse rsp = msg as RuinResetResponse;
        if (rsp == null)
        {
            Debug.LogError("Receive corrupted RuinResetResponse.");
            return true;
        }
        Util.gameMan.clearDoing(GameMan.DoingThing.RUIN_OPERATION);
        switch (rsp.ErrorCode)
        {
            case RuinResetErrorCode.OK:
                {
                    break;
                }
            // A gold shortage on reset opens the recharge prompt. Running out of reset count shows
            // a plain notice instead.
            case RuinResetErrorCode.NO_MORE_GOLD_COINS:
                Util.gameMan.tokens.onNoMoreGoldCoins((NGUIExtraWidget w) =>
                {
                    (w as RechargePanel).setVipBtn(false);
                });
                break;
            case RuinResetErrorCode.NO_MORE_RUIN_COUNT:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("No more ruin reset count"), Color.clear, Color.clear);
                break;
            default:
                {
                    Debug.LogError("Ruin reset failed. ErrorCode: " + rsp.ErrorCode);
                    break;
                }
        }
        return true;
    }

    private bool onRuinDoubleIncomeResponse(byte majorId, int minorId, object msg)
    {
        RuinDoubleIncomeResponse rsp = msg as RuinDoubleIncomeResponse;
        if (rsp == null)
        {
            Debug.LogError("Receive corrupted RuinDoubleIncomeResponse.");
            return true;
        }
        Util.gameMan.clearDoing(GameMan.DoingThing.RUIN_OPERATION);
        switch (rsp.ErrorCode)
        {
            case RuinDoubleIncomeErrorCode.OK:
                {
                    break;
                }
            case RuinDoubleIncomeErrorCode.NO_MORE_GOLD_COINS:
                Util.gameMan.tokens.onNoMoreGoldCoins((NGUIExtraWidget w) =>
                {
                    (w as RechargePanel).setVipBtn(false);
                });
                break;
            case RuinDoubleIncomeErrorCode.ALREADY_DOUBLE:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Ruin is already double income"), Color.clear, Color.clear);
                break;
            default:
                {
                    Debug.LogError("Ruin double income failed. ErrorCode: " + rsp.ErrorCode);
                    break;
                }
        }
        return true;
    }

    private bool onRuinMopUpResponse(byte majorId, int minorId, object msg)
    {
        RuinMopUpResponse rsp = msg as RuinMopUpResponse;
        if (rsp == null)
        {
            Debug.LogError("Receive corrupted RuinMopUpResponse.");
            return true;
        }
        // Unlike the other ruin handlers, this one does not clear RUIN_OPERATION.
        switch (rsp.ErrorCode)
        {
            case RuinMopUpErrorCode.OK:
                {
                    break;
                }
            // Reaching the max floor during a mop-up ends with no notice and no log.
            case RuinMopUpErrorCode.REACH_MAX_FLOOR:
                break;
            default:
                {
                    Debug.LogError("Ruin mop up failed. ErrorCode: " + rsp.ErrorCode);
                    break;
                }
        }
        return true;
    }

    private bool onArenaSingleGetRewardResponse(byte majorId, int minorId, object msg)
    {
        ArenaSingleGetRewardResponse rsp = msg as ArenaSingleGetRewardResponse;
        if (rsp == null)
        {
            Debug.LogError("Receive corrupted ArenaSingleGetRewardResponse.");
            return true;
        }
        // SINGLE_ARENA_OPERATION is shared by the single arena reward handler and the single arena
        // fight handler.
        Util.gameMan.clearDoing(GameMan.DoingThing.SINGLE_ARENA_OPERATION);
        switch (rsp.ErrorCode)
        {
            case ArenaSingleGetRewardErrorCode.OK:
                {
                    break;
                }
            case ArenaSingleGetRewardErrorCode.EXPIRED:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("The reward is expired"), Color.clear, Color.clear);
                break;
            case ArenaSingleGetRewardErrorCode.NO_REWARD:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("There is no reward"), Color.clear, Color.clear);
                break;
            default:
                {
                    Debug.LogError("Single arena get reward failed. ErrorCode: " + rsp.ErrorCode);
                    break;
                }
        }
        return true;
    }

    private bool onArenaSingleFightResponse(byte majorId, int minorId, object msg)
    {
        ArenaSingleFightResponse rsp = msg as ArenaSingleFightResponse;
        if (rsp == null)
        {
            Debug.LogError("Receive corrupted ArenaSingleFightResponse.");
            return true;
        }
        Util.gameMan.clearDoing(GameMan.DoingThing.SINGLE_ARENA_OPERATION);
        if (rsp.ErrorCode != ArenaSingleFightErrorCode.OK)
        {
            Util.gameMan.maskPanel.hideFightMask();
        }
        switch (rsp.ErrorCode)
        {
            case ArenaSingleFightErrorCode.OK:
                {
                    break;
                }
            // Running out of arena attempts is handed to the token manager. The other refusals are
            // plain notices.
            case ArenaSingleFightErrorCode.NO_MORE_ARENA_SINGLE_COUNT:
                Util.gameMan.tokens.onNoMoreSingleArenaCount();
                break;
            case ArenaSingleFightErrorCode.IS_FIGHTING:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("You are fighting already"), Color.clear, Color.clear);
                break;
            case ArenaSingleFightErrorCode.INVALID_TARGET:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Invalid target"), Color.clear, Color.clear);
                break;
            case ArenaSingleFightErrorCode.IN_COOLDOWN:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Single arena is in cooldown"), Color.clear, Color.clear);
                break;
            case ArenaSingleFightErrorCode.ARENA_SUSPEND:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Single arena is suspended"), Color.clear, Color.clear);
                break;
            default:
                {
                    Debug.LogError("Single arena fight failed. ErrorCode: " + rsp.ErrorCode);
                    break;
                }
        }
        return true;
    }

    private bool onChatSendResponse(byte majorId, int minorId, object msg)
    {
        ChatSendResponse rsp = msg as ChatSendResponse;
        if (rsp == null)
        {
            Debug.LogError("Receive corrupted ChatSendResponse.");
            return true;
        }
        // A chat response clears no busy flag, and only refusals produce a notice.
        switch (rsp.ErrorCode)
        {
            case ChatSendErrorCode.OK:
                {
                    break;
                }
            case ChatSendErrorCode.BLOCKED_BY_TARGET:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("You are blocked by the target"), Color.clear, Color.clear);
                break;
            case ChatSendErrorCode.FORBIDED:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("You are forbidden"), Color.clear, Color.clear);
                break;
            case ChatSendErrorCode.PLAYER_NOT_FOUND:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Target player isn't found"), Color.clear, Color.clear);
                break;
            default:
                {
                    Debug.LogError("Chat send failed. ErrorCode: " + rsp.ErrorCode);
                    break;
                }
        }
        return true;
    }

    protected bool onPlayerGetCheckInInfoResponse(byte majorId, int minorId, object msg)
    {
        PlayerGetCheckInInfoResponse rsp = msg as PlayerGetCheckInInfoResponse;
        if (rsp == null)
        {
            Debug.LogError("Receive corrupted PlayerCheckInResponse.");
            return true;
        }
        switch (rsp.ErrorCode)
        {
            // Only OK updates the flag. Other codes leave isCheckedInToday unchanged.
            case PlayerGetCheckInInfoErrorCode.OK:
                {
                    this.isCheckedInToday = rsp.IsTodayChecked;
                    break;
                }
        }
        return true;
    }

    protected bool onPlayerCheckInResponse(byte majorId, int minorId, object msg)
    {
        PlayerCheckInResponse rsp = msg as PlayerCheckInResponse;
        if (rsp == null)
        {
            Debug.LogError("Receive corrupted PlayerCheckInResponse.");
            return true;
        }
        // Codes other than the three listed fall through the switch with no notice and no log.
        switch (rsp.ErrorCode)
        {
            case PlayerCheckInErrorCode.OK:
                {
                    // A successful check-in sets the flag locally, so it does not wait for a new
                    // info response.
                    this.isCheckedInToday = true;
                    break;
                }
            case PlayerCheckInErrorCode.ALREADY_CHECKED_TODAY:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("You are checked in already"), Color.clear, Color.clear);
                break;
            case PlayerCheckInErrorCode.BAG_IS_FULL:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("The bag is full"), Color.clear, Color.clear);
                break;
        }
        return true;
    }

    protected bool onPlayerSendFlowerResponse(byte majorId, int minorId, object msg)
    {
        PlayerSendFlowerResponse rsp = msg as PlayerSendFlowerResponse;
        if (rsp == null)
        {
            Debug.LogError("Receive corrupted PlayerSendFlowerResponse.");
            return true;
        }
        switch (rsp.ErrorCode)
        {
            case PlayerSendFlowerErrorCode.OK:
                {
                    // canSendFlower is set from the enter-game response and turned off here after
                    // a successful send.
                    canSendFlower = false;
                    Util.nguiExtraMan.uiNotice.showNotice(Util._("To send flowers are complete"), Color.clear, Color.clear);
                    break;
                }
            case PlayerSendFlowerErrorCode.PLAYER_NOT_FOUND:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Target player isn't found"), Color.clear, Color.clear);
                break;
            case PlayerSendFlowerErrorCode.SEND_MAX_COUNT:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("You already send flowers"), Color.clear, Color.clear);
                break;
            case PlayerSendFlowerErrorCode.NO_MORE_TOKEN_COINS:
                {
                    // rsp.Type picks the matching out-of-currency prompt. Gold and bound gold both
                    // open the gold recharge prompt.
                    switch (rsp.Type)
                    {
                        // The silver shortage passes null, unlike the gold prompts, which pass a
                        // callback that adjusts the recharge panel.
                        case (byte)MOLTokens.TokenType.SILVER_COIN:
                            {
                                Util.gameMan.tokens.onNoMoreSilverCoins(null);
                                break;
                            }
                        case (byte)MOLTokens.TokenType.GOLD_COIN:
                            {
                                Util.gameMan.tokens.onNoMoreGoldCoins((NGUIExtraWidget w) =>
                                {
                                    (w as RechargePanel).setVipBtn(false);
                                });
                                break;
                            }
                        case (byte)MOLTokens.TokenType.TICKET:
                            {
                                Util.gameMan.tokens.onNoMoreGoldCoins((NGUIExtraWidget w) =>
                                {
                                    (w as RechargePanel).setVipBtn(false);
                                });
                                break;
                            }

                    }
                    // A token type outside the three cases shows nothing.
                    break;
                }
        }
        return true;
    }

    protected bool onPlayerWorshipResponse(byte majorId, int minorId, object msg)
    {
        PlayerWorshipResponse rsp = msg as PlayerWorshipResponse;
        if (rsp == null)
        {
            Debug.LogError("Receive corrupted PlayerWorshipResponse.");
            return true;
        }
        // The worship flag is released first. ErrorCode is cast to PlayerWorshipErrorCode before
        // the switch, and codes other than OK and ALREADY_WORSHIP_TODAY show nothing.
        Util.gameMan.clearDoing(GameMan.DoingThing.PLAYER_WORSHIP);
        switch ((PlayerWorshipErrorCode)rsp.ErrorCode)
        {
            case PlayerWorshipErrorCode.OK:
                {
                    Util.nguiExtraMan.uiNotice.showNotice(Util._("Worship success"), Color.clear, Color.clear);
                    break;
                }
            case PlayerWorshipErrorCode.ALREADY_WORSHIP_TODAY:
                {
                    Util.nguiExtraMan.uiNotice.showNotice(Util._("Already worship today"), Color.clear, Color.clear);
                    break;
                }
        }
        return true;
    }

    private bool onLotteryPetResponse(byte majorId, int minorId, object msg)
    {
        PetDrawResponse rsp = msg as PetDrawResponse;
        if (rsp == null)
        {
            Debug.LogError("Receive corrupted PetDrawResponse.");
            return true;
        }
        // Pet draws clear no busy flag. Only OK changes state, by restarting the free-draw
        // countdown.
        switch (rsp.ErrorCode)
        {
            case PetDrawErrorCode.OK:
                {
                    // Restarts the free-draw countdown with the server value. FixedUpdate counts
                    // it down from there.
                    this.nowToNextFreeDrawPetTime = rsp.NowToFreeDrawPetTime;
                    break;
                }
            case PetDrawErrorCode.NO_MORE_TOKEN_COINS:
                {
                    // DrawType chooses the prompt: SCORE goes to the score shortage and GOLD_COIN
                    // to the gold recharge prompt. Any other draw type shows nothing.
                    switch (rsp.DrawType)
                    {
                        case (byte)PetDrawType.SCORE:
                            {
                                Util.gameMan.tokens.onNoMoreScore();
                                break;
                            }
                        case (byte)PetDrawType.GOLD_COIN:
                            {
                                Util.gameMan.tokens.onNoMoreGoldCoins((NGUIExtraWidget w) =>
                                {
                                    (w as RechargePanel).setVipBtn(false);
                                });
                                break;
                            }
                    }
                    break;
                }
            case PetDrawErrorCode.NO_MORE_BAG:
                // Bag, draw-type and count refusals are plain notices and leave the free-draw
                // countdown unchanged.
                Util.nguiExtraMan.uiNotice.showNotice(Util._("The pet bag is full"), Color.clear, Color.clear);
                break;
            case PetDrawErrorCode.INVALID_DRAW_TYPE:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("The lottery type error"), Color.clear, Color.clear);
                break;
            case PetDrawErrorCode.INVALID_COUNT_TYPE:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("The lottery count error"), Color.clear, Color.clear);
                break;
        }
        return true;
    }

    private bool onInventoryGetDurationGiftbagResponse(byte majorId, int minorId, object msg)
    {
        InventoryGetDurationGiftbagResponse rsp = msg as InventoryGetDurationGiftbagResponse;
        if (rsp == null)
        {
            Debug.LogError("Receive corrupted InventoryGetDurationGiftbagResponse.");
            return true;
        }
        switch (rsp.ErrorCode)
        {
            case InventoryGetDurationGiftbagErrorCode.OK:
                {
                    // Restarts the elapsed-since-claim counter. FixedUpdate counts it up from 0.
                    nowToLastGetDurationGiftbagTime = 0;
                    // The code of the bag just claimed replaces the code from the enter-game
                    // response.
                    lastGetDurationGiftbagCode = rsp.DurationGiftbagCode;
                    break;
                }
            case InventoryGetDurationGiftbagErrorCode.BAG_IS_FULL:
                // Refusals leave both gift-bag fields unchanged, so the elapsed counter keeps
                // growing in FixedUpdate.
                Util.nguiExtraMan.uiNotice.showNotice(Util._("You bag is full"), Color.clear, Color.clear);
                break;
            case InventoryGetDurationGiftbagErrorCode.CAN_NOT_GET:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("You can't get the gift bag"), Color.clear, Color.clear);
                break;
        }
        return true;
    }

    private bool onPlayerWeekChallengeCountNotify(byte majorId, int minorId, object msg)
    {
        PlayerWeekChallengeCountNotify rsp = msg as PlayerWeekChallengeCountNotify;
        if (rsp == null)
        {
            Debug.LogError("Receive corrupted PlayerWeekChallengeCountNotify.");
            return true;
        }
        // Overwritten with the server count as is. It is not adjusted locally.
        weekChallengeCount = rsp.WeekChallengeCount;
        return true;
    }

    private bool onPlayerFaqRewardResponse(byte majorId, int minorId, object msg)
    {

        PlayerFaqRewardResponse rsp = msg as PlayerFaqRewardResponse;
        // Only OK counts as success. Every other code shows the same failure notice and logs the
        // code.
        if (rsp.ErrorCode == PlayerFaqRewardErrorCode.OK)
        {
            Util.nguiExtraMan.uiNotice.showNotice(Util._("PlayerFaq Success"), Color.clear, Color.clear);
        }
        else
        {
            Util.nguiExtraMan.uiNotice.showNotice(Util._("PlayerFaq Fail"), Color.clear, Color.clear);
            Debug.Log("PlayerFaq Fail: " + rsp.ErrorCode);
        }
        return true;
    }
}
