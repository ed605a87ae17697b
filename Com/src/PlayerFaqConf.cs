/*
 * Keeps question entries in one dictionary keyed by id. Entries come from a JSON array or from a
 * PlayerFaqAsset, and both paths write into the same uniqueIdMap without clearing it, so loading
 * again merges with what is already there. The five desc, chooses and maxChoose groups are stored
 * as given, and nothing here parses the choices strings.
 */
using UnityEngine;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;

public class PlayerFaqConf
{
    [System.Serializable]
    public class Info
    {
        public int id;
        public int condType;
        public int condParam;
        public int lootId;
        public string desc1;
        public string chooses1;
        public int maxChoose1;
        public string desc2;
        public string chooses2;
        public int maxChoose2;
        public string desc3;
        public string chooses3;
        public int maxChoose3;
        public string desc4;
        public string chooses4;
        public int maxChoose4;
        public string desc5;
        public string chooses5;
        public int maxChoose5;

    }

    protected Dictionary<int, Info> uniqueIdMap = new Dictionary<int, Info>();

    public Dictionary<int, Info> getUniqueIdMap()
    {
        return uniqueIdMap;
    }

    public Info getInfoById(int key)
    {
        // Throws KeyNotFoundException for an id that was never loaded.
        return uniqueIdMap[key];
    }

    public void loadFromJson(string jsonString)
    {
        Info[] array = loadFromJsonToArray(jsonString);
        int loadItemCount = 0;
        foreach (Info info in array)
        {
            // A duplicate id replaces the earlier entry, yet loadItemCount counts both, so the
            // logged number can exceed the map size.
            uniqueIdMap[info.id] = info;
            loadItemCount++;
        }
        Debug.Log("load " + loadItemCount + " items from player faq succeeded.");
    }

	
    public void loadFromAsset(Object assetObj)
    {
        PlayerFaqAsset asset = assetObj as PlayerFaqAsset;
        if (null!= asset)
        {
            int loadItemCount = 0;
            foreach (PlayerFaqAsset.Info assetInfo in asset.infoList)
            {
                Info info = null;
                assetInfo.toConf(out info);

                // Same last-one-wins rule as the JSON path.
                uniqueIdMap[info.id] = info;
                loadItemCount++;
            }
            Debug.Log("load " + loadItemCount + " items from player faq succeeded.");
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
        // JSON members are matched onto the public fields of Info; a group missing from the JSON
        // keeps the field defaults of null or 0.
        return reader.Deserialize(typeof(Info[])) as Info[];
    }
}
