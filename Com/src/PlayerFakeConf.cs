/*
 * Indexes fake player entries both by id and by partyId, each in its own one-entry-per-key
 * dictionary. Either a JSON array or a PlayerFakeAsset feeds both maps in the same pass, so both
 * maps point to the same Info objects. The maps are never cleared, so later loads overwrite
 * matching keys and keep the rest.
 */
using UnityEngine;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;

public class PlayerFakeConf
{
    [System.Serializable]
    public class Info
    {
        public int id;
        public string name;
        public int level;
        public int resId;
        public int partyId;

    }

    protected Dictionary<int, Info> uniqueIdMap = new Dictionary<int, Info>();
    protected Dictionary<int, Info> uniquePartyIdMap = new Dictionary<int, Info>();

    public Dictionary<int, Info> getUniqueIdMap()
    {
        return uniqueIdMap;
    }

    public Info getInfoById(int key)
    {
        // Throws KeyNotFoundException for an unknown id.
        return uniqueIdMap[key];
    }
    public Dictionary<int, Info> getUniquePartyIdMap()
    {
        return uniquePartyIdMap;
    }

    public Info getInfoByPartyId(int key)
    {
        // Throws KeyNotFoundException for an unknown partyId.
        return uniquePartyIdMap[key];
    }

    public void loadFromJson(string jsonString)
    {
        Info[] array = loadFromJsonToArray(jsonString);
        int loadItemCount = 0;
        foreach (Info info in array)
        {
            uniqueIdMap[info.id] = info;
            // Example: ids 1 and 2 that both have partyId 5 stay as two entries in uniqueIdMap,
            // but uniquePartyIdMap[5] ends up holding only the entry with id 2.
            uniquePartyIdMap[info.partyId] = info;
            loadItemCount++;
        }
        Debug.Log("load " + loadItemCount + " items from player fake succeeded.");
    }

	
    public void loadFromAsset(Object assetObj)
    {
        PlayerFakeAsset asset = assetObj as PlayerFakeAsset;
        if (null!= asset)
        {
            int loadItemCount = 0;
            foreach (PlayerFakeAsset.Info assetInfo in asset.infoList)
            {
                Info info = null;
                assetInfo.toConf(out info);

                uniqueIdMap[info.id] = info;
                // Same overwrite rule as the JSON path: the last entry with a given partyId wins.
                uniquePartyIdMap[info.partyId] = info;
                loadItemCount++;
            }
            Debug.Log("load " + loadItemCount + " items from player fake succeeded.");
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
