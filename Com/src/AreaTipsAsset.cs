/*
 * Holds area tip rows inside a ScriptableObject for saving as a Unity asset. Each Info copies an
 * AreaTipsConf.Info's id and tip text in both directions without change.
 */
using System;
using MoeOfLegends;
using System.Collections.Generic;
using UnityEngine;

using ColumnAssetMap = System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<AreaTipsAsset.Info>>;

public class AreaTipsAsset : ScriptableObject
{
	[Serializable]
	public class Info
	{
		public int id;
		public string tip;
		
		public Info(AreaTipsConf.Info info)
		{
			id = info.id;
			tip = info.tip;
		}
		public void toConf(out AreaTipsConf.Info info)
		{
			info = new AreaTipsConf.Info();
			info.id = id;
			info.tip = tip;
		}
	}


	public List<AreaTipsAsset.Info> infoList = new List<AreaTipsAsset.Info>();

	/// <summary>
	/// Rows are appended, so repeated calls add the same rows again.
	/// </summary>
	public void setInfoList(AreaTipsConf.Info[] infoList)
	{
		foreach(AreaTipsConf.Info info in infoList)
		{
			AreaTipsAsset.Info tInfo = new AreaTipsAsset.Info(info);
			this.infoList.Add(tInfo);
		}		
	}
}
