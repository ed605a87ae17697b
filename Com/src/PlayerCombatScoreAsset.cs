/*
 * A Unity ScriptableObject holding combat score reference rows as a serialized list, with copies
 * to and from PlayerCombatScoreConf.Info.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerCombatScoreAsset : ScriptableObject
{
    public List<Info> infoList = new List<Info>();

    [System.Serializable]
    public class Info
    {
        public int roleLevel;
        public int type;
        public string name;
        public double refValue;

        public Info(PlayerCombatScoreConf.Info info)
        {
            roleLevel = info.roleLevel;
            type = info.type;
            name = info.name;
            refValue = info.refValue;
        }

        public void toConf(out PlayerCombatScoreConf.Info info)
        {
            info = new PlayerCombatScoreConf.Info();
            info.roleLevel = roleLevel;
            info.type = type;
            info.name = name;
            // Truncates toward zero, so a stored refValue of 12.9 becomes 12.
            info.refValue = (long)refValue;
        }

    }

    public void setInfoList(PlayerCombatScoreConf.Info[] infoList)
    {
        // Appends without clearing, so repeated calls add duplicate rows.
        foreach(PlayerCombatScoreConf.Info info in infoList)
        {
            Info assetInfo = new Info(info);
            this.infoList.Add(assetInfo);
        }
    }
}
