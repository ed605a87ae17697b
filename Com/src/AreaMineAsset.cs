/*
 * Holds area mine rows inside a ScriptableObject so they can be saved as a Unity asset. Each Info
 * copies an AreaMineConf.Info field by field, and toConf builds a new conf row from it. The output
 * value is stored here as a double and turned back into a long on the way out.
 */
using System;
using MoeOfLegends;
using System.Collections.Generic;
using UnityEngine;

using ColumnAssetMap = System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<AreaMineAsset.Info>>;

public class AreaMineAsset : ScriptableObject
{
	[Serializable]
	public class Info
	{
		public int id;
		public int mineLevel;
		public int partyId;
		public double output;
		
		/// <summary>
		/// The long output is widened to double here, so only whole numbers up to 2^53 come back
		/// exactly.
		/// </summary>
		public Info(AreaMineConf.Info info)
		{
			id = info.id;
			mineLevel = info.mineLevel;
			partyId = info.partyId;
			output = info.output;
		}
		public void toConf(out AreaMineConf.Info info)
		{
			info = new AreaMineConf.Info();
			info.id = id;
			info.mineLevel = mineLevel;
			info.partyId = partyId;
			// The cast truncates toward zero, so 7.9 would come back as 7.
			info.output = (long)output;
		}
	}


	public List<AreaMineAsset.Info> infoList = new List<AreaMineAsset.Info>();

	/// <summary>
	/// Rows are appended to the existing list, so calling this twice stores every row twice.
	/// </summary>
	public void setInfoList(AreaMineConf.Info[] infoList)
	{
		foreach(AreaMineConf.Info info in infoList)
		{
			AreaMineAsset.Info tInfo = new AreaMineAsset.Info(info);
			this.infoList.Add(tInfo);
		}		
	}
}
