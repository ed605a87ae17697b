/*
 * Keeps strengthen price rows in a ScriptableObject list. Prices are stored as double here and as
 * long in InvStrengthenPriceConf.Info, and are converted in each direction.
 */
using UnityEngine;
using System.Collections.Generic;



public class InvStrengthenPriceAsset : ScriptableObject {
	public List<Info> infoList = new List<Info>();

	public void setInfoList(InvStrengthenPriceConf.Info[] infoList) {
		foreach (InvStrengthenPriceConf.Info info in infoList) {
			Info newInfo = new Info(info);
			this.infoList.Add(newInfo);
		}
	}

	[System.Serializable]
	public class Info {
		public int equipLevelDiv10;
		public int star;
		public double price1;
		public double price2;
		public double price3;
		public double price4;
		public double price5;
		public double price6;

		/// <summary>
		/// Each long widens implicitly to double; magnitudes beyond 2^53 are rounded to the nearest
		/// representable double.
		/// </summary>
		public Info(InvStrengthenPriceConf.Info info) {
			equipLevelDiv10 = info.equipLevelDiv10;
			star = info.star;
			price1 = info.price1;
			price2 = info.price2;
			price3 = info.price3;
			price4 = info.price4;
			price5 = info.price5;
			price6 = info.price6;
		}

		public void toConf(out InvStrengthenPriceConf.Info info) {
			info = new InvStrengthenPriceConf.Info();
			info.equipLevelDiv10 = equipLevelDiv10;
			info.star = star;
			// The cast truncates toward zero, so 12.9 becomes 12; a value that came in from a long
			// under 2^53 returns unchanged.
			info.price1 = (long)price1;
			info.price2 = (long)price2;
			info.price3 = (long)price3;
			info.price4 = (long)price4;
			info.price5 = (long)price5;
			info.price6 = (long)price6;
		}
	}
}
