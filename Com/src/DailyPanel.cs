/*
 * Opens a daily hub panel. Each tab either loads a separate widget or shows the embedded check-in
 * sub panel, and detectionTabTip lights a badge on tabs with something to claim, based on quest,
 * token and player state. Between initialize and terminate the panel listens for check-in info
 * replies from the game server and passes each one to the subscribers of its public event. Tab
 * changes and network replies both reach the panel only after initialize has wired them up.
 */
using UnityEngine;

/// <summary>
/// Daily hub whose tabs open the activity, month card, check-in, free stamina and exchange panels.
/// </summary>
public sealed class DailyPanel : NGUIExtraWidget
{
    public NGUIExtraTab funcTab;
    /// <summary>
    /// Raised only from the network callback, so subscribers hear check-in replies only while the
    /// callback registered in initialize is in place.
    /// </summary>
    public event System.Action<Com.BradeRio.MoeOfLegends.GameServer.Protocol.PlayerGetCheckInInfoResponse> onPlayerGetCheckInInfoResponseCallback;
    public NGUIExtraButton closeBtn;
    /// <summary>
    /// Unlike the other tabs, this panel is part of this widget and is shown by activating it in
    /// place rather than by loading a prefab.
    /// </summary>
    public DailyPanelCheckInSubPanel checkSubPanel;


    /// <summary>
    /// Turns on the "spr_mark" badge on each tab that has something to claim. The exchange tab has
    /// no badge.
    /// </summary>
    public void detectionTabTip()
    {
        // Tab positions are indexed by DailyFunction values, so the tab order in the scene must
        // follow that enum.
        MoeOfLegends.Util.getChildBone(funcTab.tabs[(int)DailyFunction.ACTIVITY_SUB_PANEL].CachedTr, "spr_mark", 0).gameObject.SetActive(MoeOfLegends.Util.gameMan.quest.canGetActivityReward() || MoeOfLegends.Util.gameMan.quest.isActivityConditionCompleted);
        // Lit when the tokens state reports that at least one month card can be drawn.
        MoeOfLegends.Util.getChildBone(funcTab.tabs[(int)DailyFunction.MONTH_CARD_SUB_PANEL].CachedTr, "spr_mark", 0).gameObject.SetActive(MoeOfLegends.Util.gameMan.tokens.canDrawAnyMonthCard());
        // Inverted test: the check-in badge shows while the player has not checked in today and
        // goes off once they have.
        MoeOfLegends.Util.getChildBone(funcTab.tabs[(int)DailyFunction.CHECK_IN_SUB_PANEL].CachedTr, "spr_mark", 0).gameObject.SetActive(!MoeOfLegends.Util.gameMan.player.isCheckedInToday);
        MoeOfLegends.Util.getChildBone(funcTab.tabs[(int)DailyFunction.FREE_POWER_SUB_PANEL].CachedTr, "spr_mark", 0).gameObject.SetActive(MoeOfLegends.Util.gameMan.tokens.canReceiveFreePhysical());
    }

    protected override void starting()
    {
        base.starting();
    }

    internal override void closing()
    {
        base.closing();
    }

    internal override void pushing(bool isIn, float delay)
    {
        base.pushing(isIn, delay);
    }

    internal override void popping(bool isIn, float delay)
    {
        base.popping(isIn, delay);
    }

    #region event handler
    private void onBtnCloseClicked(NGUIExtraControl sender)
    {
        MoeOfLegends.Util.nguiExtraMan.destroyWidget(this);
    }

