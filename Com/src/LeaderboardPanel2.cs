/*
 * Runs a tabbed leaderboard window. On start it hides the parent widget and asks the server for
 * the player's arena info. The response stores `selfInfo`, sets the reward hint and selects the
 * default tab. Each tab change either picks an arena group of 200 ranks (tab 0) or fetches a whole
 * board, and every fetch comes back through `onResponseLeaderBoardInfo`. That method sorts the
 * rows, fills the player's own score line and the 30 pre-built list items, then shows the top
 * row's avatar. `selfInfo` must arrive before any tab handler runs, because the tab handler and
 * the reward button read its rank.
 */
using UnityEngine;
using System.Collections.Generic;
using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Org.ValvoLix.Roc;

public class LeaderboardPanel2 : NGUIExtraWidget {
	
	/// <summary>
	/// Number of list rows built in `initialize`. It is also the size of each arena rank window
	/// fetched in `selectArenaGroup`.
	/// </summary>
	public const int LIST_ITEM_NUM_MAX = 30;
	/// <summary>
	/// Indexed by tab index. `onResponseLeaderBoardInfo` maps a board type back to its tab through
	/// this array, and index 0, the arena board, gets special handling throughout.
	/// </summary>
	public static MOLLeaderboard.BoardType[] BOARD_TYPES = {
			MOLLeaderboard.BoardType.SINGLE_ARENA,
			MOLLeaderboard.BoardType.DAILY_CS,
			MOLLeaderboard.BoardType.DAILY_LEVEL, 
			MOLLeaderboard.BoardType.RUIN_FLOOR, 
			MOLLeaderboard.BoardType.DAILY_FLOWER_MALE };
	
	/// <summary>
	/// Column heading for the value shown on each tab, indexed by tab index.
	/// </summary>
	public static string[] BOARD_TYPE_VALUE_NAMES = {
		Util._("CS"),
		Util._("CS"),
		Util._("Level"), 
		Util._("Max Floor"),
		Util._("Flower") };
	
	/// <summary>
	/// Rows follow the tab order of BOARD_TYPES and columns are ranks 0 to 2. Only the player's own
	/// top-three entry reads it.
	/// </summary>
	public static string[,] RANK_TITLE_NAME = {
		{Util._("Stadium Unique"), Util._("Beat The Pack"), Util._("More Skillful")},
		{Util._("War God"), Util._("Fight Master"), Util._("Team Warrior")},
		{Util._("Myth"), Util._("League"), Util._("Master")},
		{Util._("Raiders Of The Lost Ark"), Util._("Big Explorer"), Util._("Explorer")},
		{Util._("A Myriad Of Stars Surround The Moon"), Util._("People Look Up"), Util._("Hard To Resist")}
	};	

