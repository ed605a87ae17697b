/*
 * Stores scene resource rows, an id plus five file name strings, in a ScriptableObject so they can
 * be saved as a Unity asset. setInfoList copies SceneResourceConf rows in, and
 * SceneResourceConf.loadFromAsset reads them out with toConf, which builds a fresh conf Info each
 * time.
 */
using System;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;

public class SceneResourceAsset : ScriptableObject{

	[System.Serializable]
	public class Info
	{
		public int id;
		public string sceneFilename;
		public string doodadsFilename;
		public string envFilename;
		public string dummyFilename;
		public string bgmFilename;

		public Info( SceneResourceConf.Info info)
		{
			id = info.id;
			sceneFilename = info.sceneFilename;
			doodadsFilename = info.doodadsFilename;
			envFilename = info.envFilename;
			dummyFilename = info.dummyFilename;
			bgmFilename = info.bgmFilename;
		}

		public void toConf(out SceneResourceConf.Info info){
			info = new SceneResourceConf.Info();
			info.id = id;
			info.sceneFilename = sceneFilename;
			info.doodadsFilename = doodadsFilename;
			info.envFilename = envFilename;
			info.dummyFilename = dummyFilename;
			info.bgmFilename = bgmFilename;
		}
	}
	
	public List<SceneResourceAsset.Info> infoList = new List<SceneResourceAsset.Info>();

	/// <summary>
	/// Appends to the current list, so earlier rows stay.
	/// </summary>
	public void setInfoList(SceneResourceConf.Info[] infoList)
	{
		foreach(SceneResourceConf.Info infoitem in infoList)
		{
			SceneResourceAsset.Info assetItem = new SceneResourceAsset.Info(infoitem);
			this.infoList.Add(assetItem);
		}
	}	
}
