/*
 * Keeps cooldown clear prices as a serializable list inside a ScriptableObject; the constructor
 * and toConf copy both fields straight across with no type conversion.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class CooldownPriceAsset : ScriptableObject {
	[Serializable]
	public class Info
	{
		public int cdType;
		public float clearPrice;
		public Info(CooldownPriceConf.Info info){
			cdType = info.cdType;
			clearPrice = info.clearPrice;
		}
		public void toConf(out CooldownPriceConf.Info info){
			info = new CooldownPriceConf.Info();
			info.cdType = cdType;
			info.clearPrice = clearPrice;
		}
	}
	public List<Info> infoList = new List<Info>();
	/// <summary>
	/// Appends to any existing entries instead of replacing them.
	/// </summary>
	public void setInfoList(CooldownPriceConf.Info[] infoList){
		foreach(CooldownPriceConf.Info info in infoList) {
			Info asset = new Info(info);
			this.infoList.Add(asset);
		}
	}
}
