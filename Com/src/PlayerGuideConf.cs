/*
 * Keeps guide step entries in one dictionary keyed by id. A JSON array or a PlayerGuideAsset feeds
 * the same uniqueIdMap, and neither path clears it, so a later load overwrites matching ids and
 * keeps the others. Fields such as preId, postId and restoreId hold ids of other entries, but
 * nothing here checks that those ids exist in the map.
 */
using UnityEngine;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;

public class PlayerGuideConf
{
    [System.Serializable]
    public class Info
    {
        public int id;
        public int beginRoleLevel;
        public int endRoleLevel;
        public int beginQuestId;
        public int endQuestId;
        public int preId;
        public int postId;
        public int restoreId;
        public int isCloseUIWithRestore;
        public int panelDepth;
        public int type;
        public string param1;
        public string param2;
        public int triggerCondType;
        public int triggerCondParam1;
        public int triggerCondParam2;
        public string triggerCondParam3;
        public string triggerCondParam4;
        public int finishCondType;
        public int finishCondParam1;
        public int finishCondParam2;
        public string finishCondParam3;
        public string finishCondParam4;

    }

    protected Dictionary<int, Info> uniqueIdMap = new Dictionary<int, Info>();

    public Dictionary<int, Info> getUniqueIdMap()
    {
        return uniqueIdMap;
    }

    public Info getInfoById(int key)
    {
        // Throws KeyNotFoundException for an id that was never loaded, which includes an id taken
        // from another entry's link fields.
        return uniqueIdMap[key];
    }

    public void loadFromJson(string jsonString)
    {
        Info[] array = loadFromJsonToArray(jsonString);
        int loadItemCount = 0;
        foreach (Info info in array)
        {
            // A duplicate id keeps only the later entry, while loadItemCount still counts both.
            uniqueIdMap[info.id] = info;
            loadItemCount++;
        }
        Debug.Log("load " + loadItemCount + " items from player guide succeeded.");
    }

	
    public void loadFromAsset(Object assetObj)
    {
        PlayerGuideAsset asset = assetObj as PlayerGuideAsset;
        if (null!= asset)
        {
            int loadItemCount = 0;
            foreach (PlayerGuideAsset.Info assetInfo in asset.infoList)
            {
                Info info = null;
                assetInfo.toConf(out info);

                // Same overwrite rule as the JSON path.
                uniqueIdMap[info.id] = info;
                loadItemCount++;
            }
            Debug.Log("load " + loadItemCount + " items from player guide succeeded.");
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
        // Returns null when the reader's result is not an Info[]; the caller loadFromJson does not
        // check for null before iterating.
        return reader.Deserialize(typeof(Info[])) as Info[];
    }
}
