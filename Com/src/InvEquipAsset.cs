/*
 * Holds equipment configuration rows in a Unity ScriptableObject so they can be saved as an asset
 * and read back later. setInfoList copies each InvEquipConf.Info into a serializable Info and
 * appends it to infoList. InvEquipConf.loadFromAsset later walks infoList and calls toConf on each
 * entry to rebuild the runtime rows. The two copy routines move the same fifteen fields in both
 * directions. A field added to one Info class must be added to both classes and to both copy
 * routines, or it is dropped on the round trip.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InvEquipAsset : ScriptableObject
{
    /// <summary>
    /// Marked Serializable so Unity stores its public int fields inside the asset's infoList.
    /// </summary>
    [Serializable]
    public class Info
    {
        public int id;
        public int slotType; // 装备类型 1武器 2饰品
        public int canRefinement; // 是否可精炼
        public int canDisjoint; // 是否可拆卸
        public int maxStrengthenLevel; // 最大强化等级
        public int numOfGemSlot; // 宝石槽数量
        public int attrType1; // 属性1键
        public int attrValue1; // 属性1值
        public int attrType2; // 属性2键
        public int attrValue2; // 属性2值
        public int attrType3; // 属性3键
        public int attrValue3; // 属性3值
        public int attrType4; // 属性4键
        public int attrValue4; // 属性4值
        public int setId; // 成套id

        public Info(InvEquipConf.Info info)
        {
            id = info.id;
            slotType = info.slotType;
            canRefinement = info.canRefinement;
            canDisjoint = info.canDisjoint;
            maxStrengthenLevel = info.maxStrengthenLevel;
            numOfGemSlot = info.numOfGemSlot;
            attrType1 = info.attrType1;
            attrValue1 = info.attrValue1;
            attrType2 = info.attrType2;
            attrValue2 = info.attrValue2;
            attrType3 = info.attrType3;
            attrValue3 = info.attrValue3;
            attrType4 = info.attrType4;
            attrValue4 = info.attrValue4;
            setId = info.setId;
        }

        /// <summary>
        /// Builds a fresh InvEquipConf.Info on every call, so the returned row shares no object
        /// with this entry.
        /// </summary>
        public void toConf(out InvEquipConf.Info info)
        {
            info = new InvEquipConf.Info();
            info.id = id;
            info.slotType = slotType;
            info.canRefinement = canRefinement;
            info.canDisjoint = canDisjoint;
            info.maxStrengthenLevel = maxStrengthenLevel;
            info.numOfGemSlot = numOfGemSlot;
            info.attrType1 = attrType1;
            info.attrValue1 = attrValue1;
            info.attrType2 = attrType2;
            info.attrValue2 = attrValue2;
            info.attrType3 = attrType3;
            info.attrValue3 = attrValue3;
            info.attrType4 = attrType4;
            info.attrValue4 = attrValue4;
            info.setId = setId;
        }
    }

    /// <summary>
    /// Entries keep the order they were added in, and InvEquipConf reads them back in that same
    /// order.
    /// </summary>
    public List<Info> infoList = new List<Info>();

    /// <summary>
    /// Appends and never clears, so calling it twice with the same array stores every row twice. An
    /// empty array leaves the list unchanged.
    /// </summary>
    public void setInfoList(InvEquipConf.Info[] infoList)
    {
        foreach (var info in infoList)
        {
            Info assetInfo = new Info(info);
            this.infoList.Add(assetInfo);
        }
    }
}
