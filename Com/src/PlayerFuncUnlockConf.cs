/*
 * Keeps function unlock entries in a dictionary keyed by funcId. A JSON array or a
 * PlayerFuncUnlockAsset fills the same uniqueFuncIdMap, and both paths overwrite entries with a
 * matching funcId. Neither path removes keys that a later source leaves out. The unlock
 * requirements and icon animation values are stored exactly as given.
 */
using UnityEngine;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;

public class PlayerFuncUnlockConf
{
    [System.Serializable]
    public class Info
    {
        public int funcId;
        public int requireRoleLevel;
        public int requireQuestId;
        public int hasIconAnim;
        public string iconSpriteName;
        public float iconBeginX;
        public float iconBeginY;
        public float iconEndX;
        public float iconEndY;
        public string iconEndFXName;
        public int needPlayFuncBarAnim;

    }

    protected Dictionary<int, Info> uniqueFuncIdMap = new Dictionary<int, Info>();

    public Dictionary<int, Info> getUniqueFuncIdMap()
    {
        return uniqueFuncIdMap;
    }

    public Info getInfoByFuncId(int key)
    {
        // Throws KeyNotFoundException for a funcId that has no entry.
        return uniqueFuncIdMap[key];
    }

    public void loadFromJson(string jsonString)
    {
        Info[] array = loadFromJsonToArray(jsonString);
        int loadItemCount = 0;
        foreach (Info info in array)
        {
            // Example: two entries with funcId 7 leave only the second one in the map, while the
            // log reports 2 items.
            uniqueFuncIdMap[info.funcId] = info;
            loadItemCount++;
        }
        Debug.Log("load " + loadItemCount + " items from player funcUnlock succeeded.");
    }

	
    public void loadFromAsset(Object assetObj)
    {
        PlayerFuncUnlockAsset asset = assetObj as PlayerFuncUnlockAsset;
        if (null!= asset)
        {
            int loadItemCount = 0;
            foreach (PlayerFuncUnlockAsset.Info assetInfo in asset.infoList)
            {
                Info info = null;
                assetInfo.toConf(out info);

                // Same last-one-wins rule as the JSON path, applied after the conversion by
                // toConf.
                uniqueFuncIdMap[info.funcId] = info;
                loadItemCount++;
            }
            Debug.Log("load " + loadItemCount + " items from player funcUnlock succeeded.");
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
        // Deserializes the whole string into a new array without touching uniqueFuncIdMap, so it
        // can also be called on its own.
        return reader.Deserialize(typeof(Info[])) as Info[];
    }
}
