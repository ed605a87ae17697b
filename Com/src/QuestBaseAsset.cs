/*
 * Stores base quest rows in a ScriptableObject so they can be kept as a Unity asset and read back
 * by QuestBaseConf.loadFromAsset. The reward amounts and counts are long in QuestBaseConf.Info but
 * double here: the constructor widens them implicitly and toConf narrows them with explicit casts,
 * while ids, levels and condition fields stay int.
 */
using System;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;

public class QuestBaseAsset : ScriptableObject{

	/// <summary>
	/// Field-for-field copy of QuestBaseConf.Info except that every long reward value is kept as
	/// double.
	/// </summary>
	[System.Serializable]
	public class Info
	{
		public int id;
		public int beginLevel;
		public int endLevel;
		public int type;
		public int preQuestId;
		public int condType;
		public int condParam1;
		public int condParam2;
		public int condCount;
		public string condDesc;
		public string name;
		public string desc;
		public double rewardSilverCoins;
		public double rewardEXP;
		public double rewardHonor;
		public double rewardActivePoints;
		public int rewardInv1Id;
		public double rewardInv1Count;
		public int rewardInv2Id;
		public double rewardInv2Count;
		public int rewardWarriorInvId;
		public double rewardWarriorInvCount;
		public int rewardMageInvId;
		public double rewardMageInvCount;
		public int rewardRangerInvId;
		public double rewardRangerInvCount;

		/// <summary>
		/// The long-to-double conversions here are implicit; values beyond 2^53 may be rounded to
		/// the nearest representable double.
		/// </summary>
		public Info( QuestBaseConf.Info info)
		{
			id = info.id;
			beginLevel = info.beginLevel;
			endLevel = info.endLevel;
			type = info.type;
			preQuestId = info.preQuestId;
			condType = info.condType;
			condParam1 = info.condParam1;
			condParam2 = info.condParam2;
			condCount = info.condCount;
			condDesc = info.condDesc;
			name = info.name;
			desc = info.desc;
			rewardSilverCoins = info.rewardSilverCoins;
			rewardEXP = info.rewardEXP;
			rewardHonor = info.rewardHonor;
			rewardActivePoints = info.rewardActivePoints;
			rewardInv1Id = info.rewardInv1Id;
			rewardInv1Count = info.rewardInv1Count;
			rewardInv2Id = info.rewardInv2Id;
			rewardInv2Count = info.rewardInv2Count;
			rewardWarriorInvId = info.rewardWarriorInvId;
			rewardWarriorInvCount = info.rewardWarriorInvCount;
			rewardMageInvId = info.rewardMageInvId;
			rewardMageInvCount = info.rewardMageInvCount;
			rewardRangerInvId = info.rewardRangerInvId;
			rewardRangerInvCount = info.rewardRangerInvCount;
		}

		public void toConf(out QuestBaseConf.Info info){
			info = new QuestBaseConf.Info();
			info.id = id;
			info.beginLevel = beginLevel;
			info.endLevel = endLevel;
			info.type = type;
			info.preQuestId = preQuestId;
			info.condType = condType;
			info.condParam1 = condParam1;
			info.condParam2 = condParam2;
			info.condCount = condCount;
			info.condDesc = condDesc;
			info.name = name;
			info.desc = desc;
			// Each (long) cast truncates toward zero, so a rewardSilverCoins of 99.99 entered on
			// the asset becomes 99 in the conf row; whole values up to 2^53 come back exactly.
			info.rewardSilverCoins = (long)rewardSilverCoins;
			info.rewardEXP = (long)rewardEXP;
			info.rewardHonor = (long)rewardHonor;
			info.rewardActivePoints = (long)rewardActivePoints;
			info.rewardInv1Id = rewardInv1Id;
			info.rewardInv1Count = (long)rewardInv1Count;
			info.rewardInv2Id = rewardInv2Id;
			info.rewardInv2Count = (long)rewardInv2Count;
			info.rewardWarriorInvId = rewardWarriorInvId;
			info.rewardWarriorInvCount = (long)rewardWarriorInvCount;
			info.rewardMageInvId = rewardMageInvId;
			info.rewardMageInvCount = (long)rewardMageInvCount;
			info.rewardRangerInvId = rewardRangerInvId;
			info.rewardRangerInvCount = (long)rewardRangerInvCount;
		}
	}
	
	public List<QuestBaseAsset.Info> infoList = new List<QuestBaseAsset.Info>();

	/// <summary>
	/// Appends one Info per conf row in array order and keeps anything already in infoList, so rows
	/// from an earlier call remain.
	/// </summary>
	public void setInfoList(QuestBaseConf.Info[] infoList)
	{
		foreach(QuestBaseConf.Info infoitem in infoList)
		{
			QuestBaseAsset.Info assetItem = new QuestBaseAsset.Info(infoitem);
			this.infoList.Add(assetItem);
		}
	}	
}
