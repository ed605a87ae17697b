/*
 * Holds single arena reward rows inside a ScriptableObject for saving as a Unity asset. Each Info
 * mirrors an ArenaSingleRewardConf.Info, but it stores honor and count as doubles. toConf turns
 * them back into longs.
 */
using System;
using MoeOfLegends;
using System.Collections.Generic;
using UnityEngine;

using ColumnAssetMap = System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<ArenaSingleRewardAsset.Info>>;

public class ArenaSingleRewardAsset : ScriptableObject
{
	[Serializable]
	public class Info
	{
		public int ranking;
		public double honor;
		public int invId;
		public double count;
		
		public Info(ArenaSingleRewardConf.Info info)
		{
			ranking = info.ranking;
			honor = info.honor;
			invId = info.invId;
			count = info.count;
		}
		public void toConf(out ArenaSingleRewardConf.Info info)
		{
			info = new ArenaSingleRewardConf.Info();
			info.ranking = ranking;
			// The long casts truncate any fraction, and only values up to 2^53 survive the round
			// trip exactly.
			info.honor = (long)honor;
			info.invId = invId;
			info.count = (long)count;
		}
	}


	public List<ArenaSingleRewardAsset.Info> infoList = new List<ArenaSingleRewardAsset.Info>();

	/// <summary>
	/// Appends to the list without clearing it; a null array throws.
	/// </summary>
	public void setInfoList(ArenaSingleRewardConf.Info[] infoList)
	{
		foreach(ArenaSingleRewardConf.Info info in infoList)
		{
			ArenaSingleRewardAsset.Info tInfo = new ArenaSingleRewardAsset.Info(info);
			this.infoList.Add(tInfo);
		}		
	}
}
