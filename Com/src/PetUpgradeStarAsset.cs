/*
 * A Unity ScriptableObject that keeps star values per quality as a serialized list, with copies to
 * and from PetUpgradeStarConf.Info.
 */
using UnityEngine;
using System.Collections.Generic;

public class PetUpgradeStarAsset : ScriptableObject
{
    public List<Info> infoList = new List<Info>();

    [System.Serializable]
    public class Info
    {
        public int quality;
        public double star;

        public Info(PetUpgradeStarConf.Info info)
        {
            quality = info.quality;
            star = info.star;
        }

        public void toConf(out PetUpgradeStarConf.Info info)
        {
            info = new PetUpgradeStarConf.Info();
            info.quality = quality;
            // The cast truncates toward zero, so a stored star of 4.7 becomes 4.
            info.star = (long)star;
        }

    }

    public void setInfoList(PetUpgradeStarConf.Info[] infoList)
    {
        // Appends to the existing list without clearing it, so calling this twice duplicates every
        // entry.
        foreach(PetUpgradeStarConf.Info info in infoList)
        {
            Info assetInfo = new Info(info);
            this.infoList.Add(assetInfo);
        }
    }
}
