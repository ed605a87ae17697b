/*
 * Stores item base records in a ScriptableObject. The nested Info mirrors InvBaseConf.Info, except
 * that maxOfStack and sellBasePrice are held as double and toConf casts them back to long.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class InvBaseAsset : ScriptableObject {
	[Serializable]
	public class Info
	{
		public int id;
		public string name;
		public string desc;
		public int requireLevel;
		public int requireClazzMask;
		public int type;
		public int quality;
		public double maxOfStack;
		public int canSell;
		public double sellBasePrice;
		public string iconFileName;
		public string iconSpriteName;
		public Info(InvBaseConf.Info info){
			id = info.id;
			name = info.name;
			desc = info.desc;
			requireLevel = info.requireLevel;
			requireClazzMask = info.requireClazzMask;
			type = info.type;
			quality = info.quality;
			// The long-to-double conversion is implicit and exact only up to 2^53; larger values
			// are rounded.
			maxOfStack = info.maxOfStack;
			canSell = info.canSell;
			sellBasePrice = info.sellBasePrice;
			iconFileName = info.iconFileName;
			iconSpriteName = info.iconSpriteName;
		}
		public void toConf(out InvBaseConf.Info info){
			info = new InvBaseConf.Info();
			info.id = id;
			info.name = name;
			info.desc = desc;
			info.requireLevel = requireLevel;
			info.requireClazzMask = requireClazzMask;
			info.type = type;
			info.quality = quality;
			// The cast truncates toward zero, so an asset value of 99.7 becomes 99; sellBasePrice
			// below is converted the same way.
			info.maxOfStack = (long)maxOfStack;
			info.canSell = canSell;
			info.sellBasePrice = (long)sellBasePrice;
			info.iconFileName = iconFileName;
			info.iconSpriteName = iconSpriteName;
		}
	}
	public List<Info> infoList = new List<Info>();
	/// <summary>
	/// Appends to the existing list; a null array throws.
	/// </summary>
	public void setInfoList(InvBaseConf.Info[] infoList){
		foreach(InvBaseConf.Info info in infoList) {
			Info asset = new Info(info);
			this.infoList.Add(asset);
		}
	}
}
