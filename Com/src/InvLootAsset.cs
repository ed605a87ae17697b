/*
 * Persists loot rows in a ScriptableObject. setInfoList copies InvLootConf rows in, and toConf
 * rebuilds them for InvLootConf.loadFromAsset. Several rows may share an id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InvLootAsset : ScriptableObject
{
    [Serializable]
    public class Info
    {
        public int id;
        public int invId; // 物品id
        /// <summary>
        /// Stored as double while the runtime row uses long.
        /// </summary>
        public double count; // 数量
        public int rate; // 概率

        public Info(InvLootConf.Info info)
        {
            id = info.id;
            invId = info.invId;
            count = info.count;
            rate = info.rate;
        }

        public void toConf(out InvLootConf.Info info)
        {
            info = new InvLootConf.Info();
            info.id = id;
            info.invId = invId;
            // Truncates toward zero: 4.0 returns as 4, and 4.6 also as 4.
            info.count = (long)count;
            info.rate = rate;
        }
    }

    public List<Info> infoList = new List<Info>();

    public void setInfoList(InvLootConf.Info[] infoList)
    {
        foreach (var info in infoList)
        {
            Info assetInfo = new Info(info);
            this.infoList.Add(assetInfo);
        }
    }
}
