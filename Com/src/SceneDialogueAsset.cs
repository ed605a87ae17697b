/*
 * Persists scene dialogue rows as a ScriptableObject so they can be stored as a Unity asset.
 * setInfoList turns each SceneDialogueConf row into a serializable Info, keeping array order, and
 * SceneDialogueConf.loadFromAsset walks infoList in that order and rebuilds conf rows with toConf.
 * All fields have the same int, float or string type on both sides, so the copy changes no values.
 */
using System;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;

public class SceneDialogueAsset : ScriptableObject{

	[System.Serializable]
	public class Info
	{
		public int partyId;
		public int condType;
		public int condParam;
		public int position;
		public int resId;
		public string animName;
		public string name;
		public string dialogue;
		public int specialEffectType;
		public float specialEffectParam1;
		public float specialEffectParam2;
		public float specialEffectParam3;
		public float specialEffectDuration;

		public Info( SceneDialogueConf.Info info)
		{
			partyId = info.partyId;
			condType = info.condType;
			condParam = info.condParam;
			position = info.position;
			resId = info.resId;
			animName = info.animName;
			name = info.name;
			dialogue = info.dialogue;
			specialEffectType = info.specialEffectType;
			specialEffectParam1 = info.specialEffectParam1;
			specialEffectParam2 = info.specialEffectParam2;
			specialEffectParam3 = info.specialEffectParam3;
			specialEffectDuration = info.specialEffectDuration;
		}

		public void toConf(out SceneDialogueConf.Info info){
			info = new SceneDialogueConf.Info();
			info.partyId = partyId;
			info.condType = condType;
			info.condParam = condParam;
			info.position = position;
			info.resId = resId;
			info.animName = animName;
			info.name = name;
			info.dialogue = dialogue;
			info.specialEffectType = specialEffectType;
			info.specialEffectParam1 = specialEffectParam1;
			info.specialEffectParam2 = specialEffectParam2;
			info.specialEffectParam3 = specialEffectParam3;
			info.specialEffectDuration = specialEffectDuration;
		}
	}
	
	public List<SceneDialogueAsset.Info> infoList = new List<SceneDialogueAsset.Info>();

	/// <summary>
	/// Appends to infoList; this order becomes the order of lines within each party's list on load,
	/// and rows from a previous call are kept.
	/// </summary>
	public void setInfoList(SceneDialogueConf.Info[] infoList)
	{
		foreach(SceneDialogueConf.Info infoitem in infoList)
		{
			SceneDialogueAsset.Info assetItem = new SceneDialogueAsset.Info(infoitem);
			this.infoList.Add(assetItem);
		}
	}	
}
