/*
 * Stores challenge team records in a Unity ScriptableObject so they can be saved as an asset, then
 * turned back into ChallengeTeamConf.Info objects one at a time through toConf.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class ChallengeTeamAsset : ScriptableObject {
	[Serializable]
	public class Info
	{
		public int chapterId;
		public int partyId;
		public double price;
		public int fightSceneResId;
		public int requirePartyId;
		public int requireLevel;
		public string desc;
		public Info(ChallengeTeamConf.Info info){
			chapterId = info.chapterId;
			partyId = info.partyId;
			price = info.price;
			fightSceneResId = info.fightSceneResId;
			requirePartyId = info.requirePartyId;
			requireLevel = info.requireLevel;
			desc = info.desc;
		}
		public void toConf(out ChallengeTeamConf.Info info){
			info = new ChallengeTeamConf.Info();
			info.chapterId = chapterId;
			info.partyId = partyId;
			// The double is cast to long, which truncates toward zero: 12.9 becomes 12.
			info.price = (long)price;
			info.fightSceneResId = fightSceneResId;
			info.requirePartyId = requirePartyId;
			info.requireLevel = requireLevel;
			info.desc = desc;
		}
	}
	public List<Info> infoList = new List<Info>();
	/// <summary>
	/// Appends without clearing, so a second call duplicates every record; a null array throws.
	/// </summary>
	public void setInfoList(ChallengeTeamConf.Info[] infoList){
		foreach(ChallengeTeamConf.Info info in infoList) {
			Info asset = new Info(info);
			this.infoList.Add(asset);
		}
	}
}
