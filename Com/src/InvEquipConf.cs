/*
 * Keeps equipment rows in memory and serves lookups by row id and by set id. The rows come either
 * from a JSON array or from an InvEquipAsset. Both loaders feed each row into two maps:
 * uniqueIdMap holds one row per id, and multiSetIdMap holds every row sharing a setId, in load
 * order. The loaders add to the maps without clearing them. Loading again therefore replaces rows
 * by id but appends repeats to the set lists.
 */
#region ConfigureCode
using UnityEngine;
using System;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;


public class InvEquipConf
{
 
    [Serializable]
    public class Info
    {
        public int id;
        public int slotType; // 装备类型 1武器 2饰品
        public int canRefinement; // 是否可精炼
        public int canDisjoint; // 是否可拆卸
        public int maxStrengthenLevel; // 最大强化等级
        public int numOfGemSlot; // 宝石槽数量
        public int attrType1; // 属性1键
        public int attrValue1; // 属性1值
        public int attrType2; // 属性2键
        public int attrValue2; // 属性2值
        public int attrType3; // 属性3键
        public int attrValue3; // 属性3值
        public int attrType4; // 属性4键
        public int attrValue4; // 属性4值
        public int setId; // 成套id
    }

    /// <summary>
    /// A later row with an id already present replaces the earlier one here.
    /// </summary>
    protected Dictionary<int, Info> uniqueIdMap = new Dictionary<int, Info>();
	protected Dictionary<int, List<Info>> multiSetIdMap = new Dictionary<int, List<Info>>();
    public Dictionary<int, Info> getUniqueIdMap() { return uniqueIdMap;}

    /// <summary>
    /// Uses the dictionary indexer, so an id that was never loaded throws KeyNotFoundException
    /// rather than returning null.
    /// </summary>
    public Info getInfoById(int key)
    {
        return uniqueIdMap[key];
    }

    public Dictionary<int, List<Info>> getMultiSetIdMap() { return multiSetIdMap; }

    /// <summary>
    /// An unknown set id throws KeyNotFoundException here as well. getMultiSetIdMap allows a
    /// TryGetValue probe instead.
    /// </summary>
    public List<Info> getInfoBySetId(int key)
    {
        return multiSetIdMap[key];
    }

    public void loadFromJson(string jsonString)
    {
        Info[] infoArray = loadFromJsonToArray(jsonString);
        int totalLoadCount = 0;
        foreach (var info in infoArray)
        {
            // Uses assignment, not Add, so a duplicate id overwrites instead of throwing.
            // totalLoadCount still counts both rows.
            uniqueIdMap[info.id]=info;

            List<Info> setIdInfoList = null;
			multiSetIdMap.TryGetValue(info.setId, out setIdInfoList);
			if (setIdInfoList == null)
			{
				setIdInfoList = new List<Info>();
			}
			setIdInfoList.Add(info);
			// Writing the list back is what registers a newly created list; for an existing setId
			// it stores the same reference again. Example: rows with setId 7 loaded as ids 101
			// then 102 leave multiSetIdMap[7] as [101, 102].
			multiSetIdMap[info.setId] = setIdInfoList;
            totalLoadCount++;
        }
        Debug.Log("load " + totalLoadCount + " items from inv equip succeeded.");

    }

    public void loadFromAsset(UnityEngine.Object assetObj)
    {
        // The as-cast yields null both for a null argument and for an object of another type, and
        // Unity's equality also treats a destroyed object as null. In each case the error is
        // logged and the maps stay untouched.
        InvEquipAsset equipAsset = assetObj as InvEquipAsset;
        if (equipAsset != null)
        {
            int totalLoadCount = 0;
            foreach (var assetInfo in equipAsset.infoList)
            {
                Info info;
                assetInfo.toConf(out info);
                uniqueIdMap[info.id]=info;

                List<Info> setIdInfoList = null;
                multiSetIdMap.TryGetValue(info.setId, out setIdInfoList);
                if (setIdInfoList == null)
                {
                    setIdInfoList = new List<Info>();
                }
                setIdInfoList.Add(info);
                multiSetIdMap[info.setId] = setIdInfoList;
                totalLoadCount++;
            }
            Debug.Log("load " + totalLoadCount + " items from inv equip succeeded.");
        }
        else
        {
            Debug.LogError("load configure from asset failed. the asset is null");
        }
    }

    /// <summary>
    /// Uses JsonFx with default settings. If the result is not an Info[], the as-cast returns null
    /// and the foreach in loadFromJson throws.
    /// </summary>
    public Info[] loadFromJsonToArray(string jsonString)
    {
        JsonReaderSettings settings = new JsonReaderSettings();
        JsonReader reader = new JsonReader(jsonString, settings);
        return reader.Deserialize(typeof(Info[])) as Info[];
     
    }

    
}

#endregion
