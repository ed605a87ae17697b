/*
 * Shows the challenge chapters whose ids match today's weekday, one button per chapter, each
 * labelled with how many of its three weekly attempts remain. It also lists the teams of the
 * selected chapter and counts down a timer on refreshTimeLab. starting caches the player's packed
 * weekly count and builds the chapter buttons. It then selects the first button, which stores
 * selectedIndex and fills the team list through refreshParty. Two network callbacks are registered
 * in initialize and removed in terminate: a successful team challenge rebuilds the whole panel,
 * and a weekly-count notice relabels the buttons and can disable challenging.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding.Serialization.JsonFx;
using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

public sealed class ShootWildPanel : NGUIExtraWidget
{
	public List<ShootWildItem> itemList = new List<ShootWildItem> ();
	public NGUIExtraButton closeBtn;
	public ShootWildItem itemTemplate;
		
	public List<NGUIExtraIconButton> chapterList = new List<NGUIExtraIconButton> (); 
	public NGUIExtraIconButton chapterTemplate;

	public UILabel refreshTimeLab;
	private TimerInMillis timer;
	private long remainTime;

	private long weekChallengeCount;

	private int selectedIndex;

	protected override void starting ()
	{
		base.starting ();
		
		// Cached copy of the packed per-type weekly counts that refreshChapterName reads digits
		// from.
		weekChallengeCount = Util.gameMan.player.weekChallengeCount;

		refreshChapter ();
		DateTime player = Util.unixTimeInMillisToDateTime (Util.gameMan.player.ServerTimeWithOffset);
		// Milliseconds from the current server time to the DateTime that getTomorrow returns for
		// it.
		remainTime = Util.dateTimeToUnixTimeInMillis (OtherExMethod.getTomorrow (player)) - Util.gameMan.player.ServerTimeWithOffset;
		if (remainTime > 0) {
			// Example: 3,725,000 ms gives 3725 s, which displays as 01:02:05.
			long lastTimeInSeconds = remainTime / 1000;
			long hours = lastTimeInSeconds / 3600;
			long minutes = (lastTimeInSeconds % 3600) / 60;
			long seconds = lastTimeInSeconds % 60;
			refreshTimeLab.text = Util._ ("Remaining Time") + string.Format (" {0:00}:{1:00}:{2:00}", hours, minutes, seconds);
		} else {
			refreshTimeLab.text = Util._ ("[FF0000]The cooldown is expired[-]");
		}
	}


	internal override void closing ()
	{
		base.closing ();
	}

	internal override void pushing (bool isIn, float delay)
	{
		base.pushing (isIn, delay);
	}

	internal override void popping (bool isIn, float delay)
	{
		base.popping (isIn, delay);
	}


	public void refreshChapter ()
	{
		long time = Util.gameMan.player.ServerTimeWithOffset;
		DateTime now = Util.unixTimeInMillisToDateTime (time);
		// The "d" format yields the enum's number, Sunday 0 through Saturday 6, and Sunday is
		// remapped to 7 so Monday..Sunday run 1..7.
		int dayOfWeek = Convert.ToInt32 (now.DayOfWeek.ToString ("d"));
		if (dayOfWeek == 0) {
			dayOfWeek = 7;
		}
		
		Dictionary<int,ChallengeChapterConf.Info> challengeChapterList = Util.confMan.challengeChapterConf.getUniqueIdMap ();
		List<ChallengeChapterConf.Info> tmpList = new List<ChallengeChapterConf.Info> ();
		foreach (ChallengeChapterConf.Info currChallengeChapterInfo in challengeChapterList.Values) {
			// A chapter is kept when its id divided by 1,000,000 is 81 and its last digit is
			// today's weekday, e.g. id 81000013 on a Wednesday (3).
			if (currChallengeChapterInfo.id / 1000000 == 81 && currChallengeChapterInfo.id % 10 == dayOfWeek) {
				tmpList.Add (currChallengeChapterInfo);
			}
		}
		
		if (null != tmpList && tmpList.Count > 0) {
			
			for (int i = 0, count = tmpList.Count; i < count; ++i) {
				// Buttons are reused across calls; a clone is made only when the list is shorter
				// than the chapter count, placed 106 units below the template per index.
				if (chapterList.Count <= i) {
					NGUIExtraIconButton currItem = UnityEngine.Object.Instantiate (chapterTemplate) as NGUIExtraIconButton;
					currItem.name = "chapter_" + i;
	        		currItem.CachedTr.parent = chapterTemplate.CachedTr.parent;
	        		currItem.CachedTr.localPosition = new Vector3 (chapterTemplate.CachedTr.localPosition.x, chapterTemplate.CachedTr.localPosition.y - 106 * i, chapterTemplate.CachedTr.localPosition.z);
	        		currItem.CachedTr.localRotation = Quaternion.identity;
	        		currItem.CachedTr.localScale = Vector3.one;
				
					chapterList.Add (currItem);
				}

				chapterList [i].CachedGo.SetActive (true);
				chapterList [i].clickCallbacks.Add (onChapterBtnClicked);
				ChallengeChapterConf.Info info = tmpList [i];

				List<ChallengeTeamConf.Info> challengeTeamList = Util.confMan.challengeTeamConf.getInfoByChapterId (info.id);
				// Each chapter needs at least one team, since the chapter's type comes from the
				// first team's party.
				MobPartyConf.Info mp = Util.confMan.mobPartyConf.getInfoById (challengeTeamList [0].partyId);
				// Example: party id 1203001 divided by 1000 is 1203, and 1203 % 100 gives type 3.
				int chapterType = mp.id / 1000 % 100;

				ChapterUserData userData = new ChapterUserData (info, chapterType);
				chapterList [i].UserData = userData;
				this.refreshChapterName (chapterList [i]);



			}
			
			// Selecting the first button sets selectedIndex and fills the team list.
			if (null != chapterList [0]) {
				this.onChapterBtnClicked (chapterList [0]);
			}
		}
	}

	private void refreshChapterName (NGUIExtraIconButton btn)
	{
		ChapterUserData userData = (btn.UserData as ChapterUserData);
		// Each type's used count is one decimal digit of weekChallengeCount, type 1 being the
		// units digit; e.g. 210 with type 2 gives 21 % 10 = 1, shown as (2/3).
		int count = (int)((weekChallengeCount / Math.Pow (10, userData.type - 1)) % 10);
		
		// Once three or more are used the count is wrapped in an NGUI colour tag.
		if (count < 3) {
			btn.textLab.text = userData.challengeChapterInfo.chapter + "\n(" + (3 - count) + "/3)";
		} else {
			btn.textLab.text = userData.challengeChapterInfo.chapter + "\n[f65d42](" + (3 - count) + "/3)[-]";
		}
		// Stored so refreshParty and the count notice can decide whether challenging is allowed.
		userData.typeCount = count;
	}



	/// <summary>
	/// chapter is a chapter id; selectedIndex must already point at its button, since typeCount is
	/// read from there.
	/// </summary>
	public void refreshParty (int chapter)
	{

		ChapterUserData chapterUserData = chapterList [selectedIndex].UserData as ChapterUserData;
		int typeCount = chapterUserData.typeCount;
		
		List<ChallengeTeamConf.Info> infoList = Util.confMan.challengeTeamConf.getInfoByChapterId (chapter);
		
		if (null != infoList && infoList.Count > 0) {

			for (int i = 0, count = infoList.Count; i < count; ++i) {
				// Team rows are reused the same way as chapter buttons, spaced 154 units apart.
				if (itemList.Count <= i) {
					ShootWildItem currItem = UnityEngine.Object.Instantiate (itemTemplate) as ShootWildItem;
					currItem.name = "wild_" + i;
	        		currItem.CachedTr.parent = itemTemplate.CachedTr.parent;
					currItem.CachedTr.localPosition = new Vector3 (itemTemplate.CachedTr.localPosition.x, itemTemplate.CachedTr.localPosition.y - 154 * i, itemTemplate.CachedTr.localPosition.z);
	        		currItem.CachedTr.localRotation = Quaternion.identity;
	        		currItem.CachedTr.localScale = Vector3.one;

					itemList.Add (currItem);
				}
				ChallengeTeamConf.Info info=infoList[i];
				itemList [i].CachedGo.SetActive (true);
				
				itemList [i].setup (info, this, i);
				if (typeCount >= 3) {
					itemList [i].enableBtnChallenge (false);
				} else {
					itemList [i].enableBtnChallenge (true);
				}
			}
			
			// Rows beyond this chapter's team count stay in the list but are hidden.
			for (int i = infoList.Count, count = itemList.Count; i < count; ++i) {
				itemList [i].CachedGo.SetActive (false);
			}
		} else {
			for (int i = 0; i < itemList.Count; ++i) {
				itemList [i].CachedGo.SetActive (false);
			}
		}
	}

	private void refreshPartyStatus (int typeCount)
	{
		// Only disables; re-enabling happens in refreshParty when a chapter is selected.
		if (typeCount >= 3) {
			foreach (ShootWildItem item in itemList) {
				item.enableBtnChallenge (false);
			}
		}
	}

	protected override void initialize ()
	{
		base.initialize ();
		// Timer read by fixedUpdate for the countdown.
		timer = new TimerInMillis ();
		registerNetworkMessage ();
	}

	protected override void terminate ()
	{
		unregisterNetworkMessage ();
		base.terminate ();
	}

	private void registerNetworkMessage ()
	{
		// Each message id is bound to a handler and a deserializer; unregistering passes the same
		// pair.
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.CHALLENGE_TEAM_RES, this.onChallengeTeamResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<ChallengeTeamResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_WEEK_CHALLENGE_COUNT_NTF, this.onPlayerWeekChallengeCountNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<PlayerWeekChallengeCountNotify>().deserialize);
	}

	private void unregisterNetworkMessage ()
	{
		// Removal is skipped if the game or message manager is already gone.
		if (Util.gameMan == null || Util.gameMan.msgMan == null)
		{
			return;
		}
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.CHALLENGE_TEAM_RES, this.onChallengeTeamResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<ChallengeTeamResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_WEEK_CHALLENGE_COUNT_NTF, this.onPlayerWeekChallengeCountNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<PlayerWeekChallengeCountNotify>().deserialize, true);
	}

	internal bool onChallengeTeamResponse (byte majorId, int minorId, object msg)
	{
		ChallengeTeamResponse response = msg as ChallengeTeamResponse;
		if (response != null) {
			// On success the panel is destroyed and shown again, so it is rebuilt with the
			// player's updated data.
			if ((int)response.ErrorCode == (int)ChallengeTeamErrorCode.OK)
			{
					//remove off shoot wild panel
					Util.nguiExtraMan.destroyWidget (this);
					Util.nguiExtraMan.delayShowWidget ("UI/panel_shoot_wild", "panel_shoot_wild");
			}
		} else {
			Debug.LogError ("Receive an interrupted ChallengeTeamResponse message.");
		}
		return true;
	}

	private bool onPlayerWeekChallengeCountNotify (byte majorId, int minorId, object msg)
	{
		PlayerWeekChallengeCountNotify notify = msg as PlayerWeekChallengeCountNotify;
		if (notify != null) {
			// The count is re-read from the player object rather than from the notice itself.
			weekChallengeCount = Util.gameMan.player.weekChallengeCount;
			for (int i = 0; i < chapterList.Count; ++i) {
				this.refreshChapterName (chapterList [i]);
			}

			// Uses the selected chapter's freshly computed typeCount.
			ChapterUserData chapterUserData = (chapterList [selectedIndex].UserData as ChapterUserData);
			int typeCount = chapterUserData.typeCount;
			this.refreshPartyStatus (typeCount);
		}
		else
		{
			Debug.LogError("Receive corrupted PlayerWeekChallengeCountNotify.");
		}
		return true;
	}

	internal override void fixedUpdate ()
	{
		base.fixedUpdate ();

		long elapsedTime = this.timer.getElapsedTime ();
		// The label changes only once 1000 ms have elapsed; the whole elapsed amount is subtracted
		// and the timer updated only after such a tick.
		if (elapsedTime >= 1000) {
			remainTime -= elapsedTime;
			if (remainTime > 0) {
				long lastTimeInSeconds = remainTime / 1000;
				long hours = lastTimeInSeconds / 3600;
				long minutes = (lastTimeInSeconds % 3600) / 60;
				long seconds = lastTimeInSeconds % 60;
				refreshTimeLab.text = Util._ ("Remaining Time") + string.Format (" {0:00}:{1:00}:{2:00}", hours, minutes, seconds);
			} else {
				refreshTimeLab.text = Util._ ("[FF0000]The cooldown is expired[-]");
			}
			this.timer.update ();
		}
	}

	private void onBtnCloseClicked (NGUIExtraControl sender)
	{
		Util.nguiExtraMan.destroyWidget (this);
	}

	/// <summary>
	/// Only active buttons are touched; the one equal to sender gets the frame, becomes
	/// selectedIndex and drives refreshParty.
	/// </summary>
	private void onChapterBtnClicked (NGUIExtraControl sender)
	{
		ChapterUserData userData = (sender.UserData as ChapterUserData);
		for (int i = 0; i < chapterList.Count; ++i) {
			if (chapterList [i].CachedGo.activeSelf) {
				if (chapterList [i].Equals (sender)) {
					chapterList [i].showFrame (true);
					selectedIndex = i;
					refreshParty (userData.challengeChapterInfo.id);
				} else {
					chapterList [i].showFrame (false);
				}
			}
		}
	}
	/// <summary>
	/// Per-button data: the chapter config, the type taken from its first team's party id, and
	/// typeCount filled by refreshChapterName.
	/// </summary>
	public class ChapterUserData
	{
		public ChapterUserData (ChallengeChapterConf.Info challengeChapterInfo, int type)
		{
			this.challengeChapterInfo = challengeChapterInfo;
			this.type = type;
		}

		public ChallengeChapterConf.Info challengeChapterInfo;
		public int type;
		public int typeCount;
	}
}
