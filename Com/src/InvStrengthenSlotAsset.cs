/*
 * Serializes strengthen-slot rows as a ScriptableObject list and converts them to and from
 * InvStrengthenSlotConf.Info, copying all five fields each way without conversion.
 */
using UnityEngine;
using System.Collections.Generic;



public class InvStrengthenSlotAsset : ScriptableObject {
	public List<Info> infoList = new List<Info>();

	/// <summary>
	/// Appends to the existing list rather than replacing it; an empty array adds nothing.
	/// </summary>
	public void setInfoList(InvStrengthenSlotConf.Info[] infoList) {
		foreach (InvStrengthenSlotConf.Info info in infoList) {
			Info newInfo = new Info(info);
			this.infoList.Add(newInfo);
		}
	}

	[System.Serializable]
	public class Info {
		public int equipSlot;
		public int attrIndex;
		public int equipLevelDiv10;
		public float kernel;
		public float priceKernel;

		public Info(InvStrengthenSlotConf.Info info) {
			equipSlot = info.equipSlot;
			attrIndex = info.attrIndex;
			equipLevelDiv10 = info.equipLevelDiv10;
			kernel = info.kernel;
			priceKernel = info.priceKernel;
		}

		/// <summary>
		/// Returns a new conf object on every call.
		/// </summary>
		public void toConf(out InvStrengthenSlotConf.Info info) {
			info = new InvStrengthenSlotConf.Info();
			info.equipSlot = equipSlot;
			info.attrIndex = attrIndex;
			info.equipLevelDiv10 = equipLevelDiv10;
			info.kernel = kernel;
			info.priceKernel = priceKernel;
		}
	}
}
