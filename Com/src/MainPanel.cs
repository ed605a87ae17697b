/*
 * Root widget of the main screen. In initialize it registers itself on gameMan.mainPanel and
 * throws if a main panel is already registered, which keeps only one alive at a time. Any
 * sub-panel reference not set in the inspector is found by child name, and scene changes are
 * forwarded to all six sub-panels. Flower effects are replayed by toggling their objects.
 */
using UnityEngine;
using System;
using Fenbemex.ExMethod.IOSSafeLinq;
using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

public sealed class MainPanel : NGUIExtraWidget
{
    public void showSendFlowerEffect(bool isBig)
    {
        // Switching an object off and back on retriggers whatever it starts on enable. A big
        // flower replays both objects, while a small one replays only the first and hides the
        // second. flowerObj needs at least two entries.
        if (isBig)
        {
            flowerObj[0].SetActive(false);
            flowerObj[0].SetActive(true);
            flowerObj[1].SetActive(false);
            flowerObj[1].SetActive(true);
        }
        else
        {
            flowerObj[0].SetActive(false);
            flowerObj[0].SetActive(true);
            flowerObj[1].SetActive(false);
        }

    }

    public void onSceneChanged(SceneMan.SceneType oldSceneType, SceneMan.SceneType newSceneType, int slot)
    {
        // The bool cast is false once the function panel's GameObject has been destroyed, so
        // forwarding stops during teardown. Only this panel is checked; the other five are assumed
        // to live as long as it.
        if (funcPanel != null && (bool)funcPanel.CachedGo)
        {
            funcPanel.onSceneChanged(oldSceneType, newSceneType, slot);
            headPanel.onSceneChanged(oldSceneType, newSceneType, slot);
            noticePanel.onSceneChanged(oldSceneType, newSceneType, slot);
            iconPanel.onSceneChanged(oldSceneType, newSceneType, slot);
            chatPanel.onSceneChanged(oldSceneType, newSceneType, slot);
            questTrackingPanel.onSceneChanged(oldSceneType, newSceneType, slot);
        }
    }

    #region Protected
    protected override void initialize()
    {
        base.initialize();

        if (Util.gameMan.mainPanel != null)
            throw new InvalidOperationException("At the same time there is only one main panel.");
        // Registering here means other code can reach the panel through gameMan as soon as it
        // initializes.
        Util.gameMan.mainPanel = this;

        if (funcPanel == null)
            funcPanel = this.getChildControl<MainFunctionSubPanel>("panel_function");

        if (headPanel == null)
            headPanel = this.getChildControl<MainHeadSubPanel>("panel_head");

        if (noticePanel == null)
            noticePanel = this.getChildControl<MainNoticeSubPanel>("panel_notice");

        if (iconPanel == null)
            iconPanel = this.getChildControl<MainIconSubPanel>("panel_icon");

        if (chatPanel == null)
            chatPanel = this.getChildControl<MainChatSubPanel>("panel_chat");

        if (questTrackingPanel == null)
            questTrackingPanel = this.getChildControl<MainQuestTrackingSubPanel>("panel_quest_tracking");

        if (blockGo == null)
            blockGo = this.getChildControl<Transform>("block").gameObject;

    }

    protected override void starting()
    {

        base.starting();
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

    #region Designer Code
    public MainFunctionSubPanel funcPanel;
    public MainHeadSubPanel headPanel;
    public MainNoticeSubPanel noticePanel;
    public MainIconSubPanel iconPanel;
    public MainChatSubPanel chatPanel;
    public MainQuestTrackingSubPanel questTrackingPanel;

    public GameObject blockGo;

    public GameObject[] flowerObj;
    #endregion
}
