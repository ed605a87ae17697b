/*
 * Wraps quest achievement rows in a ScriptableObject so they can be stored as a Unity asset.
 * setInfoList builds one Info per QuestAchievementConf row, and QuestAchievementConf.loadFromAsset
 * turns them back with toConf; every field is an int or string on both sides, so the round trip
 * copies values unchanged.
 */
using System;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;

public class QuestAchievementAsset : ScriptableObject{

	[System.Serializable]
	public class Info
	{
		public int id;
		public string name;
		public string desc;
		public int condType;
		public int condParam1;
		public int condParam2;
		public int condParam3;
		public int count;
		public int lootId;

		public Info( QuestAchievementConf.Info info)
		{
			id = info.id;
			name = info.name;
			desc = info.desc;
			condType = info.condType;
			condParam1 = info.condParam1;
			condParam2 = info.condParam2;
			condParam3 = info.condParam3;
			count = info.count;
			lootId = info.lootId;
		}

		public void toConf(out QuestAchievementConf.Info info){
			info = new QuestAchievementConf.Info();
			info.id = id;
			info.name = name;
			info.desc = desc;
			info.condType = condType;
			info.condParam1 = condParam1;
			info.condParam2 = condParam2;
			info.condParam3 = condParam3;
			info.count = count;
			info.lootId = lootId;
		}
	}
	
	public List<QuestAchievementAsset.Info> infoList = new List<QuestAchievementAsset.Info>();

	/// <summary>
	/// Adds to the existing list; rows from a previous call are not removed.
	/// </summary>
	public void setInfoList(QuestAchievementConf.Info[] infoList)
	{
		foreach(QuestAchievementConf.Info infoitem in infoList)
		{
			QuestAchievementAsset.Info assetItem = new QuestAchievementAsset.Info(infoitem);
			this.infoList.Add(assetItem);
		}
	}	
}
