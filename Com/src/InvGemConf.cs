/*
 * Holds gem rows keyed by id and returns one row per id. The rows come from a JSON array or from
 * an InvGemAsset. Both loaders share uniqueIdMap and add to it without clearing.
 */
#region ConfigureCode
using UnityEngine;
using System;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;


public class InvGemConf
{
 
    [Serializable]
    public class Info
    {
        public int id;
        public int attrType1; // 属性1键
        public int attrValue1; // 属性1值
        public int attrType2; // 属性2键
        public int attrValue2; // 属性2值
        public int color; // 颜色
    }

    /// <summary>
    /// The last row loaded for an id replaces any earlier one.
    /// </summary>
    protected Dictionary<int, Info> uniqueIdMap = new Dictionary<int, Info>();
    public Dictionary<int, Info> getUniqueIdMap() { return uniqueIdMap;}

    /// <summary>
    /// Throws KeyNotFoundException when the id was never loaded.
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
            uniqueIdMap[info.id]=info;
            totalLoadCount++;
        }
        // Counts rows read, which can exceed the number of distinct ids.
        Debug.Log("load " + totalLoadCount + " items from inv gem succeeded.");

    }

    public void loadFromAsset(UnityEngine.Object assetObj)
    {
        // A null, destroyed or other-typed object logs an error and changes nothing.
        InvGemAsset gemAsset = assetObj as InvGemAsset;
        if (gemAsset != null)
        {
            int totalLoadCount = 0;
            foreach (var assetInfo in gemAsset.infoList)
            {
                Info info;
                assetInfo.toConf(out info);
                uniqueIdMap[info.id]=info;
                totalLoadCount++;
            }
            Debug.Log("load " + totalLoadCount + " items from inv gem succeeded.");
        }
        else
        {
            Debug.LogError("load configure from asset failed. the asset is null");
        }
    }

    /// <summary>
    /// Returns null when the JSON is not an Info[], and loadFromJson then throws in its foreach.
    /// </summary>
    public Info[] loadFromJsonToArray(string jsonString)
    {
        JsonReaderSettings settings = new JsonReaderSettings();
        JsonReader reader = new JsonReader(jsonString, settings);
        return reader.Deserialize(typeof(Info[])) as Info[];
     
    }

    
}

#endregion
