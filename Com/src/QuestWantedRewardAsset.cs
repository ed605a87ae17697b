/*
 * Holds per-level wanted quest rewards in a ScriptableObject, storing the long EXP and silver coin
 * amounts of QuestWantedRewardConf rows as double. setInfoList appends converted rows, and toConf
 * truncates them back to long, so 150.7 returns as 150.
 */
using System;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;

public class QuestWantedRewardAsset : ScriptableObject{

	[System.Serializable]
	public class Info
	{
		public int roleLevel;
		public double rewardEXP;
		public double rewardSilverCoins;

		public Info( QuestWantedRewardConf.Info info)
		{
			roleLevel = info.roleLevel;
			rewardEXP = info.rewardEXP;
			rewardSilverCoins = info.rewardSilverCoins;
		}

		public void toConf(out QuestWantedRewardConf.Info info){
			info = new QuestWantedRewardConf.Info();
			info.roleLevel = roleLevel;
			info.rewardEXP = (long)rewardEXP;
			info.rewardSilverCoins = (long)rewardSilverCoins;
		}
	}
	
	public List<QuestWantedRewardAsset.Info> infoList = new List<QuestWantedRewardAsset.Info>();

	public void setInfoList(QuestWantedRewardConf.Info[] infoList)
	{
		foreach(QuestWantedRewardConf.Info infoitem in infoList)
		{
			QuestWantedRewardAsset.Info assetItem = new QuestWantedRewardAsset.Info(infoitem);
			this.infoList.Add(assetItem);
		}
	}	
}
