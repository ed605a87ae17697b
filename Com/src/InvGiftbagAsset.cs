/*
 * Persists gift bag rows in a ScriptableObject; each row names a fixed loot id, a random loot id
 * and a random count. setInfoList copies InvGiftbagConf rows in, and toConf turns each stored
 * entry back into a runtime row for InvGiftbagConf.loadFromAsset. All fields are ints, so the
 * round trip is exact.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InvGiftbagAsset : ScriptableObject
{
    [Serializable]
    public class Info
    {
        public int id;
        public int solidLootId; // 固定的物品包
        public int randomLootId; // 随机加第二个物品包
        public int randomLootCount; // 随机次数

        public Info(InvGiftbagConf.Info info)
        {
            id = info.id;
            solidLootId = info.solidLootId;
            randomLootId = info.randomLootId;
            randomLootCount = info.randomLootCount;
        }

        public void toConf(out InvGiftbagConf.Info info)
        {
            info = new InvGiftbagConf.Info();
            info.id = id;
            info.solidLootId = solidLootId;
            info.randomLootId = randomLootId;
            info.randomLootCount = randomLootCount;
        }
    }

    public List<Info> infoList = new List<Info>();

    /// <summary>
    /// Appends, so repeated calls duplicate rows.
    /// </summary>
    public void setInfoList(InvGiftbagConf.Info[] infoList)
    {
        foreach (var info in infoList)
        {
            Info assetInfo = new Info(info);
            this.infoList.Add(assetInfo);
        }
    }
}
