/*
 * Persists gem rows in a ScriptableObject; each row has two attribute key and value pairs and a
 * color. setInfoList copies InvGemConf rows in, and InvGemConf.loadFromAsset calls toConf on each
 * stored entry to rebuild runtime rows. Every field is an int on both sides, so nothing changes in
 * the round trip.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InvGemAsset : ScriptableObject
{
    [Serializable]
    public class Info
    {
        public int id;
        public int attrType1; // 属性1键
        public int attrValue1; // 属性1值
        public int attrType2; // 属性2键
        public int attrValue2; // 属性2值
        public int color; // 颜色

        public Info(InvGemConf.Info info)
        {
            id = info.id;
            attrType1 = info.attrType1;
            attrValue1 = info.attrValue1;
            attrType2 = info.attrType2;
            attrValue2 = info.attrValue2;
            color = info.color;
        }

        public void toConf(out InvGemConf.Info info)
        {
            info = new InvGemConf.Info();
            info.id = id;
            info.attrType1 = attrType1;
            info.attrValue1 = attrValue1;
            info.attrType2 = attrType2;
            info.attrValue2 = attrValue2;
            info.color = color;
        }
    }

    public List<Info> infoList = new List<Info>();

    /// <summary>
    /// Appends without clearing, so repeated calls duplicate rows.
    /// </summary>
    public void setInfoList(InvGemConf.Info[] infoList)
    {
        foreach (var info in infoList)
        {
            Info assetInfo = new Info(info);
            this.infoList.Add(assetInfo);
        }
    }
}
