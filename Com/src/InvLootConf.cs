/*
 * Groups loot rows by id so that one id returns all its rows. The rows come from a JSON array or
 * from an InvLootAsset. Unlike the single-row tables, rows sharing an id are all kept, in load
 * order, in one list. Neither loader clears the map, so loading the same data twice leaves each
 * row in its list twice.
 */
#region ConfigureCode
using UnityEngine;
using System;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;


public class InvLootConf
{
 
    [Serializable]
    public class Info
    {
        public int id;
        public int invId; // 物品id
        public long count; // 数量
        public int rate; // 概率
    }

    /// <summary>
    /// Each list holds every row loaded with that id.
    /// </summary>
    protected Dictionary<int, List<Info>> multiIdMap = new Dictionary<int, List<Info>>();
    public Dictionary<int, List<Info>> getMultiIdMap() { return multiIdMap;}

    /// <summary>
    /// Returns the stored list itself, so changes made by the caller show in later lookups. An
    /// unknown id throws KeyNotFoundException.
    /// </summary>
    public List<Info> getInfoById(int key)
    {
        return multiIdMap[key];
    }

    public void loadFromJson(string jsonString)
    {
        Info[] infoArray = loadFromJsonToArray(jsonString);
        int totalLoadCount = 0;
        foreach (var info in infoArray)
        {
            List<Info> idInfoList = null;
			multiIdMap.TryGetValue(info.id, out idInfoList);
			if (idInfoList == null)
			{
				idInfoList = new List<Info>();
			}
			idInfoList.Add(info);
			// Storing the list back registers a new list; for an existing id it writes the same
			// reference. Example: rows (id 5, invId 10) then (id 5, invId 11) give multiIdMap[5]
			// holding invIds 10 and 11 in that order.
			multiIdMap[info.id] = idInfoList;
            totalLoadCount++;
        }
        Debug.Log("load " + totalLoadCount + " items from inv loot succeeded.");

    }

    public void loadFromAsset(UnityEngine.Object assetObj)
    {
        // Null, destroyed or other-typed objects log an error and leave the map unchanged.
        InvLootAsset lootAsset = assetObj as InvLootAsset;
        if (lootAsset != null)
        {
            int totalLoadCount = 0;
            foreach (var assetInfo in lootAsset.infoList)
            {
                Info info;
                assetInfo.toConf(out info);
                List<Info> idInfoList = null;
                multiIdMap.TryGetValue(info.id, out idInfoList);
                if (idInfoList == null)
                {
                    idInfoList = new List<Info>();
                }
                idInfoList.Add(info);
                multiIdMap[info.id] = idInfoList;
                totalLoadCount++;
            }
            Debug.Log("load " + totalLoadCount + " items from inv loot succeeded.");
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
