/*
 * Keeps VIP level rows as a ScriptableObject for saving as a Unity asset; setInfoList fills
 * infoList from PlayerVipConf rows and PlayerVipConf.loadFromAsset reads them back through toConf.
 * The asset side holds the whole-number values as double while the conf side uses long, so each
 * row is widened on the way in and truncated on the way out.
 */
using System;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;

public class PlayerVipAsset : ScriptableObject{

	/// <summary>
	/// Mirror of PlayerVipConf.Info in which every long field is stored as double; float and string
	/// fields keep their types.
	/// </summary>
	[System.Serializable]
	public class Info
	{
		public int vip;
		public double recharge;
		public string title;
		public string desc;
		public double buyPhysicalPhower;
		public double buyRobCount;
		public double buySingleArenaCount;
		public float singleArenaCooldown;
		public float petLevelupCooldown;
		public double dailyChallengeMopUpCount;
		public double buyChallengeMopUpCount;
		public double dailyAlchemySilverCoins;
		public double dailyResetRuinCount;
		public double mineCount;
		public float mineBaseOutputScale;
		public double dailyFreeWantedRefreshCount;
		public double friendCount;

		public Info( PlayerVipConf.Info info)
		{
			vip = info.vip;
			recharge = info.recharge;
			title = info.title;
			desc = info.desc;
			buyPhysicalPhower = info.buyPhysicalPhower;
			buyRobCount = info.buyRobCount;
			buySingleArenaCount = info.buySingleArenaCount;
			singleArenaCooldown = info.singleArenaCooldown;
			petLevelupCooldown = info.petLevelupCooldown;
			dailyChallengeMopUpCount = info.dailyChallengeMopUpCount;
			buyChallengeMopUpCount = info.buyChallengeMopUpCount;
			dailyAlchemySilverCoins = info.dailyAlchemySilverCoins;
			dailyResetRuinCount = info.dailyResetRuinCount;
			mineCount = info.mineCount;
			mineBaseOutputScale = info.mineBaseOutputScale;
			dailyFreeWantedRefreshCount = info.dailyFreeWantedRefreshCount;
			friendCount = info.friendCount;
		}

		public void toConf(out PlayerVipConf.Info info){
			info = new PlayerVipConf.Info();
			info.vip = vip;
			// The (long) casts drop any fraction toward zero, so a value edited to 2.9 becomes 2
			// and -1.5 becomes -1; longs above 2^53 may not survive the round trip exactly, since
			// double cannot hold every such value.
			info.recharge = (long)recharge;
			info.title = title;
			info.desc = desc;
			info.buyPhysicalPhower = (long)buyPhysicalPhower;
			info.buyRobCount = (long)buyRobCount;
			info.buySingleArenaCount = (long)buySingleArenaCount;
			info.singleArenaCooldown = singleArenaCooldown;
			info.petLevelupCooldown = petLevelupCooldown;
			info.dailyChallengeMopUpCount = (long)dailyChallengeMopUpCount;
			info.buyChallengeMopUpCount = (long)buyChallengeMopUpCount;
			info.dailyAlchemySilverCoins = (long)dailyAlchemySilverCoins;
			info.dailyResetRuinCount = (long)dailyResetRuinCount;
			info.mineCount = (long)mineCount;
			info.mineBaseOutputScale = mineBaseOutputScale;
			info.dailyFreeWantedRefreshCount = (long)dailyFreeWantedRefreshCount;
			info.friendCount = (long)friendCount;
		}
	}
	
	public List<PlayerVipAsset.Info> infoList = new List<PlayerVipAsset.Info>();

	/// <summary>
	/// Appends without clearing infoList, so rows from earlier calls stay in the list.
	/// </summary>
	public void setInfoList(PlayerVipConf.Info[] infoList)
	{
		foreach(PlayerVipConf.Info infoitem in infoList)
		{
			PlayerVipAsset.Info assetItem = new PlayerVipAsset.Info(infoitem);
			this.infoList.Add(assetItem);
		}
	}	
}
