/*
 * Serializes fight buff records into a ScriptableObject: setInfoList copies an array of
 * FightBuffConf.Info into infoList, and FightBuffConf.loadFromAsset later reads each entry back
 * through toConf. Every field has the same type on both sides, so the round trip copies all
 * nineteen fields unchanged, with strings passed by reference.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class FightBuffAsset : ScriptableObject {
	[Serializable]
	public class Info
	{
		public int id;
		public string name;
		public string desc;
		public int immunizeClazz;
		public int type;
		public int param1;
		public int param2;
		public int param3;
		public int param4;
		public int isBuff;
		public int canDispel;
		public int needUI;
		public int maxStack;
		public int group;
		public int effectSceneMask;
		public string iconFilename;
		public string iconSpriteName;
		public string fxFilename;
		public string fxObjectName;
		/// <summary>
		/// Any field added to one Info class must also be added here and in toConf, or it is lost
		/// on the way through the asset.
		/// </summary>
		public Info(FightBuffConf.Info info){
			id = info.id;
			name = info.name;
			desc = info.desc;
			immunizeClazz = info.immunizeClazz;
			type = info.type;
			param1 = info.param1;
			param2 = info.param2;
			param3 = info.param3;
			param4 = info.param4;
			isBuff = info.isBuff;
			canDispel = info.canDispel;
			needUI = info.needUI;
			maxStack = info.maxStack;
			group = info.group;
			effectSceneMask = info.effectSceneMask;
			iconFilename = info.iconFilename;
			iconSpriteName = info.iconSpriteName;
			fxFilename = info.fxFilename;
			fxObjectName = info.fxObjectName;
		}
		public void toConf(out FightBuffConf.Info info){
			info = new FightBuffConf.Info();
			info.id = id;
			info.name = name;
			info.desc = desc;
			info.immunizeClazz = immunizeClazz;
			info.type = type;
			info.param1 = param1;
			info.param2 = param2;
			info.param3 = param3;
			info.param4 = param4;
			info.isBuff = isBuff;
			info.canDispel = canDispel;
			info.needUI = needUI;
			info.maxStack = maxStack;
			info.group = group;
			info.effectSceneMask = effectSceneMask;
			info.iconFilename = iconFilename;
			info.iconSpriteName = iconSpriteName;
			info.fxFilename = fxFilename;
			info.fxObjectName = fxObjectName;
		}
	}
	public List<Info> infoList = new List<Info>();
	/// <summary>
	/// Appends without clearing, so running it twice on one asset lists each buff twice; loading
	/// that asset then just overwrites the same ids.
	/// </summary>
	public void setInfoList(FightBuffConf.Info[] infoList){
		foreach(FightBuffConf.Info info in infoList) {
			Info asset = new Info(info);
			this.infoList.Add(asset);
		}
	}
}
