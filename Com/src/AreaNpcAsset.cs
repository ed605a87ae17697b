/*
 * Holds area NPC rows inside a ScriptableObject so they can be saved as a Unity asset. Each Info
 * copies the slot, resId and scriptName of an AreaNpcConf.Info. All field types match, so
 * converting to an asset row and back loses nothing.
 */
using System;
using MoeOfLegends;
using System.Collections.Generic;
using UnityEngine;

using ColumnAssetMap = System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<AreaNpcAsset.Info>>;

public class AreaNpcAsset : ScriptableObject
{
	[Serializable]
	public class Info
	{
		public int slot;
		public int resId;
		public string scriptName;
		
		public Info(AreaNpcConf.Info info)
		{
			slot = info.slot;
			resId = info.resId;
			scriptName = info.scriptName;
		}
		public void toConf(out AreaNpcConf.Info info)
		{
			info = new AreaNpcConf.Info();
			info.slot = slot;
			info.resId = resId;
			info.scriptName = scriptName;
		}
	}


	public List<AreaNpcAsset.Info> infoList = new List<AreaNpcAsset.Info>();

	/// <summary>
	/// Appends to the existing list; a null array throws.
	/// </summary>
	public void setInfoList(AreaNpcConf.Info[] infoList)
	{
		foreach(AreaNpcConf.Info info in infoList)
		{
			AreaNpcAsset.Info tInfo = new AreaNpcAsset.Info(info);
			this.infoList.Add(tInfo);
		}		
	}
}
