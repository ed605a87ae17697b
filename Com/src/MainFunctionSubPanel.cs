/*
 * Runs the main screen's function buttons: each click opens a feature widget, and a mark sprite on
 * several buttons is refreshed every 10 seconds of real time. Hero info and quest reward
 * notifications call funcUnlockDetection, which lays out the active buttons in name order. It also
 * parks newly shown buttons in posMarkDict, with their click action swapped for the tween trigger.
 * runIconLerp then scales those buttons in and restores each one's original action. It runs from
 * such a click, from onGuideCompleted, or when the upgrade or quest panel closes.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using Fenbemex;
using Fenbemex.ExMethod.IOSSafeLinq;
using Fenbemex.ExMethod.Collection;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using MoeOfLegends;
using UnityEngine;

public sealed class MainFunctionSubPanel : NGUIExtraSubWidget {
    /// <summary>
    /// Seconds of real time between refreshMarks calls made from FixedUpdate.
    /// </summary>
    private const float CHECK_FUNCTION_AVAILABLE_TIME = 10.0f;

    public NGUIExtraButton drawPetBtn = null;
    public UITweener panelTweener = null;
    public NGUIExtraButton petBtn = null;
    public NGUIExtraButton smithyBtn = null;
    public NGUIExtraButton friendsBtn = null;
    public NGUIExtraButton mallBtn = null;
    public NGUIExtraIconButton lbBtn = null;

    /// <summary>
    /// Real-time deadline for the next refresh; starting at 0 makes the first FixedUpdate refresh
    /// at once.
    /// </summary>
    private float nextCheckFuncAvailableTime = 0f;

    #region Function Available Mark Functions

    /// <summary>
    /// Plays the panel tween in reverse for Fight2 and forward for any other scene.
    /// </summary>
    public void onSceneChanged(SceneMan.SceneType oldSceneType, SceneMan.SceneType newSceneType, int slot) {
        switch (newSceneType) {
            case SceneMan.SceneType.Fight2:
                this.panelTweener.PlayReverse();
                break;

            default:
                this.panelTweener.PlayForward();
                break;
        }
    }
    /// <summary>
    /// Turns on a button's spr_mark child when its condition holds. The conditions are: the free
    /// pet draw is due (time to it at or below 0), a leaderboard reward can be claimed, the smithy
    /// has new inventories or a setting or strengthen tip, or a pet level-up or skill tip applies.
    /// Buttons without that child are skipped.
    /// </summary>
    public void refreshMarks() {
        Transform markBone = null;

        markBone = Util.getChildBone(this.drawPetBtn.CachedTr, "spr_mark");
        if (markBone != null) { 
            markBone.gameObject.SetActive(Util.gameMan.player.nowToNextFreeDrawPetTime <= 0);
        }

        markBone = Util.getChildBone(lbBtn.CachedTr, "spr_mark");
        if (markBone != null) {
            markBone.gameObject.SetActive(Util.gameMan.leaderboard.canGetRewardFlag);
        }

        /* mark */
        markBone = Util.getChildBone(this.smithyBtn.CachedTr, "spr_mark");
        if (markBone != null) {
            markBone.gameObject.SetActive(Util.gameMan.storage.newInvs.Count > 0 || isShowSettingTip() || isShowStrengthenTip());
        }

        markBone = Util.getChildBone(petBtn.CachedTr, "spr_mark");
        if (markBone != null) {
            markBone.gameObject.SetActive(isShowPetLevelupTip());
        }

        markBone = Util.getChildBone(lbBtn.CachedTr, "spr_mark");
        if (markBone != null) {
            markBone.gameObject.SetActive(Util.gameMan.leaderboard.canGetRewardFlag);
        }
    }
    /// <summary>
    /// Throttles refreshMarks with Time.realtimeSinceStartup, which is not scaled by
    /// Time.timeScale.
    /// </summary>
    void FixedUpdate() {
        if (Time.realtimeSinceStartup >= this.nextCheckFuncAvailableTime) {
            this.refreshMarks();
            this.nextCheckFuncAvailableTime = Time.realtimeSinceStartup + CHECK_FUNCTION_AVAILABLE_TIME;
        }
    }

    #region Function Unlock

    /// <summary>
    /// Buttons waiting for their scale-in tween, mapped to (tween started, layout position,
    /// original first click callback). funcUnlockDetection adds entries and the tween's start
    /// removes them.
    /// </summary>
    private Dictionary<NGUIExtraControl, Tuple<bool, Vector3, NGUIExtraControl.ClickCallback>> posMarkDict = new Dictionary<NGUIExtraControl, Tuple<bool, Vector3, NGUIExtraControl.ClickCallback>>();

    /// <summary>
    /// Re-runs unlock detection for the six function buttons, then positions the active ones in
    /// name order, stepping 120 units leftwards per button.
    /// </summary>
    private void funcUnlockDetection() {
        var allBtn = new GameObject[] {
            this.lbBtn.CachedGo,
            this.friendsBtn.CachedGo,
            this.mallBtn.CachedGo,
            this.smithyBtn.CachedGo,
            this.petBtn.CachedGo,
            this.drawPetBtn.CachedGo,
        };
        var lastActiveBtn = allBtn.Where(m => m.activeSelf);

        GameMan.funcUnlockDetection(new int[] { 26, 25, 16, 9, 4, 17 }, allBtn);

        // Active state is read again after the detection call to build the layout order.
        var currentActiveBtn = allBtn.Where(m => m.activeSelf).HOrderBy(m => m.name);
        int offsetIndex = 0;
        foreach (var item in currentActiveBtn) {
            var tmpItem = item;
            // Each slot starts at (-94, 49, 0) and is shifted by offsetIndex * -120 on x; the
            // third active button gets an offset of -240.
            var oldPos = new Vector3(-94, 49, 0).Set().AddX(offsetIndex * -120);

            // Buttons matched by lastActiveBtn are only moved and get scale-on-press back; any
            // other button is moved, set to full scale and parked for the tween.
            if (lastActiveBtn.Any(m => m == tmpItem)) {
                tmpItem.transform.localPosition = oldPos;
                tmpItem.GetComponent<UIButtonScale>().enabled = true;
            } else {
                tmpItem.transform.localPosition = oldPos;
                tmpItem.transform.localScale = Vector3.one;

                var ts = tmpItem.GetComponent<NGUIExtraControl>();
                // The ContainsKey check keeps an already parked button from saving onBtnClickLerp
                // as its original callback. Only the first callback is saved, and all of them are
                // replaced by onBtnClickLerp until the tween starts.
                if (!this.posMarkDict.ContainsKey(ts)) {
                    this.posMarkDict.Add(ts, new Tuple<bool, Vector3, NGUIExtraControl.ClickCallback>(false, oldPos, ts.clickCallbacks[0]));
                    ts.clickCallbacks.Clear();
                    ts.clickCallbacks.Add(this.onBtnClickLerp);
                }
            }
            offsetIndex++;
        }
    }

    /// <summary>
    /// Starts a scale-in tween for each parked button not yet started. Item1 is set right after
    /// scheduling, so a repeat call before the tween starts does not schedule it twice.
    /// </summary>
    private void runIconLerp() {
        foreach (var item in this.posMarkDict) {
            var tmpItem = item;
            if (tmpItem.Value.Item1) { continue; }

            // Tweens scale from 0 to 1 over one second with cubic easing.
            tmpItem.Key.transform.localScale = Vector3.zero;
            GoHelper.to(this,
                tmpItem.Key.transform,
                1f,
                new GoTweenConfig().scale(1, false)
                .setEaseType(GoEaseType.CubicOut)
                .onStart(
                c => {
                    // On tween start the button leaves posMarkDict, and its saved click callback
                    // replaces onBtnClickLerp.
                    this.posMarkDict.Remove(tmpItem.Key);
                    tmpItem.Key.clickCallbacks.Clear();
                    tmpItem.Key.clickCallbacks.Add(tmpItem.Value.Item3);
                })
                .onComplete(
                c => {
                    // Scale-on-press is re-enabled only after the pop-in finishes.
                    tmpItem.Key.GetComponent<UIButtonScale>().enabled = true;
                }));

            tmpItem.Value.Item1 = true;
        }
    }

    #endregion

    /// <summary>
    /// Returns false while function 13 is locked; otherwise defers to MOLStorage.
    /// </summary>
    public bool isShowSettingTip() {
        if (GameMan.isFuncUnlock(13) == false) { return false; }

        return MOLStorage.isShowSettingTip();
    }

    /// <summary>
    /// Returns false while function 11 is locked; otherwise defers to MOLStorage.
    /// </summary>
    public bool isShowStrengthenTip() {
        if (GameMan.isFuncUnlock(11) == false) { return false; }

        return MOLStorage.isShowStrengthenTip();
    }

    /// <summary>
    /// Returns false while function 5 is locked; otherwise true when either a pet level-up or a pet
    /// skill tip applies.
    /// </summary>
    public bool isShowPetLevelupTip() {
        if (GameMan.isFuncUnlock(5) == false) { return false; }

        return MOLStorage.isShowPetLevelupTip() || MOLStorage.isShowPetSkillTip();
    }

    #endregion
    
    #region Button Click Events

    /// <summary>
    /// Opens the lottery activity panel for heroes above level 10 from Friday after hour 4 through
    /// Sunday, by server time with offset; otherwise it opens the regular hero lottery. Friday at
    /// 04:30 has Hour 4, which is not above 4, so the regular panel opens.
    /// </summary>
    private void onDrawPetBtnClicked(NGUIExtraControl sender) {
        var datetime = Util.unixTimeInMillisToDateTime(Util.gameMan.player.ServerTimeWithOffset);
        if(Util.gameMan.hero.level > 10 && ((datetime.DayOfWeek == DayOfWeek.Friday && datetime.Hour > 4) || datetime.DayOfWeek == DayOfWeek.Saturday || datetime.DayOfWeek == DayOfWeek.Sunday)) {
            Util.nguiExtraMan.showWidgetWithLoading("UI/panel_lottery_activity", "panel_lottery_activity", null, "FunctionWidget");
        } else {
            Util.nguiExtraMan.showWidgetWithLoading("UI/panel_lottery_hero2", "panel_lottery_hero2", null, "FunctionWidget");
        }
    }

    /// <summary>
    /// Triggers the pending scale-in tweens when the summoner upgrade or quest panel closes, unless
    /// a player guide is shown whose triggered type is not 1.
    /// </summary>
    private void onWidgetDestroy(NGUIExtraWidget widget) {
        if(widget.name == "panel_summoner_upgrade" || widget.name == "panel_quest2") {
            // 新用户引导时, 不要触发该function
            if (!Util.gameMan.guide.IsPlayerGuideShown || Util.gameMan.guide.TriggeredPlayerGuideInfo.type == 1) {
                this.runIconLerp();
            }
        }
    }

    private void onGuideCompleted(int guideId) {
        this.runIconLerp();
    }

    /// <summary>
    /// Click action swapped in for newly shown buttons: the first click plays the pop-in tweens
    /// instead of the button's own action.
    /// </summary>
    private void onBtnClickLerp(NGUIExtraControl sender) {
        this.runIconLerp();
    }

    private void onBtnLeaderboardClicked(NGUIExtraControl sender) {
        Util.nguiExtraMan.showWidgetWithLoading("UI/panel_leaderboard2", "panel_leaderboard2", w => {
            var panel = w as LeaderboardPanel2;
            panel.setup(2, null);
        }, "FunctionWidget");
    }

    private void onBtnPetClicked(NGUIExtraControl sender) {
        // With no pet inventories, shows a notice instead of opening the pet panel.
        if (Util.gameMan.storage.getInventories(MOLStorage.SlotType.PET).Count > 0) {
            Util.nguiExtraMan.showWidgetWithLoading("UI/panel_pet2", "panel_pet", null, "FunctionWidget");
        } else {
            Util.nguiExtraMan.uiNotice.showNotice(Util._("There is no pet in your party"));
        }
    }

    private void onBtnSmithyClicked(NGUIExtraControl sender) {
        Util.nguiExtraMan.showWidgetWithLoading("UI/panel_smithy2", "panel_smithy2", null, "FunctionWidget");
    }

    private void onBtnFriendsClicked(NGUIExtraControl sender) {
        Util.nguiExtraMan.showWidgetWithLoading("UI/panel_friend", "panel_friend", null, "FunctionWidget");
    }

    private void onBtnMallClicked(NGUIExtraControl sender) {
        Util.nguiExtraMan.showWidgetWithLoading("UI/panel_shop", "panel_shop", widget =>
        {
            ShopPanel shopPanel = widget as ShopPanel;
            // While function 43 is locked, the shop opens straight on the recommended tab with
            // isDirectOpen set; otherwise the panel is left as loaded.
            if (!GameMan.isFuncUnlock(43)) {
                shopPanel.setup(MOLStorage.ShopType.RECOMMEND);
                shopPanel.isDirectOpen = true;
            }
        }, "FunctionWidget");
    }

    #endregion


    #region Notify

    protected override void initialize() {
        base.initialize();
        registerNetworkMessage();
    }

    protected override void terminate() {
        // Reverse of initialize: the handlers are removed before base teardown.
        unregisterNetworkMessage();
        base.terminate();
    }

    private void registerNetworkMessage() {
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.HERO_INFO_NTF, this.onHeroInfoNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<HeroInfoNotify>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_GET_REWARD_RES, this.onQuestGetRewardResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<QuestGetRewardResponse>().deserialize);
    }

    private void unregisterNetworkMessage() {
        // Skips removal when the game manager or its message manager is already gone.
        if (Util.gameMan == null || Util.gameMan.msgMan == null) {
            return;
        }
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.HERO_INFO_NTF, this.onHeroInfoNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<HeroInfoNotify>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_GET_REWARD_RES, this.onQuestGetRewardResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<QuestGetRewardResponse>().deserialize, true);
    }

    /// <summary>
    /// Hero info updates re-run unlock detection; a message that is not a HeroInfoNotify is logged
    /// and still returns true.
    /// </summary>
    private bool onHeroInfoNotify(byte majorId, int minorId, object msg) {
        HeroInfoNotify _msg = msg as HeroInfoNotify;
        if (_msg != null) {
            this.funcUnlockDetection();
        } else {
            Debug.LogError("Receive an interrupted HeroInfoNotify message.");
        }

        return true;
    }

    /// <summary>
    /// A quest reward response also re-runs unlock detection; any other message type returns false.
    /// </summary>
    private bool onQuestGetRewardResponse(byte majorId, int minorId, object msg) {
        QuestGetRewardResponse _msg = msg as QuestGetRewardResponse;
        if (_msg == null) { return false; }

        this.funcUnlockDetection();

        return true;
    }
    #endregion
}