	/// <summary>
	/// Sprite names for ranks 0 to 2 on the player's own score line.
	/// </summary>
	public static string[] RANK_TITLE_BLACK = { "ui_spr_1st", "ui_spr_2nd", "ui_spr_3rd" };
	public LeaderboardItem2 listItemTemplate;
	public AvaterSubPanel avaterPanelTemplate;
	public NGUIExtraButton closeBtn;
	public NGUIExtraTab functionTab;
	public GameObject rewardExistHint;
	public GameObject rewardExistHint2;
	public UILabel rewardExistLab;
	public UITable leaderboardList;
	public UILabel boardTypeValueLab;
	public UIScrollView listScrollView;
	public GameObject myScoreGo;
	public UILabel myRankingTitleLab;
	public UILabel myValueLab;
	public UILabel myNameLab;
	public UILabel myRankingLab;
	public UISprite myRankingSpr;
	public UILabel refreshTimeLab;
	public Transform avaterPanelTr;
	public UITweener leaderboardTeamTw;
	public UITweener buttonsTw;
	public UITweener leadereffect1Tw;
	public UITweener leadereffect2Tw;
	public UITweener avaterTw;
	public UILabel changeShowModeLab;
	public NGUIExtraButton addFriendBtn;
	public NGUIExtraButton talkingBtn;
	public NGUIExtraButton lookPlayerBtn;
	public NGUIExtraButton sendFlowerBtn;
	public NGUIExtraButton changeShowBtn;
	public NGUIExtraButton openRewardBtn;
	public NGUIExtraButton readmeBtn;
	public GameObject readMeGroupGO;
	public UILabel myRankHintLab;
	public Transform[] myRankHintPointTrs;
	public NGUIExtraButton[] arenaGroupBtns;
	/// <summary>
	/// Names of the arena groups, indexed by the same group index as `arenaGroupBtns`.
	/// </summary>
	public static string[] ARENA_GROUP_NAME = {
		Util._("Team King"),
		Util._("Team Diamond"),
		Util._("Team Golden"),
		Util._("Team Sliver"),
		Util._("Team Copper")
	};
	public UISprite medalSpr;
	public NGUIExtraButton myScoreBtn;
	/// <summary>
	/// Medal sprites shown beside the avatar for ranks 0 to 2.
	/// </summary>
	public static string[] MEDAL_SPRITE_SC = {
		"ui_sprslice_mingci1",
		"ui_sprslice_mingci2",
		"ui_sprslice_mingci3",
	};
	/// <summary>
	/// Refresh-time text indexed by tab index.
	/// </summary>
	public static string[] REFRESH_TIME_DES = {
		Util._("Everyday Fresh Point"),
		Util._("Everyday Fresh 3 AM"),
		Util._("Everyday Fresh 3 AM"),
		Util._("Everyday Everytime Fresh"),
		Util._("Everyday Fresh 3 AM")
	};
	private NGUIExtraWidget parentWidget; 	
	private ArenaSingleInfo selfInfo;
	/// <summary>
	/// Tab index (already remapped in `setup`) that is opened once the arena info arrives.
	/// </summary>
	private int defaultSelectTab;
	private LeaderboardItem2[] leaderBoardItems;
	/// <summary>
	/// First rank of the current arena window: a multiple of 200, capped at 800.
	/// </summary>
	private int startRank;
	private AvaterSubPanel avatarPanel;
	private LeaderboardInfo selectedInfo;
	/// <summary>
	/// Index of the highlighted row, or -1 for none. The equality guard in `selectListItem` reads
	/// it.
	/// </summary>
	private int lastSelectedRank;
	/// <summary>
	/// Selected arena group, or -1 for none. It is also used to turn the player's overall arena
	/// rank into a rank within the group.
	/// </summary>
	private int lastSelectedArenaGroup;
	/// <summary>
	/// True while the arena group buttons are shown instead of the avatar action buttons.
	/// </summary>
	private bool isShowingLeadBoardTeam;
	/// <summary>
	/// Cached from the last board response so the "my score" button can reselect the player's own
	/// row.
	/// </summary>
	private int currentMyRank;
	private LeaderboardInfo currentMyInfo;
	/// <summary>
	/// Remaps the caller's index through `tabIndex`: 0 becomes tab 1, 1 becomes tab 2, 2 becomes
	/// tab 0, and 3 and 4 stay the same. With `isHide` only that tab stays visible. Otherwise the
	/// tabs go through unlock detection with one id per tab.
	/// </summary>
	public void setup(int index, NGUIExtraWidget parent, bool isHide = false) {
		int[] tabIndex = {
			1,2,0,3,4
		};
		index = tabIndex[index];
		this.parentWidget = parent;
		
		if (isHide) {		
			for (int i = 0; i < functionTab.tabs.Length; i++) {
				functionTab.tabs[i].CachedGo.SetActive(index == i);
			}
		} else {			
			GameMan.funcUnlockDetection(new int[] {
				29, 
				27,
				28,
				30,
				31},
				System.Array.ConvertAll(functionTab.tabs,
				tab => (tab as NGUIExtraControl).CachedGo));
		}

		functionTab.basedOnHideResetDisplay(null, 160f);
		this.defaultSelectTab = index;
	}
	
