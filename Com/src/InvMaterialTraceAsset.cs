/*
 * Persists material trace rows in a ScriptableObject. Each row is keyed by an item id and carries
 * a role level, a trace type and its parameter. setInfoList copies InvMaterialTraceConf rows in,
 * and toConf builds a new InvMaterialTraceConf.Info from each entry. All four fields are ints, so
 * they pass through unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InvMaterialTraceAsset : ScriptableObject
{
    [Serializable]
    public class Info
    {
        /// <summary>
        /// This table uses invId rather than id as its first field.
        /// </summary>
        public int invId;
        public int roleLevel; //角色等级
        public int traceType; //寻找路径参数类型：1：需要战斗，2.商店购买 3.可摧毁物 4.家园种植  5.家园 完成 只有一个 invid 可以使用 6.家园 完成  多个 invid 表示一个 格挡策略  7.其他获得途径 文本提示
        public int traceParam; //寻找路径参数param

        public Info(InvMaterialTraceConf.Info info)
        {
            invId = info.invId;
            roleLevel = info.roleLevel;
            traceType = info.traceType;
            traceParam = info.traceParam;
        }

        public void toConf(out InvMaterialTraceConf.Info info)
        {
            info = new InvMaterialTraceConf.Info();
            info.invId = invId;
            info.roleLevel = roleLevel;
            info.traceType = traceType;
            info.traceParam = traceParam;
        }
    }

    public List<Info> infoList = new List<Info>();

    /// <summary>
    /// Appends to existing entries; an empty array adds nothing.
    /// </summary>
    public void setInfoList(InvMaterialTraceConf.Info[] infoList)
    {
        foreach (var info in infoList)
        {
            Info assetInfo = new Info(info);
            this.infoList.Add(assetInfo);
        }
    }
}
