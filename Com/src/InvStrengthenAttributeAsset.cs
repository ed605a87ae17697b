/*
 * Stores strengthen-attribute rows in a Unity ScriptableObject so they can be saved as an asset
 * and turned back into InvStrengthenAttributeConf.Info rows. setInfoList copies conf rows into the
 * serializable nested Info list. InvStrengthenAttributeConf.loadFromAsset later walks that list
 * and calls toConf on each entry to rebuild its lookup map.
 */
using UnityEngine;
using System.Collections.Generic;



public class InvStrengthenAttributeAsset : ScriptableObject {
	public List<Info> infoList = new List<Info>();

	/// <summary>
	/// Appends without clearing, so calling it twice on one asset leaves each row in the list
	/// twice; a null array throws in the foreach.
	/// </summary>
	public void setInfoList(InvStrengthenAttributeConf.Info[] infoList) {
		foreach (InvStrengthenAttributeConf.Info info in infoList) {
			Info newInfo = new Info(info);
			this.infoList.Add(newInfo);
		}
	}

	[System.Serializable]
	public class Info {
		public int quality;
		public int equipSlot;
		public int attrIndex;
		public int equipLevelDiv10;
		public float kernel0;
		public float kernel1;
		public float kernel2;
		public float kernel3;
		public float kernel4;
		public float kernel5;
		public float kernel6;
		public float kernel7;
		public float kernel8;
		public float kernel9;
		public float kernel10;
		public float priceKernel;

		public Info(InvStrengthenAttributeConf.Info info) {
			quality = info.quality;
			equipSlot = info.equipSlot;
			attrIndex = info.attrIndex;
			equipLevelDiv10 = info.equipLevelDiv10;
			kernel0 = info.kernel0;
			kernel1 = info.kernel1;
			kernel2 = info.kernel2;
			kernel3 = info.kernel3;
			kernel4 = info.kernel4;
			kernel5 = info.kernel5;
			kernel6 = info.kernel6;
			kernel7 = info.kernel7;
			kernel8 = info.kernel8;
			kernel9 = info.kernel9;
			kernel10 = info.kernel10;
			priceKernel = info.priceKernel;
		}

		/// <summary>
		/// Each call returns a fresh conf object with all sixteen fields copied, so later edits to
		/// it do not touch this entry.
		/// </summary>
		public void toConf(out InvStrengthenAttributeConf.Info info) {
			info = new InvStrengthenAttributeConf.Info();
			info.quality = quality;
			info.equipSlot = equipSlot;
			info.attrIndex = attrIndex;
			info.equipLevelDiv10 = equipLevelDiv10;
			info.kernel0 = kernel0;
			info.kernel1 = kernel1;
			info.kernel2 = kernel2;
			info.kernel3 = kernel3;
			info.kernel4 = kernel4;
			info.kernel5 = kernel5;
			info.kernel6 = kernel6;
			info.kernel7 = kernel7;
			info.kernel8 = kernel8;
			info.kernel9 = kernel9;
			info.kernel10 = kernel10;
			info.priceKernel = priceKernel;
		}
	}
}
