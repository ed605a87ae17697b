/*
 * Shows the top three records of one leaderboard on rankBtns. On start it requests the board
 * chosen by leaderboardType, and the callback hands the board type and its records to
 * refreshLeaderboards, which sorts them, fills each button's name and value labels and loads the
 * record's role icon into the button's sprite.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Object = UnityEngine.Object;

using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

public sealed class LeaderboardRecordSubPanel : NGUIExtraSubWidget {
	public NGUIExtraIconButton[] rankBtns;
	public MOLLeaderboard.BoardType leaderboardType;
	
	protected override void initialize() {
		base.initialize();
	}
	
	protected override void starting() {
		base.starting();
		Util.gameMan.leaderboard.getLeaderboard((int)leaderboardType, delegate(int type, List<LeaderboardInfo> leaderboard) {
			refreshLeaderboards(type, leaderboard);
		});
	}
	
	protected override void terminate() {
		base.terminate();
	}
	
	private void refreshLeaderboards(int type, List<LeaderboardInfo> records) {
		if (records == null || records.Count == 0) {
			return;
		}
		// Sorts the callback's list in place, ascending by Value with ties broken by earlier Time:
		// -120, -80 at time 5 and -80 at time 2 become -120, -80 at time 2, then -80 at time 5.
		records.Sort((LeaderboardInfo a, LeaderboardInfo b) => {
			if (a.Value == b.Value) {
				if (a.Time < b.Time) {
					return -1;
				} else if (a.Time > b.Time) {
					return 1;
				} else {
					return 0;
				}
			} else if (a.Value < b.Value) {
				return -1;
			} else {
				return 1;
			}
		});
		// Needs at least min(3, Count) buttons with two or more text layers each; with fewer
		// records the remaining buttons keep their previous text.
		for (int i = 0, count = Math.Min(3, records.Count); i < count; i++) {
			rankBtns[i].txtLayers[0].text = records[i].Name;
			switch (type) {
				case (int)MOLLeaderboard.BoardType.DAILY_CS:
					// Value is shown negated, so the ascending sort lists the largest shown count
					// first: Value -120 shows as 120.
					rankBtns[i].txtLayers[1].text = string.Format(Util._("CS: [EEDF60]{0}[-]"), -records[i].Value);
					break;
				case (int)MOLLeaderboard.BoardType.DAILY_LEVEL:
					rankBtns[i].txtLayers[1].text = string.Format(Util._("Lv. [EEDF60]{0}[-]"), records[i].Level);
					break;
				case (int)MOLLeaderboard.BoardType.RUIN_FLOOR:
					rankBtns[i].txtLayers[1].text = string.Format(Util._("Max Floor: [EEDF60]{0}[-]"), -records[i].Value);
					break;
				case (int)MOLLeaderboard.BoardType.SINGLE_ARENA:
					// A Value of 0 shows as Rank 1.
					rankBtns[i].txtLayers[1].text = string.Format(Util._("Rank: [EEDF60]{0}[-]"), records[i].Value + 1);
					break;
				default:
					rankBtns[i].txtLayers[1].text = records[i].Value.ToString();
					break;
			}
			// Clazz indexes both role icon tables; the atlas asset name is the bundle file name
			// without .unity3d, and the loaded callback receives the button's content sprite and
			// the sprite name to set.
			Util.resMan.loadResource("prefabs/icons/" + MOLHero.roleIconFilenames[records[i].Clazz], MOLHero.roleIconFilenames[records[i].Clazz].Replace(".unity3d", string.Empty), typeof(UIAtlas), 0, Util.onUISpriteLoaded, new Util.UISpriteLoadedUserData(rankBtns[i].contentSpr, MOLHero.roleIconSpriteNames[records[i].Clazz]), "Icon", false, false);
		}
	}
	
	private void onBtnFooClicked(NGUIExtraControl sender) {
	}
}
