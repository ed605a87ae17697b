/*
 * Keeps consumable effect records, each an id, an effect type and four integer parameters, in a
 * ScriptableObject list. The constructor copies an InvConsumablesConf.Info in, and toConf copies
 * it back out into a new object.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class InvConsumablesAsset : ScriptableObject {
	[Serializable]
	public class Info
	{
		public int id;
		public int effectType;
		public int effectParam1;
		public int effectParam2;
		public int effectParam3;
		public int effectParam4;
		public Info(InvConsumablesConf.Info info){
			id = info.id;
			effectType = info.effectType;
			effectParam1 = info.effectParam1;
			effectParam2 = info.effectParam2;
			effectParam3 = info.effectParam3;
			effectParam4 = info.effectParam4;
		}
		public void toConf(out InvConsumablesConf.Info info){
			info = new InvConsumablesConf.Info();
			info.id = id;
			info.effectType = effectType;
			info.effectParam1 = effectParam1;
			info.effectParam2 = effectParam2;
			info.effectParam3 = effectParam3;
			info.effectParam4 = effectParam4;
		}
	}
	public List<Info> infoList = new List<Info>();
	/// <summary>
	/// Appends every element in order and keeps the existing list, so a second call creates
	/// duplicates.
	/// </summary>
	public void setInfoList(InvConsumablesConf.Info[] infoList){
		foreach(InvConsumablesConf.Info info in infoList) {
			Info asset = new Info(info);
			this.infoList.Add(asset);
		}
	}
}
