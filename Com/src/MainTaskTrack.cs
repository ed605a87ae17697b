/*
 * Popup that shows the lowest-numbered main quest with its goal progress, silver, experience and
 * up to three item rewards. It also holds a tab bar that opens the daily, achievement and wanted
 * quest panels. initialize resolves children, wires the handlers and lets funcUnlockDetection act
 * on tabs whose feature is locked. starting fills every label from quest state and config each
 * time the widget starts.
 */
using UnityEngine;
using System;
using Fenbemex.ExMethod.IOSSafeLinq;
using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

public class MainTaskTrack : NGUIExtraWidget
{

    #region Protected interface
    protected override void initialize()
    {
        base.initialize();

        if (closeBtn == null)
            closeBtn = this.getChildControl<NGUIExtraButton>("btn_close");
        closeBtn.clickCallbacks.Add(onBtnCloseClicked);

        if (taskNameLab == null)
            taskNameLab = this.getChildControl<UILabel>("lab_task_name");
        if (taskTargetLab == null)
            taskTargetLab = this.getChildControl<UILabel>("lab_task_target");
        if (taskDescLab == null)
            taskDescLab = this.getChildControl<UILabel>("lab_task_desc");
        if (taskCoinLab == null)
            taskCoinLab = this.getChildControl<UILabel>("lab_sliver_num");
        if (taskExpLab == null)
            taskExpLab = this.getChildControl<UILabel>("lab_exp_num");
        // Reward slots are always looked up by name, unlike the fields above. Clicking one goes to
        // the shared inventory handler, which reads the item code that setRewardItem stores in
        // UserData.
        for (int i = 0; i < rewardSlots.Length; i++)
        {
            rewardSlots[i] = this.getChildControl<NGUIExtraIconButton>("btn_reward_slot_" + i);
            rewardSlots[i].clickCallbacks.Add(MOLStorage.onBtnInventoryClicked);
        }

        if (funcTab == null)
            funcTab = this.getChildControl<NGUIExtraTab>("tab_functions");
        funcTab.onTabChangeE += onTabFunctionChanged;

        //检查功能解锁，如果锁了直接destroy掉game object
		GameMan.funcUnlockDetection(new int[] { 23,
                                                46,
                                                34,
                                                45},
                                    new GameObject[] { funcTab.tabs[0].CachedGo,
                                                       funcTab.tabs[1].CachedGo,
                                                       funcTab.tabs[2].CachedGo,
                                                       funcTab.tabs[3].CachedGo});

        // Called after the unlock check, so the tab layout reflects any tabs that check removed.
        funcTab.basedOnHideResetDisplay(null, 160.0f);
    }

    protected override void starting()
    {
        base.starting();

        //检测各类任务是否完成，完成的话在对应的button上显示小叉叉
        (funcTab.tabs[0].CachedTr.getChildBone("spr_mark")).gameObject.SetActive(Util.gameMan.quest.canGetDailyQuestReward());
        (funcTab.tabs[1].CachedTr.getChildBone("spr_mark")).gameObject.SetActive(Util.gameMan.quest.isAchievementCompleted);
        (funcTab.tabs[2].CachedTr.getChildBone("spr_mark")).gameObject.SetActive(Util.gameMan.quest.canGetQuestReward(3));

        int rewardSlotIndex = 0;
        int mainQuestCode = Util.gameMan.quest.minMainQuestCode();
        // minMainQuestCode returns int.MaxValue when there is no main quest. That case skips the
        // config lookup and leads to the blank branch below.
        QuestBaseConf.Info info = mainQuestCode != int.MaxValue ? Util.confMan.questBaseConf.getInfoById(mainQuestCode) : null;
        if (info != null)
        {
            taskNameLab.text = info.name;
            if (Util.gameMan.quest.minMainQuest() == null)
            {
                taskTargetLab.text = Util._("No main quest now");
            }
            else if (Util.gameMan.quest.minMainQuest().Counter < info.condCount)
            {
                taskTargetLab.text = string.Format("{0}[b3eb68] ({1}/{2})[-]", info.condDesc, Util.gameMan.quest.minMainQuest().Counter, info.condCount);
            }
            else
            {
                taskTargetLab.text = info.condDesc + string.Format(" [00FF00]({0})[-]", Util._("Finished"));
            }
            taskDescLab.text = info.desc;
            taskCoinLab.text = info.rewardSilverCoins.ToString();
            taskExpLab.text = info.rewardEXP.ToString();
            //清空rewardSlots，依次添加奖励到rewardSlot
            for (int i = 0; i < 3; i++)
                rewardSlots[i].gameObject.SetActive(false);

            // Rewards are packed into the front slots: if only item 2 and the warrior item exist,
            // they fill slots 0 and 1 and slot 2 stays hidden. Three sources fit the three slots.
            if (info.rewardInv1Id != 0)
            {
                rewardSlots[rewardSlotIndex].gameObject.SetActive(true);
                setRewardItem(rewardSlotIndex, info.rewardInv1Id, info.rewardInv1Count);
                rewardSlotIndex++;
            }
            if (info.rewardInv2Id != 0)
            {
                rewardSlots[rewardSlotIndex].gameObject.SetActive(true);
                setRewardItem(rewardSlotIndex, info.rewardInv2Id, info.rewardInv2Count);
                rewardSlotIndex++;
            }
            if (info.rewardWarriorInvId != 0)
            {
                rewardSlots[rewardSlotIndex].gameObject.SetActive(true);
                setRewardItem(rewardSlotIndex, info.rewardWarriorInvId, info.rewardWarriorInvCount);
            }
        }
        else
        {
            taskNameLab.text = string.Empty;
            taskTargetLab.text = string.Empty;
            taskDescLab.text = string.Empty;
            taskCoinLab.text = string.Empty;
            taskExpLab.text = string.Empty;

            for (int i = 0; i < rewardSlots.Length; i++)
            {
                rewardSlots[i].gameObject.SetActive(false);
            }
        }
    }

