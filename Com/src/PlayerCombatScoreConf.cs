/*
 * Indexes combat score rows two ways at once, grouping them into lists by roleLevel and by type. A
 * JSON array or a PlayerCombatScoreAsset feeds the same two maps. Every row is added to exactly
 * one list in each map, so both maps share the same Info objects. Nothing is cleared between
 * loads, so loading the same data twice doubles every list.
 */
using UnityEngine;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;

public class PlayerCombatScoreConf
{
    [System.Serializable]
    public class Info
    {
        public int roleLevel;
        public int type;
        public string name;
        public long refValue;

    }

    protected Dictionary<int,List<Info>> multiRoleLevelMap = new Dictionary<int,List<Info>>();
    protected Dictionary<int,List<Info>> multiTypeMap = new Dictionary<int,List<Info>>();

    public Dictionary<int,List<Info>> getMultiRoleLevelMap()
    {
        return multiRoleLevelMap;
    }

    public List<Info> getInfoByRoleLevel(int key)
    {
        // Throws KeyNotFoundException if no row had this roleLevel; otherwise returns the live
        // list, not a copy.
        return multiRoleLevelMap[key];
    }

    public Dictionary<int,List<Info>> getMultiTypeMap()
    {
        return multiTypeMap;
    }

    public List<Info> getInfoByType(int key)
    {
        return multiTypeMap[key];
    }

    public void loadFromJson(string jsonString)
    {
        Info[] array = loadFromJsonToArray(jsonString);
        int loadItemCount = 0;
        foreach (Info info in array)
        {
            List<Info> tempList1 = null;
            // TryGetValue leaves tempList1 null when the key is absent, which triggers creating a
            // new list.
            multiRoleLevelMap.TryGetValue(info.roleLevel, out tempList1);
            if (null == tempList1)
            {
                tempList1 = new List<Info>();
            }
            tempList1.Add(info);
            // The write-back only matters for a new list; an existing one was already modified in
            // place.
            multiRoleLevelMap[info.roleLevel] = tempList1;
            List<Info> tempList2 = null;
            multiTypeMap.TryGetValue(info.type, out tempList2);
            if (null == tempList2)
            {
                tempList2 = new List<Info>();
            }
            tempList2.Add(info);
            // Example: rows (roleLevel 10, type 1) and (10, 2) give multiRoleLevelMap[10] two
            // entries, while multiTypeMap[1] and multiTypeMap[2] hold one each.
            multiTypeMap[info.type] = tempList2;
            loadItemCount++;
        }
        Debug.Log("load " + loadItemCount + " items from player combatScore succeeded.");
    }

	
    public void loadFromAsset(Object assetObj)
    {
        PlayerCombatScoreAsset asset = assetObj as PlayerCombatScoreAsset;
        if (null!= asset)
        {
            int loadItemCount = 0;
            foreach (PlayerCombatScoreAsset.Info assetInfo in asset.infoList)
            {
                Info info = null;
                // toConf has already truncated the double refValue to a long before the row is
                // indexed.
                assetInfo.toConf(out info);

                List<Info> tempList1 = null;
                multiRoleLevelMap.TryGetValue(info.roleLevel, out tempList1);
                if (null == tempList1)
                {
                    tempList1 = new List<Info>();
                }
                tempList1.Add(info);
                multiRoleLevelMap[info.roleLevel] = tempList1;
                List<Info> tempList2 = null;
                multiTypeMap.TryGetValue(info.type, out tempList2);
                if (null == tempList2)
                {
                    tempList2 = new List<Info>();
                }
                tempList2.Add(info);
                multiTypeMap[info.type] = tempList2;
                loadItemCount++;
            }
            Debug.Log("load " + loadItemCount + " items from player combatScore succeeded.");
        }
        else
        {
            Debug.LogError("load configure from asset failed. the asset is null");
        }
    }

    public Info[] loadFromJsonToArray(string jsonString)
    {
        JsonReaderSettings settings = new JsonReaderSettings();
        JsonReader reader = new JsonReader(jsonString, settings);
        return reader.Deserialize(typeof(Info[])) as Info[];
    }
}
