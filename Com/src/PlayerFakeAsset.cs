/*
 * A Unity ScriptableObject storing fake player entries as a serialized list, with field-for-field
 * copies to and from PlayerFakeConf.Info.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerFakeAsset : ScriptableObject
{
    public List<Info> infoList = new List<Info>();

    [System.Serializable]
    public class Info
    {
        public int id;
        public string name;
        public int level;
        public int resId;
        public int partyId;

        public Info(PlayerFakeConf.Info info)
        {
            id = info.id;
            name = info.name;
            level = info.level;
            resId = info.resId;
            partyId = info.partyId;
        }

        /// <summary>
        /// Every field has the same type on both sides, so no value changes in the copy.
        /// </summary>
        public void toConf(out PlayerFakeConf.Info info)
        {
            info = new PlayerFakeConf.Info();
            info.id = id;
            info.name = name;
            info.level = level;
            info.resId = resId;
            info.partyId = partyId;
        }

    }

    public void setInfoList(PlayerFakeConf.Info[] infoList)
    {
        // Appends without clearing, so each call adds a further copy of every entry.
        foreach(PlayerFakeConf.Info info in infoList)
        {
            Info assetInfo = new Info(info);
            this.infoList.Add(assetInfo);
        }
    }
}
