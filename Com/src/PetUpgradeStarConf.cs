/*
 * Holds the star value for each quality in a dictionary keyed by quality alone. Records load
 * either from a JSON array or from a PetUpgradeStarAsset, and both paths write into the same
 * uniqueQualityMap without clearing it. Repeated loads therefore merge.
 */
using UnityEngine;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;

public class PetUpgradeStarConf
{
    [System.Serializable]
    public class Info
    {
        public int quality;
        public long star;

    }

    protected Dictionary<int, Info> uniqueQualityMap = new Dictionary<int, Info>();

    public Dictionary<int, Info> getUniqueQualityMap()
    {
        return uniqueQualityMap;
    }

    public Info getInfoByQuality(int key)
    {
        // Throws KeyNotFoundException for a quality that was never loaded.
        return uniqueQualityMap[key];
    }

    public void loadFromJson(string jsonString)
    {
        Info[] array = loadFromJsonToArray(jsonString);
        int loadItemCount = 0;
        foreach (Info info in array)
        {
            // If two records share a quality, the later one wins; the logged count still includes
            // both.
            uniqueQualityMap[info.quality] = info;
            loadItemCount++;
        }
        Debug.Log("load " + loadItemCount + " items from pet upgradeStar succeeded.");
    }

	
    public void loadFromAsset(Object assetObj)
    {
        PetUpgradeStarAsset asset = assetObj as PetUpgradeStarAsset;
        if (null!= asset)
        {
            int loadItemCount = 0;
            foreach (PetUpgradeStarAsset.Info assetInfo in asset.infoList)
            {
                Info info = null;
                assetInfo.toConf(out info);

                // toConf has already truncated the asset's double star to a long.
                uniqueQualityMap[info.quality] = info;
                loadItemCount++;
            }
            Debug.Log("load " + loadItemCount + " items from pet upgradeStar succeeded.");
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
        // With default reader settings, each JSON object's members are matched onto the public
        // fields of Info.
        return reader.Deserialize(typeof(Info[])) as Info[];
    }
}
