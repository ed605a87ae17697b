/*
 * Saves check-in reward records, each a checkedCount and an invLootId, in a ScriptableObject, and
 * converts them back to InvCheckInRewardConf.Info through toConf with both ints copied unchanged.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class InvCheckInRewardAsset : ScriptableObject {
	[Serializable]
	public class Info
	{
		public int checkedCount;
		public int invLootId;
		public Info(InvCheckInRewardConf.Info info){
			checkedCount = info.checkedCount;
			invLootId = info.invLootId;
		}
		public void toConf(out InvCheckInRewardConf.Info info){
			info = new InvCheckInRewardConf.Info();
			info.checkedCount = checkedCount;
			info.invLootId = invLootId;
		}
	}
	public List<Info> infoList = new List<Info>();
	/// <summary>
	/// Adds to infoList rather than replacing it.
	/// </summary>
	public void setInfoList(InvCheckInRewardConf.Info[] infoList){
		foreach(InvCheckInRewardConf.Info info in infoList) {
			Info asset = new Info(info);
			this.infoList.Add(asset);
		}
	}
}
