/*
 * Holds gift bag rows keyed by id and returns one row per id. The rows come from a JSON array or
 * from an InvGiftbagAsset. Both loaders share uniqueIdMap and never clear it, so a second load
 * overwrites matching ids.
 */
#region ConfigureCode
using UnityEngine;
using System;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;


public class InvGiftbagConf
{
 
    [Serializable]
    public class Info
    {
        public int id;
        public int solidLootId; // 固定的物品包
        public int randomLootId; // 随机加第二个物品包
        public int randomLootCount; // 随机次数
    }

    /// <summary>
    /// The last row loaded for an id replaces any earlier one.
    /// </summary>
    protected Dictionary<int, Info> uniqueIdMap = new Dictionary<int, Info>();
    public Dictionary<int, Info> getUniqueIdMap() { return uniqueIdMap;}

    /// <summary>
    /// Throws KeyNotFoundException for an id that was never loaded.
    /// </summary>
    public Info getInfoById(int key)
    {
        return uniqueIdMap[key];
    }

    public void loadFromJson(string jsonString)
    {
        Info[] infoArray = loadFromJsonToArray(jsonString);
        int totalLoadCount = 0;
        foreach (var info in infoArray)
        {
            // Assignment rather than Add, so duplicates overwrite without throwing; the count
            // still includes them.
            uniqueIdMap[info.id]=info;
            totalLoadCount++;
        }
        Debug.Log("load " + totalLoadCount + " items from inv giftbag succeeded.");

    }

    public void loadFromAsset(UnityEngine.Object assetObj)
    {
        // A null, destroyed or wrongly typed object logs an error and leaves the map unchanged.
        InvGiftbagAsset giftbagAsset = assetObj as InvGiftbagAsset;
        if (giftbagAsset != null)
        {
            int totalLoadCount = 0;
            foreach (var assetInfo in giftbagAsset.infoList)
            {
                Info info;
                assetInfo.toConf(out info);
                uniqueIdMap[info.id]=info;
                totalLoadCount++;
            }
            Debug.Log("load " + totalLoadCount + " items from inv giftbag succeeded.");
        }
        else
        {
            Debug.LogError("load configure from asset failed. the asset is null");
        }
    }

    /// <summary>
    /// A result that is not an Info[] becomes null and makes the foreach in loadFromJson throw.
    /// </summary>
    public Info[] loadFromJsonToArray(string jsonString)
    {
        JsonReaderSettings settings = new JsonReaderSettings();
        JsonReader reader = new JsonReader(jsonString, settings);
        return reader.Deserialize(typeof(Info[])) as Info[];
     
    }

    
}

#endregion
