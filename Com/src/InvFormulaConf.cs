/*
 * Keeps formula rows by id and returns one row per id. The rows come from a JSON array or from an
 * InvFormulaAsset. Both loaders share uniqueIdMap and never clear it, so loading twice replaces
 * rows with matching ids and keeps the others.
 */
#region ConfigureCode
using UnityEngine;
using System;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;


public class InvFormulaConf
{
 
    [Serializable]
    public class Info
    {
        public int id;
        public int clazz; // 类型
        public int finalInvCode; // 生产物品
        public int mtrlInvCode1; // 物品1
        public int mtrlCount1; // 物品数量1
        public int mtrlInvCode2; // 物品2
        public int mtrlCount2; // 物品数量2
        public int mtrlInvCode3; // 物品3
        public int mtrlCount3; // 物品数量3
        public int mtrlInvCode4; // 物品4
        public int mtrlCount4; // 物品数量4
        public long price; // 制作费用
    }

    /// <summary>
    /// Holds one row per id; the last row loaded with a given id wins.
    /// </summary>
    protected Dictionary<int, Info> uniqueIdMap = new Dictionary<int, Info>();
    public Dictionary<int, Info> getUniqueIdMap() { return uniqueIdMap;}

    /// <summary>
    /// Throws KeyNotFoundException for an id that was not loaded. getUniqueIdMap().TryGetValue
    /// avoids the exception.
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
        // totalLoadCount counts rows read, not distinct ids.
        Debug.Log("load " + totalLoadCount + " items from inv formula succeeded.");

    }

    public void loadFromAsset(UnityEngine.Object assetObj)
    {
        // Null, destroyed or other-typed objects all fail this check. The error is logged and the
        // map is left as it was.
        InvFormulaAsset formulaAsset = assetObj as InvFormulaAsset;
        if (formulaAsset != null)
        {
            int totalLoadCount = 0;
            foreach (var assetInfo in formulaAsset.infoList)
            {
                Info info;
                assetInfo.toConf(out info);
                uniqueIdMap[info.id]=info;
                totalLoadCount++;
            }
            Debug.Log("load " + totalLoadCount + " items from inv formula succeeded.");
        }
        else
        {
            Debug.LogError("load configure from asset failed. the asset is null");
        }
    }

    /// <summary>
    /// Uses default JsonFx reader settings. A result that is not an Info[] becomes null and makes
    /// the foreach in loadFromJson throw.
    /// </summary>
    public Info[] loadFromJsonToArray(string jsonString)
    {
        JsonReaderSettings settings = new JsonReaderSettings();
        JsonReader reader = new JsonReader(jsonString, settings);
        return reader.Deserialize(typeof(Info[])) as Info[];
     
    }

    
}

#endregion