	/// <summary>
	/// Sends the arena info request here. The tab contents cannot be filled until
	/// `onResponseArenaSingleInfo` has stored `selfInfo`.
	/// </summary>
	protected override void starting () {
		base.starting ();
		
		if (parentWidget != null) {
			parentWidget.CachedGo.SetActive(false);
		}


		ArenaSingleInfoRequest req = new ArenaSingleInfoRequest();
		Util.gameMan.msgMan.send(req.MajorId,req.MinorId,req,ThriftSerializerPool.getInstance().getSerializer<ArenaSingleInfoRequest>());		
		
	}

	/// <summary>
	/// Moves the highlight from the previous row to `rank` and scrolls so the row stays visible.
	/// Rows are 72 units apart. Example: rank 5 gives maxY 360 and minY 89; with the scroll view at
	/// y 100, selectedPosY is -66, so the view moves up by 155. A rank of -1 only clears the
	/// highlight.
	/// </summary>
	private void selectListItem(int rank) {
		
		// Passing the current rank does nothing. Callers pass -1 first when they need a later
		// selection of row 0 to take effect.
		if (this.lastSelectedRank == rank) {
			return;
		}

		if (lastSelectedRank >= 0 && lastSelectedRank < this.leaderBoardItems.Length) {
			this.leaderBoardItems[lastSelectedRank].UnSelect();
		}
		
		if (rank >= 0 && rank < this.leaderBoardItems.Length) {
			this.leaderBoardItems[rank].Select();
		}
		
		this.lastSelectedRank = rank;
		
		if (rank >= 0 && rank < this.leaderBoardItems.Length) {
			int maxY = rank * 72;
			int minY = rank * 72 - 271;
			float selectedPosY = this.listScrollView.transform.localPosition.y - 166;
			if (selectedPosY < minY) {
				this.listScrollView.MoveRelative(new 
					Vector3(0, minY - selectedPosY));
			} 
			if (selectedPosY > maxY) {
				this.listScrollView.MoveRelative(new 
					Vector3(0, maxY - selectedPosY));
			}
		}
	}

	#region for net

	/// <summary>
	/// Builds all 30 list items and the avatar panel once, parented under the table and the avatar
	/// anchor, then registers the arena info callback.
	/// </summary>
	protected override void initialize() {
		base.initialize();
		this.leaderBoardItems = new LeaderboardItem2[LIST_ITEM_NUM_MAX];
		for (int i = 0; i < LIST_ITEM_NUM_MAX; i++) {
			LeaderboardItem2 item = Instantiate(listItemTemplate) as LeaderboardItem2;
			item.name = "leaderboard_" + i;
			item.CachedTr.parent = leaderboardList.transform;
			item.CachedTr.localScale = Vector3.one;
			this.leaderBoardItems[i] = item;
		}
		this.avatarPanel = Instantiate(avaterPanelTemplate) as AvaterSubPanel;
		this.avatarPanel.name = avaterPanelTemplate.name;
		this.avatarPanel.CachedTr.parent = avaterPanelTr;
		this.avatarPanel.CachedTr.localPosition = Vector3.zero;
		registerNetworkMessage();
	}

	protected override void terminate() {
		unregisterNetworkMessage();
		base.terminate();
	}

