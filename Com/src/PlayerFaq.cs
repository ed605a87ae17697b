using System.Collections.Generic;
using UnityEngine;
using MoeOfLegends;

/// <summary>
/// Triggers the in-game questionnaire: each PlayerFaqConf row names the event that opens it by
/// condType (a finished guide, a reached role level or a rewarded quest) and condParam (the guide
/// id, the level or the quest code). When the event matches a row, the row's id becomes
/// settingMan.triggeredFaqId (kept per player), which shows the questionnaire button on the main
/// interface; answering it sends PlayerFaqRewardRequest with that id as FaqCode.
/// </summary>
public static class PlayerFaq
{
    /// <summary>
    /// PlayerFaqConf.Info.condType values.
    /// </summary>
    private enum CondType
    {
        GUIDE = 1,
        LEVEL = 2,
        QUEST = 3,
    }

    /// <summary>
    /// A player guide (PlayerGuideConf id) has just finished.
    /// </summary>
    public static void checkGuide(int guideId)
    {
        check(CondType.GUIDE, guideId);
    }

    /// <summary>
    /// The role has just reached level.
    /// </summary>
    public static void checkLevel(int level)
    {
        check(CondType.LEVEL, level);
    }

    /// <summary>
    /// The reward of quest questCode has just been taken.
    /// </summary>
    public static void checkQuest(int questCode)
    {
        check(CondType.QUEST, questCode);
    }

    private static void check(CondType condType, int condParam)
    {
        if (Util.confMan == null || Util.settingMan == null)
        {
            return;
        }

        // The lowest id wins when several rows match the same event.
        PlayerFaqConf.Info found = null;
        foreach (KeyValuePair<int, PlayerFaqConf.Info> pair in Util.confMan.playerFaqConf.getUniqueIdMap())
        {
            PlayerFaqConf.Info info = pair.Value;
            if (info.condType == (int)condType && info.condParam == condParam && (found == null || info.id < found.id))
            {
                found = info;
            }
        }
        if (found == null || Util.settingMan.triggeredFaqId == found.id)
        {
            return;
        }

        Util.settingMan.triggeredFaqId = found.id;
        Debug.Log("PlayerFaq triggered: " + found.id);
        if (Util.gameMan != null && Util.gameMan.mainPanel != null && Util.gameMan.mainPanel.iconPanel != null)
        {
            Util.gameMan.mainPanel.iconPanel.updateFunc();
        }
    }
}
