/*
 * A Unity ScriptableObject storing guide step entries as a serialized list, with copies to and
 * from PlayerGuideConf.Info. Each entry carries its role level and quest id ranges, links to other
 * steps through preId, postId and restoreId, a panel depth, a type with two string parameters, and
 * a trigger condition and a finish condition, each with four parameters.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerGuideAsset : ScriptableObject
{
    public List<Info> infoList = new List<Info>();

    [System.Serializable]
    public class Info
    {
        public int id;
        public int beginRoleLevel;
        public int endRoleLevel;
        public int beginQuestId;
        public int endQuestId;
        public int preId;
        public int postId;
        public int restoreId;
        public int isCloseUIWithRestore;
        public int panelDepth;
        public int type;
        public string param1;
        public string param2;
        public int triggerCondType;
        public int triggerCondParam1;
        public int triggerCondParam2;
        public string triggerCondParam3;
        public string triggerCondParam4;
        public int finishCondType;
        public int finishCondParam1;
        public int finishCondParam2;
        public string finishCondParam3;
        public string finishCondParam4;

        /// <summary>
        /// The fields are copied one by one in declaration order. Every type matches the Conf side,
        /// so no value is converted or truncated.
        /// </summary>
        public Info(PlayerGuideConf.Info info)
        {
            id = info.id;
            beginRoleLevel = info.beginRoleLevel;
            endRoleLevel = info.endRoleLevel;
            beginQuestId = info.beginQuestId;
            endQuestId = info.endQuestId;
            preId = info.preId;
            postId = info.postId;
            restoreId = info.restoreId;
            isCloseUIWithRestore = info.isCloseUIWithRestore;
            panelDepth = info.panelDepth;
            type = info.type;
            param1 = info.param1;
            param2 = info.param2;
            triggerCondType = info.triggerCondType;
            triggerCondParam1 = info.triggerCondParam1;
            triggerCondParam2 = info.triggerCondParam2;
            triggerCondParam3 = info.triggerCondParam3;
            triggerCondParam4 = info.triggerCondParam4;
            finishCondType = info.finishCondType;
            finishCondParam1 = info.finishCondParam1;
            finishCondParam2 = info.finishCondParam2;
            finishCondParam3 = info.finishCondParam3;
            finishCondParam4 = info.finishCondParam4;
        }

        /// <summary>
        /// A field added to PlayerGuideConf.Info has to be added to this class, the constructor and
        /// this method, or its value is lost on a trip through the asset.
        /// </summary>
        public void toConf(out PlayerGuideConf.Info info)
        {
            info = new PlayerGuideConf.Info();
            info.id = id;
            info.beginRoleLevel = beginRoleLevel;
            info.endRoleLevel = endRoleLevel;
            info.beginQuestId = beginQuestId;
            info.endQuestId = endQuestId;
            info.preId = preId;
            info.postId = postId;
            info.restoreId = restoreId;
            info.isCloseUIWithRestore = isCloseUIWithRestore;
            info.panelDepth = panelDepth;
            info.type = type;
            info.param1 = param1;
            info.param2 = param2;
            info.triggerCondType = triggerCondType;
            info.triggerCondParam1 = triggerCondParam1;
            info.triggerCondParam2 = triggerCondParam2;
            info.triggerCondParam3 = triggerCondParam3;
            info.triggerCondParam4 = triggerCondParam4;
            info.finishCondType = finishCondType;
            info.finishCondParam1 = finishCondParam1;
            info.finishCondParam2 = finishCondParam2;
            info.finishCondParam3 = finishCondParam3;
            info.finishCondParam4 = finishCondParam4;
        }

    }

    public void setInfoList(PlayerGuideConf.Info[] infoList)
    {
        // Appends to whatever the list already holds, so calling this twice stores each step
        // twice.
        foreach(PlayerGuideConf.Info info in infoList)
        {
            Info assetInfo = new Info(info);
            this.infoList.Add(assetInfo);
        }
    }
}
