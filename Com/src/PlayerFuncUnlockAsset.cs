/*
 * A Unity ScriptableObject holding function unlock entries as a serialized list. Entries are
 * copied field for field to and from PlayerFuncUnlockConf.Info.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerFuncUnlockAsset : ScriptableObject
{
    public List<Info> infoList = new List<Info>();

    [System.Serializable]
    public class Info
    {
        public int funcId;
        public int requireRoleLevel;
        public int requireQuestId;
        public int hasIconAnim;
        public string iconSpriteName;
        public float iconBeginX;
        public float iconBeginY;
        public float iconEndX;
        public float iconEndY;
        public string iconEndFXName;
        public int needPlayFuncBarAnim;

        /// <summary>
        /// The float icon coordinates are copied unchanged, since both sides declare float.
        /// </summary>
        public Info(PlayerFuncUnlockConf.Info info)
        {
            funcId = info.funcId;
            requireRoleLevel = info.requireRoleLevel;
            requireQuestId = info.requireQuestId;
            hasIconAnim = info.hasIconAnim;
            iconSpriteName = info.iconSpriteName;
            iconBeginX = info.iconBeginX;
            iconBeginY = info.iconBeginY;
            iconEndX = info.iconEndX;
            iconEndY = info.iconEndY;
            iconEndFXName = info.iconEndFXName;
            needPlayFuncBarAnim = info.needPlayFuncBarAnim;
        }

        /// <summary>
        /// Builds a new Conf Info on every call, so changing the result does not touch this asset
        /// entry.
        /// </summary>
        public void toConf(out PlayerFuncUnlockConf.Info info)
        {
            info = new PlayerFuncUnlockConf.Info();
            info.funcId = funcId;
            info.requireRoleLevel = requireRoleLevel;
            info.requireQuestId = requireQuestId;
            info.hasIconAnim = hasIconAnim;
            info.iconSpriteName = iconSpriteName;
            info.iconBeginX = iconBeginX;
            info.iconBeginY = iconBeginY;
            info.iconEndX = iconEndX;
            info.iconEndY = iconEndY;
            info.iconEndFXName = iconEndFXName;
            info.needPlayFuncBarAnim = needPlayFuncBarAnim;
        }

    }

    public void setInfoList(PlayerFuncUnlockConf.Info[] infoList)
    {
        // Appends without clearing, so calling this again adds a duplicate of each entry.
        foreach(PlayerFuncUnlockConf.Info info in infoList)
        {
            Info assetInfo = new Info(info);
            this.infoList.Add(assetInfo);
        }
    }
}
