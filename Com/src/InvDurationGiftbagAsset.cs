/*
 * Holds duration gift bag records, each an id, mins and lootId, in a ScriptableObject; toConf
 * builds a new InvDurationGiftbagConf.Info with the three ints copied unchanged.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class InvDurationGiftbagAsset : ScriptableObject {
	[Serializable]
	public class Info
	{
		public int id;
		public int mins;
		public int lootId;
		public Info(InvDurationGiftbagConf.Info info){
			id = info.id;
			mins = info.mins;
			lootId = info.lootId;
		}
		public void toConf(out InvDurationGiftbagConf.Info info){
			info = new InvDurationGiftbagConf.Info();
			info.id = id;
			info.mins = mins;
			info.lootId = lootId;
		}
	}
	public List<Info> infoList = new List<Info>();
	/// <summary>
	/// Appends to infoList, so call it on an empty asset to avoid duplicates.
	/// </summary>
	public void setInfoList(InvDurationGiftbagConf.Info[] infoList){
		foreach(InvDurationGiftbagConf.Info info in infoList) {
			Info asset = new Info(info);
			this.infoList.Add(asset);
		}
	}
}
