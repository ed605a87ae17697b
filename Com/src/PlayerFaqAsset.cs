/*
 * A Unity ScriptableObject that stores question entries as a serialized list and copies them to
 * and from PlayerFaqConf.Info one field at a time. Each entry has a condition, a loot id and five
 * numbered groups, each made of a description, a choices string and a maximum choice count.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerFaqAsset : ScriptableObject
{
    public List<Info> infoList = new List<Info>();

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

        /// <summary>
        /// A field added to PlayerFaqConf.Info has to be added here and in toConf too, or it is
        /// silently dropped on the way through the asset.
        /// </summary>
        public Info(PlayerFaqConf.Info info)
        {
            id = info.id;
            condType = info.condType;
            condParam = info.condParam;
            lootId = info.lootId;
            desc1 = info.desc1;
            chooses1 = info.chooses1;
            maxChoose1 = info.maxChoose1;
            desc2 = info.desc2;
            chooses2 = info.chooses2;
            maxChoose2 = info.maxChoose2;
            desc3 = info.desc3;
            chooses3 = info.chooses3;
            maxChoose3 = info.maxChoose3;
            desc4 = info.desc4;
            chooses4 = info.chooses4;
            maxChoose4 = info.maxChoose4;
            desc5 = info.desc5;
            chooses5 = info.chooses5;
            maxChoose5 = info.maxChoose5;
        }

        /// <summary>
        /// Strings are copied as references, and every numeric field keeps its int type, so nothing
        /// is converted.
        /// </summary>
        public void toConf(out PlayerFaqConf.Info info)
        {
            info = new PlayerFaqConf.Info();
            info.id = id;
            info.condType = condType;
            info.condParam = condParam;
            info.lootId = lootId;
            info.desc1 = desc1;
            info.chooses1 = chooses1;
            info.maxChoose1 = maxChoose1;
            info.desc2 = desc2;
            info.chooses2 = chooses2;
            info.maxChoose2 = maxChoose2;
            info.desc3 = desc3;
            info.chooses3 = chooses3;
            info.maxChoose3 = maxChoose3;
            info.desc4 = desc4;
            info.chooses4 = chooses4;
            info.maxChoose4 = maxChoose4;
            info.desc5 = desc5;
            info.chooses5 = chooses5;
            info.maxChoose5 = maxChoose5;
        }

    }

    public void setInfoList(PlayerFaqConf.Info[] infoList)
    {
        // Appends without clearing, so repeated calls duplicate every entry.
        foreach(PlayerFaqConf.Info info in infoList)
        {
            Info assetInfo = new Info(info);
            this.infoList.Add(assetInfo);
        }
    }
}
