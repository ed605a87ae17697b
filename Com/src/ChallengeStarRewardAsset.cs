/*
 * Holds challenge star reward rows inside a ScriptableObject so they can be saved as a Unity
 * asset. Each Info copies the id, requireStars and lootId of a ChallengeStarRewardConf.Info, and
 * toConf builds a fresh conf row from them. All three are ints, so nothing changes in either
 * direction.
 */
using System;
using MoeOfLegends;
using System.Collections.Generic;
using UnityEngine;

using ColumnAssetMap = System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<ChallengeStarRewardAsset.Info>>;

public class ChallengeStarRewardAsset : ScriptableObject
{
	[Serializable]
	public class Info
	{
		public int id;
		public int requireStars;
		public int lootId;
		
		public Info(ChallengeStarRewardConf.Info info)
		{
			id = info.id;
			requireStars = info.requireStars;
			lootId = info.lootId;
		}
		public void toConf(out ChallengeStarRewardConf.Info info)
		{
			info = new ChallengeStarRewardConf.Info();
			info.id = id;
			info.requireStars = requireStars;
			info.lootId = lootId;
		}
	}


	public List<ChallengeStarRewardAsset.Info> infoList = new List<ChallengeStarRewardAsset.Info>();

	/// <summary>
	/// Adds one asset row per conf row to the end of the list; existing rows stay.
	/// </summary>
	public void setInfoList(ChallengeStarRewardConf.Info[] infoList)
	{
		foreach(ChallengeStarRewardConf.Info info in infoList)
		{
			ChallengeStarRewardAsset.Info tInfo = new ChallengeStarRewardAsset.Info(info);
			this.infoList.Add(tInfo);
		}		
	}
}
