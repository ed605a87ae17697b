/*
 * Stores pet upgrade star costs in a dictionary keyed by the pair of pet type and quality. Records
 * come either from a JSON array, through loadFromJsonToArray, or from a PetUpgradeAsset whose
 * entries are converted with toConf. Both loaders write into the same joinMap without clearing it,
 * so repeated loads merge, and a later record with the same pair replaces the earlier one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;

public class PetUpgradeConf
{
    /// <summary>
    /// Composite key. The nested comparer lets two separate instances with equal petType and
    /// quality find the same dictionary entry.
    /// </summary>
    public class JoinKey
    {
        public class EqualityComparer : IEqualityComparer<JoinKey>
        {
            public bool Equals(JoinKey l, JoinKey r)
            {
                return l.petType == r.petType
                    && l.quality == r.quality;
            }

            public int GetHashCode(JoinKey l)
            {
                return HashHelper.GetHashCode(l.petType, l.quality);
            }
        }

        public JoinKey(int petType, int quality)
        {
            this.petType = petType;
            this.quality = quality;
        }
        
        /// <summary>
        /// These fields are public and mutable. Changing one on a key already stored in joinMap
        /// leaves the entry filed under its old hash.
        /// </summary>
        public int petType;
        public int quality;
    }

    [System.Serializable]
    public class Info
    {
        public int petType;
        public int quality;
        public long costStars;

    }

    /// <summary>
    /// Without this comparer the dictionary would compare keys by reference, and a freshly built
    /// JoinKey would never match a stored one.
    /// </summary>
    protected Dictionary<JoinKey, Info> joinMap = new Dictionary<JoinKey, Info>(new JoinKey.EqualityComparer());

    public Dictionary<JoinKey, Info> getJoinMap()
    {
        return joinMap;
    }

    public Info getInfoByJoin(JoinKey key)
    {
        // Throws KeyNotFoundException when the pair was never loaded.
        return joinMap[key];
    }

    public void loadFromJson(string jsonString)
    {
        Info[] array = loadFromJsonToArray(jsonString);
        int loadItemCount = 0;
        foreach (Info info in array)
        {
            JoinKey key = new JoinKey(info.petType, info.quality);
            // Example: two records with petType 3 and quality 2 leave one entry holding the second
            // record, while loadItemCount still reports 2.
            joinMap[key] = info;
            loadItemCount++;
        }
        Debug.Log("load " + loadItemCount + " items from pet upgrade succeeded.");
    }

	
    public void loadFromAsset(Object assetObj)
    {
        PetUpgradeAsset asset = assetObj as PetUpgradeAsset;
        if (null!= asset)
        {
            int loadItemCount = 0;
            foreach (PetUpgradeAsset.Info assetInfo in asset.infoList)
            {
                Info info = null;
                assetInfo.toConf(out info);

                JoinKey key = new JoinKey(info.petType, info.quality);
                joinMap[key] = info;
                loadItemCount++;
            }
            Debug.Log("load " + loadItemCount + " items from pet upgrade succeeded.");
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
        // The as cast yields null if the result is not an Info[], and the foreach in loadFromJson
        // would then throw.
        return reader.Deserialize(typeof(Info[])) as Info[];
    }
}
