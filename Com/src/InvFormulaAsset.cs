/*
 * Persists formula rows in a ScriptableObject. Each row has a result item, up to four material
 * item and count pairs, and a price. setInfoList copies InvFormulaConf rows into serializable
 * entries, and InvFormulaConf.loadFromAsset converts them back with toConf. Only price changes
 * type on the way: it is long in the runtime row and double here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InvFormulaAsset : ScriptableObject
{
    [Serializable]
    public class Info
    {
        public int id;
        public int clazz; // 类型
        public int finalInvCode; // 生产物品
        public int mtrlInvCode1; // 物品1
        public int mtrlCount1; // 物品数量1
        public int mtrlInvCode2; // 物品2
        public int mtrlCount2; // 物品数量2
        public int mtrlInvCode3; // 物品3
        public int mtrlCount3; // 物品数量3
        public int mtrlInvCode4; // 物品4
        public int mtrlCount4; // 物品数量4
        /// <summary>
        /// Widened from long in the constructor, so whole prices up to 2^53 are exact.
        /// </summary>
        public double price; // 制作费用

        /// <summary>
        /// Copies all twelve fields; every one except price is assigned unchanged.
        /// </summary>
        public Info(InvFormulaConf.Info info)
        {
            id = info.id;
            clazz = info.clazz;
            finalInvCode = info.finalInvCode;
            mtrlInvCode1 = info.mtrlInvCode1;
            mtrlCount1 = info.mtrlCount1;
            mtrlInvCode2 = info.mtrlInvCode2;
            mtrlCount2 = info.mtrlCount2;
            mtrlInvCode3 = info.mtrlInvCode3;
            mtrlCount3 = info.mtrlCount3;
            mtrlInvCode4 = info.mtrlInvCode4;
            mtrlCount4 = info.mtrlCount4;
            price = info.price;
        }

        public void toConf(out InvFormulaConf.Info info)
        {
            info = new InvFormulaConf.Info();
            info.id = id;
            info.clazz = clazz;
            info.finalInvCode = finalInvCode;
            info.mtrlInvCode1 = mtrlInvCode1;
            info.mtrlCount1 = mtrlCount1;
            info.mtrlInvCode2 = mtrlInvCode2;
            info.mtrlCount2 = mtrlCount2;
            info.mtrlInvCode3 = mtrlInvCode3;
            info.mtrlCount3 = mtrlCount3;
            info.mtrlInvCode4 = mtrlInvCode4;
            info.mtrlCount4 = mtrlCount4;
            // Truncates toward zero: a price of 150.0 returns as 150, and a hand-edited 149.7 as
            // 149.
            info.price = (long)price;
        }
    }

    public List<Info> infoList = new List<Info>();

    /// <summary>
    /// Appends to whatever the list already holds.
    /// </summary>
    public void setInfoList(InvFormulaConf.Info[] infoList)
    {
        foreach (var info in infoList)
        {
            Info assetInfo = new Info(info);
            this.infoList.Add(assetInfo);
        }
    }
}