	private void registerNetworkMessage() {
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.ARENA_SINGLE_INFO_RES, this.onResponseArenaSingleInfo, ThriftSerializerPool.getInstance().getSerializer<ArenaSingleInfoResponse>().deserialize);
	}

	private void unregisterNetworkMessage() {
		// Returns early because the game manager may already be gone during teardown.
		if (Util.gameMan == null || Util.gameMan.msgMan == null) {
			return;
		}
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.ARENA_SINGLE_INFO_RES, this.onResponseArenaSingleInfo, ThriftSerializerPool.getInstance().getSerializer<ArenaSingleInfoResponse>().deserialize, true);
	}

	/// <summary>
	/// Always returns true, even for a failed response, which it only logs.
	/// </summary>
	private bool onResponseArenaSingleInfo(byte majorId, int minorId, object msg) {
		
		ArenaSingleInfoResponse response = msg as ArenaSingleInfoResponse;
		if (response == null || response.ErrorCode != ArenaSingleInfoErrorCode.OK) {
			Debug.LogError("Receive an interrupted ArenaSingleInfoResponse message.");
			return true;
		}
		
		this.selfInfo = response.SelfInfo;
		// A reward is shown as available only when a reward ranking has been computed (time not 0)
		// and the last claim came before that computation.
		if (response.RewardRankCalculatedTime == 0L || 
		    response.LastGetRewardTime >= response.RewardRankCalculatedTime) {
			this.rewardExistHint.SetActive(false);
			this.rewardExistHint2.SetActive(false);
			this.rewardExistLab.text = Util._("Cant take reward");
		} else {
			this.rewardExistHint.SetActive(true);
			this.rewardExistHint2.SetActive(true);
			this.rewardExistLab.text = Util._("Can take reward");
		}

		functionTab.onTabChangeE += onControlFunctionTabChanged;
		// Setting `SelectedIndex` to the value it already has would not raise the change event, so
		// the handler is called directly with tab 0 as the old tab.
		if (functionTab.SelectedIndex == this.defaultSelectTab) {
			this.onControlFunctionTabChanged(functionTab.tabs[0], functionTab.tabs[this.defaultSelectTab]);			
		} else {
			functionTab.SelectedIndex = this.defaultSelectTab;
		}
		
		// Rank is zero-based. Rank 437 shows as 438 and hangs under point 437 / 200 = 2. A rank of
		// 200 times the number of points or more hangs under the last point.
		myRankHintLab.text = (this.selfInfo.Rank + 1) + "";
		Vector3 pos = this.myRankHintLab.transform.localPosition;
		myRankHintLab.transform.parent = 
			this.myRankHintPointTrs[System.Math.Min(this.selfInfo.Rank / 200, this.myRankHintPointTrs.Length - 1)];
		myRankHintLab.transform.localPosition = pos;
		
		return true;
	}

	/// <summary>
	/// The board type is mapped back to its tab index. Rows are sorted ascending by Value, then
	/// Time, then Cs. The player's own line is filled from `selfInfo` (arena) or by finding the
	/// player's name in the list. The visible rows are then populated and animated, and the first
	/// row is selected.
	/// </summary>
	private void onResponseLeaderBoardInfo(int boardType, List<LeaderboardInfo> infoData) {

		int catchBoardType = System.Array.IndexOf(BOARD_TYPES, (MOLLeaderboard.BoardType)boardType);
		
		if (infoData != null) {
			infoData.Sort((a, b) => {
				if (a.Value == b.Value) {
					if (a.Time == b.Time) {
						if (a.Cs == b.Cs) {
							return 0;
						} else if (a.Cs < b.Cs) {
							return -1;
						} else {
							return 1;
						}
					} else if (a.Time < b.Time) {
						return -1;
					} else {
						return 1;
					}
				} else if (a.Value < b.Value) {
					return -1;
				} else {
					return 1;
				}	
			});
		}
			
		this.myScoreGo.SetActive(true);
		myNameLab.text = Util.gameMan.hero.roleName;
		int icurrentMyRank;
		// On the arena board the player's rank comes from `selfInfo`, not from the fetched window.
		// On other boards it is the player's index in the sorted list, or -1 if absent.
		if (catchBoardType == 0) {
			icurrentMyRank = this.selfInfo.Rank;
		} else if(infoData == null) {
			icurrentMyRank = -1;
		} else {			
			icurrentMyRank = infoData.FindIndex(a => {
				return a.Name == Util.gameMan.hero.roleName;
					});
		}

		if (icurrentMyRank >= 0) {
			if (catchBoardType == 0) {
				myValueLab.text = "" + this.selfInfo.Cs;
			} else if (catchBoardType == 2) {
				myValueLab.text = "" + infoData[icurrentMyRank].Level;
			} else {
				// Shows the absolute value, so a negative stored Value displays as positive.
				myValueLab.text = "" + System.Math.Abs(infoData[icurrentMyRank].Value);
			}
			
			// Ranks 0 to 2 get a title and a sprite instead of a number, and the name label moves
			// up to make room.
			if (icurrentMyRank > 2) {
				myRankingLab.text = (icurrentMyRank + 1) + "";
				myRankingTitleLab.cachedGameObject.SetActive(false);
				myRankingSpr.cachedGameObject.SetActive(false);
				myNameLab.transform.localPosition = new Vector3(0, -2, 0);
			} else {
				myRankingLab.text = "";
				myRankingTitleLab.text = "" 
						+ LeaderboardPanel2.RANK_TITLE_NAME[catchBoardType, icurrentMyRank];
				myRankingTitleLab.cachedGameObject.SetActive(true);
				myRankingSpr.spriteName = LeaderboardPanel2.RANK_TITLE_BLACK[icurrentMyRank];
				myRankingSpr.cachedGameObject.SetActive(true);
				myNameLab.transform.localPosition = new Vector3(0, 14, 0);
			}
		} else {
			myNameLab.transform.localPosition = new Vector3(0, -2, 0);
			myRankingLab.text = string.Format(Util._("Not Enter Leader Board"));
			myRankingTitleLab.cachedGameObject.SetActive(false);
			myRankingSpr.cachedGameObject.SetActive(false);
			// When the player is not on the board, the matching value is read from local game
			// state instead.
			switch ((MOLLeaderboard.BoardType)boardType) {
			case MOLLeaderboard.BoardType.DAILY_CS:
				myValueLab.text = MOLStorage.calcPetTotalCombatScore(0).ToString();
				break;
			case MOLLeaderboard.BoardType.DAILY_LEVEL:
				myValueLab.text = Util.gameMan.hero.level.ToString();
				break;
			case MOLLeaderboard.BoardType.RUIN_FLOOR:
				myValueLab.text = Util.gameMan.player.ruinMaxFloor.ToString();
				break;
			case MOLLeaderboard.BoardType.SINGLE_ARENA:
				myValueLab.text = MOLStorage.calcPetTotalCombatScore(0).ToString();
				break;
			case MOLLeaderboard.BoardType.DAILY_FLOWER_MALE:
				myValueLab.text = MoeOfLegends.Util.gameMan.tokens.values[14].ToString ();
				break;
			default:
				myValueLab.text = "0";
				break;
			}
		}

		// In arena group view the overall rank is made relative to the group. Example: rank 437 in
		// group 2 gives 437 - 400 = 37. That is not below 30, so the fallback entry below is used.
		currentMyRank = isShowingLeadBoardTeam && catchBoardType == 0 ?
			icurrentMyRank - this.lastSelectedArenaGroup * 200 : icurrentMyRank;
		if (infoData != null && currentMyRank >= 0 && currentMyRank < infoData.Count && currentMyRank < LIST_ITEM_NUM_MAX) {
			currentMyInfo = infoData[currentMyRank];
		} else {
			// Fallback entry that lets the "my score" button still show the player's own avatar.
			currentMyInfo = new LeaderboardInfo() {
				Name = Util.gameMan.hero.roleName,
				Level = Util.gameMan.hero.level,
				Clazz = (int)Util.gameMan.hero.clazz
			};
		}
			
		if(infoData != null) {

			// Indexes `leaderBoardItems` by list position, so the list must not hold more than
			// LIST_ITEM_NUM_MAX entries.
			for (int i = 0; i < infoData.Count; i++) {
				LeaderboardItem2 item = this.leaderBoardItems[i];
				item.CachedGo.SetActive(true);
				LeaderboardInfo info = infoData[i];
				item.setup(info, i, catchBoardType,
					catchBoardType != 0 || this.startRank == 0,
					onControlListItemClicked);
			}
		
			this.leaderboardList.Reposition();
		
			// Each row slides in from 420 units to the right after `Reposition` has placed it.
			// Starts are staggered by 0.075 s, so row 10 begins at 0.75 s.
			for (int i=0;i<infoData.Count;i++)
			{
				TweenPosition tp = this.leaderBoardItems[i].GetComponent<TweenPosition>();
				tp.SetEndToCurrentValue();
				tp.from = tp.transform.localPosition + Vector3.right * 420;
				tp.delay = i * 0.075f;
				tp.duration = 0.3f;
				tp.ResetToBeginning();
				tp.PlayForward();
			}
			// `onControlFunctionTabChanged` or `selectArenaGroup` has already set the highlight to
			// -1, so this call is not skipped by the equality guard.
			selectListItem(0);
		}
		
		avatarPanel.CachedGo.SetActive(infoData != null);
		if (infoData != null && infoData.Count > 0) {
			// `showAvater` must run before `showArenaButtons`, which reads `selectedInfo.Name`.
			showAvater(infoData[0], 0);
			if (catchBoardType == 0) {
				showArenaGroups();
			} else {
				showArenaButtons();
			}
		} else {
			if (catchBoardType != 0) {
				hideAll();
			}
		}
	}

	#endregion

	

	#region control callbacks
	
		
	/// <summary>
	/// Clears the list and the score line, shows the labels for the new tab, and resets both
	/// selections to -1. It then either picks the arena group holding the player's rank or requests
	/// the whole board.
	/// </summary>
	private void onControlFunctionTabChanged(NGUIExtraControl oldTab, NGUIExtraControl newTab) {
		
		int tabIndex = functionTab.getTabIndex(newTab);
		this.listScrollView.ResetPosition();
		foreach (LeaderboardItem2 item in this.leaderBoardItems) {
			item.CachedGo.SetActive(false);
		}
		
		this.boardTypeValueLab.text = BOARD_TYPE_VALUE_NAMES[tabIndex];
		this.myScoreGo.SetActive(false);
		this.refreshTimeLab.text = REFRESH_TIME_DES[tabIndex];
		selectListItem(-1);
		selectArenaGroup(-1);
		// Example: rank 437 gives 437 - 37 = 400, so group 2 is chosen. Any rank of 800 or more
		// gives 800, which is group 4.
		this.startRank = this.selfInfo.Rank >= 800 ? 800 :
			this.selfInfo.Rank - this.selfInfo.Rank % 200;
		if (tabIndex == 0) {
			selectArenaGroup(this.startRank / 200);
		} else {
			Util.gameMan.leaderboard.getLeaderboard(
					(int)BOARD_TYPES[tabIndex],
					onResponseLeaderBoardInfo
				);
		}
	}

	private void onControlListItemClicked(LeaderboardInfo info, int rank) {
		
		if (info == null) {
			return;
		}
		
		showAvater(info, rank);
		showArenaButtons();
		selectListItem(rank);
	}
	
	/// <summary>
	/// Highlights group button `index` and requests ranks `index*200` to `index*200 + 29` of the
	/// arena board. Example: group 2 fetches ranks 400 to 429. Passing -1 only clears the
	/// highlight, so a later call for the same group fetches again.
	/// </summary>
	private void selectArenaGroup(int index) {
		
		if (this.lastSelectedArenaGroup == index) {
			return;
		}
		
		if (lastSelectedArenaGroup >= 0 && lastSelectedArenaGroup < LIST_ITEM_NUM_MAX) {
			this.arenaGroupBtns[lastSelectedArenaGroup].showFrame(false);
		}
		
		this.lastSelectedArenaGroup = index;
		
		if (index >= 0) {
			this.isShowingLeadBoardTeam = true;
			this.listScrollView.ResetPosition();
			foreach (LeaderboardItem2 item in this.leaderBoardItems) {
				item.CachedGo.SetActive(false);
			}
			selectListItem(-1);
			this.arenaGroupBtns[index].showFrame(true);
			this.startRank = index * 200;
			Util.gameMan.leaderboard.getLeaderboard(
					(int)BOARD_TYPES[0],
					this.startRank, 
					this.startRank + LIST_ITEM_NUM_MAX - 1,
					onResponseLeaderBoardInfo
				);
		}
	}

	/// <summary>
	/// Skips work when the same entry object is shown again. Ranks 0 to 2 also get a replayed medal
	/// animation. The player's own name is drawn in a different colour.
	/// </summary>
	private void showAvater(LeaderboardInfo info, int rank) {
		
		if (selectedInfo == info) {
			return;
		}
		
		if (rank < 3 && rank >= 0) {
			this.medalSpr.gameObject.SetActive(true);
			medalSpr.spriteName = MEDAL_SPRITE_SC[rank];
			UITweener tw = medalSpr.GetComponent<UITweener>();
			tw.ResetToBeginning();
			tw.PlayForward();
		} else {
			this.medalSpr.gameObject.SetActive(false);
		}
		
		this.selectedInfo = info;
		this.avatarPanel.gameObject.SetActive(true);		
		this.avatarPanel.setup(
			string.Format(info.Name == Util.gameMan.hero.roleName ? 
				"[ff770d]{0}[-]" : "[ffd629]{0}[-]", info.Name),
			"" + info.Level,
			0,
			info.Clazz);
	}
	
	/// <summary>
	/// Switches the side area to the arena group buttons. The effect tweens run forward only while
	/// the arena tab is selected.
	/// </summary>
	private void showArenaGroups() {
		
		this.isShowingLeadBoardTeam = true;
		this.leaderboardTeamTw.PlayForward();
		this.buttonsTw.PlayReverse();
		this.leadereffect1Tw.Play(functionTab.selectedIndex == 0);
		this.leadereffect2Tw.Play(functionTab.selectedIndex == 0);
		changeShowModeLab.text = Util._("Show league avatar");
		this.avaterTw.PlayReverse();
	}
	
	/// <summary>
	/// Shows the avatar with its action buttons. The buttons slide in only when the selected entry
	/// is someone other than the player.
	/// </summary>
	private void showArenaButtons() {
		
		this.leaderboardTeamTw.PlayReverse();
		this.buttonsTw.Play(this.selectedInfo.Name != Util.gameMan.hero.roleName);
		this.leadereffect1Tw.Play(functionTab.selectedIndex == 0);
		this.leadereffect2Tw.PlayReverse();
		changeShowModeLab.text = Util._("League mathes");
		this.avaterTw.PlayForward();
		this.isShowingLeadBoardTeam = false;
	}
	
	/// <summary>
	/// Reverses every tween and clears the selection, so the action handlers then show the "select
	/// an item first" notice.
	/// </summary>
	private void hideAll() {
		
		this.leaderboardTeamTw.PlayReverse();
		this.buttonsTw.PlayReverse();
		this.leadereffect1Tw.PlayReverse();
		this.leadereffect2Tw.PlayReverse();
		this.avaterTw.PlayReverse();
		this.isShowingLeadBoardTeam = false;
		this.medalSpr.gameObject.SetActive(false);
		this.selectedInfo = null;
	}
	
	private void onControlAddFriendClicked(NGUIExtraControl sender) {

		// While a friend operation is marked busy, further clicks are ignored. The busy mark is
		// set after sending.
		if (Util.gameMan.isDoing(GameMan.DoingThing.FRIEND_OPERATION)) {
			return;
		}
		
		if (this.selectedInfo == null) {
			Util.nguiExtraMan.uiNotice.showNotice(Util._("You must select a item first"), Color.clear, Color.clear);
			return;
		}
		
		FriendOperationRequest request = new FriendOperationRequest();
		request.Op = FriendOperation.ADD;
		request.RoleName = new List<string>();
		request.RoleName.Add(this.selectedInfo.Name);
		Util.gameMan.msgMan.send(request.MajorId, request.MinorId, request,
		                         ThriftSerializerPool.getInstance().getSerializer<FriendOperationRequest>());
		Util.gameMan.setDoing(GameMan.DoingThing.FRIEND_OPERATION, 5);
	}
	
	private void onControlSendFlowerClicked(NGUIExtraControl sender) {

		if (this.selectedInfo == null) {
			Util.nguiExtraMan.uiNotice.showNotice(Util._("You must select a item first"), Color.clear, Color.clear);
			return;
		}
		
		SendFlowerPanel aSpotPanel = Util.nguiExtraMan.showWidget(
				"UI/panel_send_flower",
				"panel_send_flower",
				null) as SendFlowerPanel;
		aSpotPanel.setup(this.selectedInfo.Name, (int)this.selectedInfo.Cs, this.selectedInfo);
	}
	
	private void onControlTalkingClicked(NGUIExtraControl sender) {

		if (this.selectedInfo == null) {
			Util.nguiExtraMan.uiNotice.showNotice(Util._("You must select a item first"), Color.clear, Color.clear);
			return;
		}
		
		ChatPanel chatPanel = Util.gameMan.mainPanel.chatPanel.openChatPanel(false);
		chatPanel.funcTab.soloDisplay(0);
		chatPanel.intoPrivateCh(selectedInfo.Name);
	}
	
	private void onControlViewClicked(NGUIExtraControl sender) {

		if (selectedInfo == null) {
			Util.nguiExtraMan.uiNotice.showNotice(Util._("You must select a item first"), Color.clear, Color.clear);
			return;
		}
		
		ObservePlayerInfoPanel panelObservePlayerInfo = Util.nguiExtraMan.
			showWidget("UI/panel_observe_player_info",
			           "panel_observe_player_info",
			           null) as ObservePlayerInfoPanel;
		
		panelObservePlayerInfo.setup(selectedInfo.Name);

	}
	/// <summary>
	/// Opens the reward panel for the currently selected arena group and passes the player's
	/// overall rank. `onGetStadiumRewardCallBack` hides the reward hint once a reward is claimed.
	/// </summary>
	private void onControlOpenBoxClicked(NGUIExtraControl sender) {
		
		var panel = Util.nguiExtraMan.showWidget(
				"UI/panel_stadium_reward",
				"panel_stadium_reward",
				null) as StadiumRewardPanel;
		int index = this.lastSelectedArenaGroup;
		panel.setup(index, ARENA_GROUP_NAME[index], this.selfInfo.Rank, Util.gameMan.leaderboard.canGetRewardFlag,onGetStadiumRewardCallBack);
	}
	/// <summary>
	/// Toggles between the group buttons and the avatar buttons. It only does this on the arena tab
	/// and while a row is highlighted.
	/// </summary>
	private void onControlChangeShowModeClicked(NGUIExtraControl sender) {
		
		if (this.lastSelectedRank == -1) {
			return;
		}
		
		if (functionTab.selectedIndex != 0) {
			return;
		}
		
		if (this.isShowingLeadBoardTeam) {
			this.showArenaButtons();
		} else {
			this.showArenaGroups();
		}
	}

	private void onControlCloseClicked(NGUIExtraControl ec) {
		Util.nguiExtraMan.destroyWidget(this);
	}

	private void onControlOpenReadmeClicked(NGUIExtraControl sender, bool toggle) {
		this.readMeGroupGO.SetActive(toggle);
	}
	private void onGetStadiumRewardCallBack()
	{
		    rewardExistLab.text = Util._("Cant take reward");
			this.rewardExistHint.SetActive(false);
			this.rewardExistHint2.SetActive(false);
		
		
	}
	/// <summary>
	/// Reuses the row-click path with the entry and rank cached by the last board response.
	/// </summary>
	private void onControlMyScoreBtnClicked(NGUIExtraControl s)
	{
		onControlListItemClicked(currentMyInfo, currentMyRank);
	}
	#endregion
}
