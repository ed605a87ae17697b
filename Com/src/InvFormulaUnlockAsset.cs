/*
 * Persists formula unlock rows in a ScriptableObject; each row is an id with a class bit mask and
 * a level. setInfoList copies InvFormulaUnlockConf rows in, and toConf rebuilds them for
 * InvFormulaUnlockConf.loadFromAsset. All three fields are ints on both sides, so the round trip
 * is exact.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InvFormulaUnlockAsset : ScriptableObject
{
    [Serializable]
    public class Info
    {
        public int id;
        public int requireClazzMask; // 需要职业(按位)
        public int requireLevel; // 需要等级

        public Info(InvFormulaUnlockConf.Info info)
        {
            id = info.id;
            requireClazzMask = info.requireClazzMask;
            requireLevel = info.requireLevel;
        }

        public void toConf(out InvFormulaUnlockConf.Info info)
        {
            info = new InvFormulaUnlockConf.Info();
            info.id = id;
            info.requireClazzMask = requireClazzMask;
            info.requireLevel = requireLevel;
        }
    }

    public List<Info> infoList = new List<Info>();

    /// <summary>
    /// Appends, so repeated calls store rows twice.
    /// </summary>
    public void setInfoList(InvFormulaUnlockConf.Info[] infoList)
    {
        foreach (var info in infoList)
        {
            Info assetInfo = new Info(info);
            this.infoList.Add(assetInfo);
        }
    }
}
