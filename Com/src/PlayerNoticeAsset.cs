/*
 * Stores notice rows as a Unity ScriptableObject so they can be saved as an asset: setInfoList
 * copies each PlayerNoticeConf row into a serializable Info, and PlayerNoticeConf.loadFromAsset
 * turns infoList back into conf rows via toConf.
 */
using System;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;

public class PlayerNoticeAsset : ScriptableObject{

	[System.Serializable]
	public class Info
	{
		public int id;
		public string categoryName;
		public string categoryTitle;
		public string desc;

		public Info( PlayerNoticeConf.Info info)
		{
			id = info.id;
			categoryName = info.categoryName;
			categoryTitle = info.categoryTitle;
			desc = info.desc;
		}

		public void toConf(out PlayerNoticeConf.Info info){
			info = new PlayerNoticeConf.Info();
			info.id = id;
			info.categoryName = categoryName;
			info.categoryTitle = categoryTitle;
			info.desc = desc;
		}
	}
	
	public List<PlayerNoticeAsset.Info> infoList = new List<PlayerNoticeAsset.Info>();

	/// <summary>
	/// Appends without clearing, so a second call leaves every row in the list twice.
	/// </summary>
	public void setInfoList(PlayerNoticeConf.Info[] infoList)
	{
		foreach(PlayerNoticeConf.Info infoitem in infoList)
		{
			PlayerNoticeAsset.Info assetItem = new PlayerNoticeAsset.Info(infoitem);
			this.infoList.Add(assetItem);
		}
	}	
}
