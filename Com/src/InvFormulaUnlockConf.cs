/*
 * Maps formula unlock rows by id and returns the row for an id. The rows come from a JSON array or
 * from an InvFormulaUnlockAsset. Both loaders write into one shared map without clearing it.
 */
#region ConfigureCode
using UnityEngine;
using System;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;


public class InvFormulaUnlockConf
{
 
    [Serializable]
    public class Info
    {
        public int id;
        /// <summary>
        /// Nothing in this class tests the mask; it is stored as read.
        /// </summary>
        public int requireClazzMask; // 需要职业(按位)
        public int requireLevel; // 需要等级
    }

    protected Dictionary<int, Info> uniqueIdMap = new Dictionary<int, Info>();
    public Dictionary<int, Info> getUniqueIdMap() { return uniqueIdMap;}

    /// <summary>
    /// Throws KeyNotFoundException for an unknown id.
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
            // Duplicate ids overwrite, but the count still includes them.
            uniqueIdMap[info.id]=info;
            totalLoadCount++;
        }
        Debug.Log("load " + totalLoadCount + " items from inv formulaUnlock succeeded.");

    }

    public void loadFromAsset(UnityEngine.Object assetObj)
    {
        // A null, destroyed or wrongly typed object logs an error and loads nothing.
        InvFormulaUnlockAsset formulaUnlockAsset = assetObj as InvFormulaUnlockAsset;
        if (formulaUnlockAsset != null)
        {
            int totalLoadCount = 0;
            foreach (var assetInfo in formulaUnlockAsset.infoList)
            {
                Info info;
                assetInfo.toConf(out info);
                uniqueIdMap[info.id]=info;
                totalLoadCount++;
            }
            Debug.Log("load " + totalLoadCount + " items from inv formulaUnlock succeeded.");
        }
        else
        {
            Debug.LogError("load configure from asset failed. the asset is null");
        }
    }

    /// <summary>
    /// JSON that is not an Info[] gives a null result, which makes the foreach in loadFromJson
    /// throw.
    /// </summary>
    public Info[] loadFromJsonToArray(string jsonString)
    {
        JsonReaderSettings settings = new JsonReaderSettings();
        JsonReader reader = new JsonReader(jsonString, settings);
        return reader.Deserialize(typeof(Info[])) as Info[];
     
    }

    
}

#endregion
