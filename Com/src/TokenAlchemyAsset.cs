using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Editor-stored copy of the token alchemy table.
/// </summary>
public class TokenAlchemyAsset : ScriptableObject {
	public List<Info> infoList = new List<Info>();

	/// <summary>
	/// Appends without clearing.
	/// </summary>
	public void setInfoList(TokenAlchemyConf.Info[] infoList) {
		foreach (TokenAlchemyConf.Info info in infoList) {
			Info newInfo = new Info(info);
			this.infoList.Add(newInfo);
		}
	}

	[System.Serializable]
	public class Info {
		public int roleLevel;
		public int times;
		public int tokenType;
		public int price;
		/// <summary>
		/// Stored as double here and as long in the conf row.
		/// </summary>
		public double output;

		public Info(TokenAlchemyConf.Info info) {
			roleLevel = info.roleLevel;
			times = info.times;
			tokenType = info.tokenType;
			price = info.price;
			output = info.output;
		}

		public void toConf(out TokenAlchemyConf.Info info) {
			info = new TokenAlchemyConf.Info();
			info.roleLevel = roleLevel;
			info.times = times;
			info.tokenType = tokenType;
			info.price = price;
			// The cast drops any fractional part toward zero.
			info.output = (long)output;
		}
	}
}