    internal override void closing()
    {
        base.closing();
    }

    protected override void terminate()
    {
        base.terminate();
    }

    internal override void pushing(bool isIn, float delay)
    {
        base.pushing(isIn, delay);
    }

    internal override void popping(bool isIn, float delay)
    {
        base.popping(isIn, delay);
    }
    #endregion

    #region Private interface
    void setRewardItem(int idx, int invCode, long invCount)
    {
        rewardSlots[idx].gameObject.SetActive(true);
        // The item code stays on the slot so the inventory click handler knows which item to show.
        rewardSlots[idx].UserData = invCode;
        InvBaseConf.Info info = Util.confMan.invBaseConf.getInfoById(invCode);
        rewardSlots[idx].frameSpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)info.quality);
        rewardSlots[idx].showFrame(true);
        rewardSlots[idx].txtLayers[0].text = info.name;
        // A count of 1 leaves the count label blank, while 5 shows "5".
        if (invCount > 1)
            rewardSlots[idx].txtLayers[1].text = invCount.ToString();
        else
            rewardSlots[idx].txtLayers[1].text = string.Empty;
        // The icon atlas loads by file name with ".unity3d" removed as the asset name.
        // Util.onUISpriteLoaded then gets the slot's sprite and the sprite name through the user
        // data.
        Util.resMan.loadResource("prefabs/icons/" + info.iconFileName, info.iconFileName.Replace(".unity3d", string.Empty),
            typeof(UIAtlas), 0, Util.onUISpriteLoaded, new Util.UISpriteLoadedUserData(rewardSlots[idx].contentSpr, info.iconSpriteName), "Icon", false, false);
    }

    void onBtnCloseClicked(NGUIExtraControl sender)
    {
        Util.nguiExtraMan.destroyWidget(this);
    }

    void onTabFunctionChanged(NGUIExtraControl oldTab, NGUIExtraControl newTab)
    {
        // Tabs 0 to 2 open their panel with a loading screen, and any other index opens nothing.
        int idx = funcTab.getTabIndex(newTab);
        switch (idx)
        {
            case 0:
                Util.nguiExtraMan.showWidgetWithLoading("UI/panel_daily_check", "panel_daily_check", null, "FunctionWidget");
                break;
            case 1:
                Util.nguiExtraMan.showWidgetWithLoading("UI/panel_achievement", "panel_achievement", null, "FunctionWidget");
                break;
            case 2:
                Util.nguiExtraMan.showWidgetWithLoading("UI/panel_quest_wanted", "panel_quest_wanted", null, "FunctionWidget");
                break;
        }

        // The paging sound plays only when switching from a previous tab, not on the first
        // selection.
        if (oldTab != null)
        {
            AudioClip clip = Resources.Load("Audio/paging", typeof(AudioClip)) as AudioClip;
            NGUITools.PlaySound(clip);
        }
    }

    #endregion

    #region Designer Code
    public NGUIExtraButton closeBtn;

    public UILabel taskNameLab;
    public UILabel taskTargetLab;
    public UILabel taskDescLab;
    public UILabel taskCoinLab;
    public UILabel taskExpLab;
    /// <summary>
    /// Sized for three rewards, matching the three reward sources read in starting.
    /// </summary>
    public NGUIExtraIconButton[] rewardSlots = new NGUIExtraIconButton[3];

    //副标签页
    public NGUIExtraTab funcTab;
    #endregion
}
