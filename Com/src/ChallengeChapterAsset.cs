/*
 * Holds challenge chapter rows inside a ScriptableObject for saving as a Unity asset. Each Info
 * copies the id, chapter text, isBosses flag value and level bounds of a
 * ChallengeChapterConf.Info. All field types match, so the round trip through toConf is exact.
 */
using System;
using MoeOfLegends;
using System.Collections.Generic;
using UnityEngine;

using ColumnAssetMap = System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<ChallengeChapterAsset.Info>>;

public class ChallengeChapterAsset : ScriptableObject
{
	[Serializable]
	public class Info
	{
		public int id;
		public string chapter;
		/// <summary>
		/// Stored as an int, not a bool, and copied as-is in both directions.
		/// </summary>
		public int isBosses;
		public int beginLevel;
		public int endLevel;
		
		public Info(ChallengeChapterConf.Info info)
		{
			id = info.id;
			chapter = info.chapter;
			isBosses = info.isBosses;
			beginLevel = info.beginLevel;
			endLevel = info.endLevel;
		}
		public void toConf(out ChallengeChapterConf.Info info)
		{
			info = new ChallengeChapterConf.Info();
			info.id = id;
			info.chapter = chapter;
			info.isBosses = isBosses;
			info.beginLevel = beginLevel;
			info.endLevel = endLevel;
		}
	}


	public List<ChallengeChapterAsset.Info> infoList = new List<ChallengeChapterAsset.Info>();

	/// <summary>
	/// Each call appends, so calling it again duplicates rows; a null array throws.
	/// </summary>
	public void setInfoList(ChallengeChapterConf.Info[] infoList)
	{
		foreach(ChallengeChapterConf.Info info in infoList)
		{
			ChallengeChapterAsset.Info tInfo = new ChallengeChapterAsset.Info(info);
			this.infoList.Add(tInfo);
		}		
	}
}