    private void onTabFunctionChanged(NGUIExtraControl oldTab, NGUIExtraControl newTab)
    {
        // getTabIndex gives the tab's position, which the cases compare against DailyFunction
        // values. An index that matches no case opens nothing, but the paging sound below still
        // plays.
        var newIndex = funcTab.getTabIndex(newTab);
        switch (newIndex)
        {
            case (int)DailyFunction.ACTIVITY_SUB_PANEL:
                // Every case except check-in loads its own widget by path and name into the
                // "FunctionWidget" group, so these screens open as separate widgets rather than
                // inside this panel.
                MoeOfLegends.Util.nguiExtraMan.showWidgetWithLoading("UI/panel_activity", "panel_activity", null, "FunctionWidget", 0);
                break;
            case (int)DailyFunction.MONTH_CARD_SUB_PANEL:
                MoeOfLegends.Util.nguiExtraMan.showWidgetWithLoading("UI/panel_month_card", "panel_month_card", null, "FunctionWidget", 0);
                break;
            case (int)DailyFunction.CHECK_IN_SUB_PANEL:
                this.checkSubPanel.gameObject.SetActive(true);
                break;
            case (int)DailyFunction.FREE_POWER_SUB_PANEL:
                MoeOfLegends.Util.nguiExtraMan.showWidgetWithLoading("UI/panel_get_free_physical_power", "panel_get_free_physical_power", null, "FunctionWidget", 0);
                break;
            case (int)DailyFunction.CONVERT_SUB_PANEL:
                MoeOfLegends.Util.nguiExtraMan.showWidgetWithLoading("UI/panel_convert", "panel_convert", null, "FunctionWidget", 0);
                break;
        }
        // oldTab is null on the first selection, so the paging sound plays only when the player
        // switches tabs.
        if (oldTab != null)
        {
            // The clip is loaded from Resources on every tab switch rather than being cached on
            // the panel.
            var pagingSound = Resources.Load("Audio/paging", typeof(AudioClip)) as AudioClip;
            NGUITools.PlaySound(pagingSound);
        }
    }
    #endregion event handler

    #region game server message handler
    protected override void initialize()
    {
        base.initialize();
        // Hooking the handler here means tab changes are ignored until initialize has run.
        funcTab.onTabChangeE += onTabFunctionChanged;
        registerNetworkMessage();
    }

    protected override void terminate()
    {
        // Teardown runs in the reverse order of initialize: the network callback is removed first,
        // then the base widget is terminated.
        unregisterNetworkMessage();
        base.terminate();
    }

    private void registerNetworkMessage()
    {
        MoeOfLegends.Util.gameMan.msgMan.addMessageCallback((byte)Com.BradeRio.MoeOfLegends.GameServer.Protocol.GameServerMajorId.MOL, (int)Com.BradeRio.MoeOfLegends.GameServer.Protocol.GameServerMinorId.PLAYER_GET_CHECK_IN_INFO_RES, this.onPlayerGetCheckInInfoResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<Com.BradeRio.MoeOfLegends.GameServer.Protocol.PlayerGetCheckInInfoResponse>().deserialize);
    }

    private void unregisterNetworkMessage()
    {
        // This guard lets terminate finish without error when the game manager or its message
        // manager is already gone, for example during shutdown.
        if (MoeOfLegends.Util.gameMan == null || MoeOfLegends.Util.gameMan.msgMan == null)
        {
            return;
        }
        MoeOfLegends.Util.gameMan.msgMan.removeMessageCallback((byte)Com.BradeRio.MoeOfLegends.GameServer.Protocol.GameServerMajorId.MOL, (int)Com.BradeRio.MoeOfLegends.GameServer.Protocol.GameServerMinorId.PLAYER_GET_CHECK_IN_INFO_RES, this.onPlayerGetCheckInInfoResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<Com.BradeRio.MoeOfLegends.GameServer.Protocol.PlayerGetCheckInInfoResponse>().deserialize, true);
    }

    /// <summary>
    /// Passes the reply on to whoever subscribed. A reply of another type arrives as null.
    /// </summary>
    private bool onPlayerGetCheckInInfoResponse(byte majorId, int minorId, object msg)
    {
        Com.BradeRio.MoeOfLegends.GameServer.Protocol.PlayerGetCheckInInfoResponse response = msg as Com.BradeRio.MoeOfLegends.GameServer.Protocol.PlayerGetCheckInInfoResponse;
        // With no subscribers the reply is dropped, but the handler still returns true.
        if (onPlayerGetCheckInInfoResponseCallback != null)
        {
            onPlayerGetCheckInInfoResponseCallback(response);
        }
        return true;
    }
    #endregion game server message handler
}
