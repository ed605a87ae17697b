/*
 * Holds exchange gift bag rows in a string-keyed map and returns a row by its id. The rows come
 * from a JSON array or from an InvExchangeGiftbagAsset. Both loaders write into the same
 * uniqueIdMap without clearing it, so a second load overwrites matching ids and keeps the rest.
 * Begin and end times are kept as the raw strings read in; nothing here parses them.
 */
#region ConfigureCode
using UnityEngine;
using System;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;


public class InvExchangeGiftbagConf
{
 
    [Serializable]
    public class Info
    {
        public string id;
        public string beginTime;
        public string endTime;
        public int invId1;
        public long invCount1;
        public int invId2;
        public long invCount2;
        public int invId3;
        public long invCount3;
        public int invId4;
        public long invCount4;
        public int invId5;
        public long invCount5;
    }

    /// <summary>
    /// Keys compare with the default ordinal string comparer, so ids differing only in case are
    /// separate entries. A null id makes the indexer assignment throw ArgumentNullException.
    /// </summary>
    protected Dictionary<string, Info> uniqueIdMap = new Dictionary<string, Info>();
    public Dictionary<string, Info> getUniqueIdMap() { return uniqueIdMap;}

    /// <summary>
    /// Throws KeyNotFoundException for an id that was never loaded.
    /// </summary>
    public Info getInfoById(string key)
    {
        return uniqueIdMap[key];
    }

    public void loadFromJson(string jsonString)
    {
        Info[] infoArray = loadFromJsonToArray(jsonString);
        int totalLoadCount = 0;
        foreach (var info in infoArray)
        {
            // Overwrites on a duplicate id. totalLoadCount counts every row, so the logged number
            // can exceed the map size.
            uniqueIdMap[info.id]=info;
            totalLoadCount++;
        }
        Debug.Log("load " + totalLoadCount + " items from inv exchangeGiftbag succeeded.");

    }

    public void loadFromAsset(UnityEngine.Object assetObj)
    {
        // A null, destroyed or wrongly typed object fails this check, and only an error is logged.
        InvExchangeGiftbagAsset exchangeGiftbagAsset = assetObj as InvExchangeGiftbagAsset;
        if (exchangeGiftbagAsset != null)
        {
            int totalLoadCount = 0;
            foreach (var assetInfo in exchangeGiftbagAsset.infoList)
            {
                Info info;
                assetInfo.toConf(out info);
                uniqueIdMap[info.id]=info;
                totalLoadCount++;
            }
            Debug.Log("load " + totalLoadCount + " items from inv exchangeGiftbag succeeded.");
        }
        else
        {
            Debug.LogError("load configure from asset failed. the asset is null");
        }
    }

    /// <summary>
    /// Returns null if the JSON does not deserialize to an Info[], which makes the foreach in
    /// loadFromJson throw.
    /// </summary>
    public Info[] loadFromJsonToArray(string jsonString)
    {
        JsonReaderSettings settings = new JsonReaderSettings();
        JsonReader reader = new JsonReader(jsonString, settings);
        return reader.Deserialize(typeof(Info[])) as Info[];
     
    }

    
}

#endregion
