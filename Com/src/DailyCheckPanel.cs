/*
 * Lists the role's daily quests as rows cloned from a template, showing each one's progress and a
 * claim button once its goal is met. Setup wires the close button, the tab strip and a QUEST_NTF
 * handler. starting builds the list, and every quest notification rebuilds it from scratch out of
 * the game manager's quest table and the quest config. Claiming only sends a request, so the rows
 * change when the next notification arrives.
 */
using UnityEngine;
using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

/// <summary>
/// Daily quest panel: each daily quest of the role with its progress, and for a finished one the
/// button that takes its reward (the server then takes the quest away). The tabs lead to the
/// achievement, bounty and main quest panels; tab 0 is this panel.
/// </summary>
public sealed class DailyCheckPanel : NGUIExtraWidget
{
    /// <summary>
    /// Indexed by the tab index, so it needs one entry per tab in the order the tab strip holds
    /// them; the null at index 0 makes picking this panel's own tab open nothing.
    /// </summary>
    static readonly string[] tabWidgets = { null, "panel_achievement", "panel_quest_wanted", "panel_main_task_track" };

    #region Protected interface
    protected override void initialize()
    {
        base.initialize();

        closeBtn.clickCallbacks.Add(onBtnCloseClicked);
        funcTab.onTabChangeE += onTabFunctionChanged;

        // terminate must remove this handler with the same ids, callback and deserializer, or the
        // handler stays registered after the panel is gone.
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_NTF, this.onQuestNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<QuestNotify>().deserialize);
    }

    protected override void starting()
    {
        base.starting();
        refreshQuests();
    }

    protected override void terminate()
    {
        // The game manager or its message manager may already be gone when the panel is torn down,
        // so removal is skipped then.
        if (Util.gameMan != null && Util.gameMan.msgMan != null)
            Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_NTF, this.onQuestNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<QuestNotify>().deserialize, true);
        base.terminate();
    }
    #endregion

    #region Private interface
    void refreshQuests()
    {
        // Clears every row of the previous build so that each refresh shows only the current quest
        // table.
        foreach (Transform item in questGrid.transform)
            Destroy(item.gameObject);

        foreach (var quest in Util.gameMan.quest.quests.Values)
        {
            var info = Util.confMan.questBaseConf.getInfoById(quest.QuestCode);
            if (info.type != (int)MOLQuest.QuestType.DAILY)
                continue;

            // The clone copies the template's active state, which is why the row is switched on
            // below.
            Transform itemTr = ((GameObject)Object.Instantiate(questItemTemplate)).transform;
            itemTr.parent = questGrid.transform;
            // Reparenting keeps the world scale, so the local scale is reset to match the grid.
            itemTr.localScale = Vector3.one;
            itemTr.gameObject.SetActive(true);
            this.getChildControl<UILabel>("lab_name", 0, itemTr).text = info.name;
            // With condDesc "Win battles", Counter 1 and condCount 3 this gives "Win
            // battles[b3eb68] (1/3)[-]", where the NGUI colour tag covers only the count.
            this.getChildControl<UILabel>("lab_target", 0, itemTr).text = string.Format("{0}[b3eb68] ({1}/{2})[-]", info.condDesc, quest.Counter, info.condCount);
            this.getChildControl<UILabel>("lab_sliver_num", 0, itemTr).text = info.rewardSilverCoins.ToString();

            NGUIExtraButton getBtn = this.getChildControl<NGUIExtraButton>("btn_get", 0, itemTr);
            // Stores the quest code so that one shared handler serves every row; onBtnGetClicked
            // casts it back to int.
            getBtn.UserData = quest.QuestCode;
            getBtn.clickCallbacks.Add(onBtnGetClicked);
            // At 3/3 or above the button shows; at 2/3 it stays hidden.
            getBtn.CachedGo.SetActive(quest.Counter >= info.condCount);
        }
        questGrid.Reposition();
    }

    void onBtnGetClicked(NGUIExtraControl sender)
    {
        Util.gameMan.quest.getReward((int)sender.UserData);
    }

    void onBtnCloseClicked(NGUIExtraControl sender)
    {
        Util.nguiExtraMan.destroyWidget(this);
    }

    void onTabFunctionChanged(NGUIExtraControl oldTab, NGUIExtraControl newTab)
    {
        string widget = tabWidgets[funcTab.getTabIndex(newTab)];
        if (widget != null)
            Util.nguiExtraMan.showWidgetWithLoading("UI/" + widget, widget, null, "FunctionWidget");
    }

    bool onQuestNotify(byte majorId, int minorId, object msg)
    {
        refreshQuests();
        // Returns true for every quest notification.
        return true;
    }
    #endregion

    #region Designer Code
    public NGUIExtraButton closeBtn;
    public NGUIExtraTab funcTab;

    public UIGrid questGrid;
    public GameObject questItemTemplate;
    #endregion
}
