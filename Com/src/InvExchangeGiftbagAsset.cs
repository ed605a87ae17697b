/*
 * Stores exchange gift bag rows in a ScriptableObject asset. Each row has a string id, begin and
 * end time strings, and five item id and count pairs. setInfoList copies each
 * InvExchangeGiftbagConf.Info in, and InvExchangeGiftbagConf.loadFromAsset calls toConf to turn
 * each stored entry back into a runtime row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InvExchangeGiftbagAsset : ScriptableObject
{
    [Serializable]
    public class Info
    {
        public string id;
        public string beginTime;
        public string endTime;
        public int invId1;
        /// <summary>
        /// Counts are held as double here while the runtime row uses long. The constructor widens
        /// them implicitly and toConf casts them back.
        /// </summary>
        public double invCount1;
        public int invId2;
        public double invCount2;
        public int invId3;
        public double invCount3;
        public int invId4;
        public double invCount4;
        public int invId5;
        public double invCount5;

        public Info(InvExchangeGiftbagConf.Info info)
        {
            id = info.id;
            beginTime = info.beginTime;
            endTime = info.endTime;
            invId1 = info.invId1;
            invCount1 = info.invCount1;
            invId2 = info.invId2;
            invCount2 = info.invCount2;
            invId3 = info.invId3;
            invCount3 = info.invCount3;
            invId4 = info.invId4;
            invCount4 = info.invCount4;
            invId5 = info.invId5;
            invCount5 = info.invCount5;
        }

        public void toConf(out InvExchangeGiftbagConf.Info info)
        {
            info = new InvExchangeGiftbagConf.Info();
            info.id = id;
            info.beginTime = beginTime;
            info.endTime = endTime;
            info.invId1 = invId1;
            // The long cast truncates toward zero, so a stored 3.0 comes back as 3 and an edited
            // 2.9 as 2. Whole counts up to 2^53 survive the double intact.
            info.invCount1 = (long)invCount1;
            info.invId2 = invId2;
            info.invCount2 = (long)invCount2;
            info.invId3 = invId3;
            info.invCount3 = (long)invCount3;
            info.invId4 = invId4;
            info.invCount4 = (long)invCount4;
            info.invId5 = invId5;
            info.invCount5 = (long)invCount5;
        }
    }

    public List<Info> infoList = new List<Info>();

    /// <summary>
    /// Appends without clearing, so repeated calls duplicate rows.
    /// </summary>
    public void setInfoList(InvExchangeGiftbagConf.Info[] infoList)
    {
        foreach (var info in infoList)
        {
            Info assetInfo = new Info(info);
            this.infoList.Add(assetInfo);
        }
    }
}
