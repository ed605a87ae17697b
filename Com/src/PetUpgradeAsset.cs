/*
 * Defines PetUpgradeAsset, a ScriptableObject whose serialized list holds pet upgrade rows of
 * petType, quality and costStars. Rows convert from PetUpgradeConf.Info with costStars widened to
 * double, and back through toConf, which truncates costStars to long; setInfoList appends without
 * clearing the list.
 */
using UnityEngine;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx; 

public class PetUpgradeAsset : ScriptableObject
{
	[System.Serializable]
	public class Info
	{
	
		public int petType = 0;
	
		public int quality = 0;
	
		public double costStars = 0.0F;
	
		
		public Info(PetUpgradeConf.Info info)
		{
			this.petType = info.petType;
			this.quality = info.quality;
			this.costStars = info.costStars;
		}
		
		public void toConf(out PetUpgradeConf.Info info)
		{
			info = new PetUpgradeConf.Info();
			info.petType = this.petType;
			info.quality = this.quality;
			info.costStars = (long) this.costStars;
		}
	}

	public List<Info> infoList = new List<Info>();
	
	public void setInfoList(PetUpgradeConf.Info[] infoList)
	{
		foreach (PetUpgradeConf.Info e in infoList)
		{			
			Info i = new Info(e);
			this.infoList.Add(i);
		}	
	}
}
