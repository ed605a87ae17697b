using System;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using MoeOfLegends;
using Org.ValvoLix.Roc;

/// <summary>
/// DailyPanel's check-in tab (it holds the animation sub-panel): asks for the check-in info each
/// time it shows; a day's button opens that day's VipRewardPanel, whose taken row a check-in reply
/// marks.
/// </summary>
public sealed class DailyPanelCheckInSubPanel : NGUIExtraSubWidget {
    public NGUIExtraButton[] dayBtns;

    // Today's day (0 to 6) and today's rows taken: normal, VIP3, VIP6.
    private int todayIndex = -1;
    private bool[] todayChecked = new bool[3];

    private VipRewardPanel vipRewardPanel;
    private int takingLine = -1;

    protected override void initialize() {
        base.initialize();
        for (int i = 0; i < this.dayBtns.Length; ++i) {
            this.dayBtns[i].clickCallbacks.Add(this.onBtnDayClicked);
        }
        NGUITools.FindInParents<DailyPanel>(CachedGo).onPlayerGetCheckInInfoResponseCallback += this.onPlayerGetCheckInInfoResponse;
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_CHECK_IN_RES, this.onPlayerCheckInResponse, ThriftSerializerPool.getInstance().getSerializer<PlayerCheckInResponse>().deserialize);
    }

    protected override void terminate() {
        if (Util.gameMan != null && Util.gameMan.msgMan != null) {
            Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_CHECK_IN_RES, this.onPlayerCheckInResponse, ThriftSerializerPool.getInstance().getSerializer<PlayerCheckInResponse>().deserialize, true);
        }
        base.terminate();
    }

    private void OnEnable() {
        var req = new PlayerGetCheckInInfoRequest();
        Util.gameMan.msgMan.send((byte)req.MajorId, (int)req.MinorId, req, ThriftSerializerPool.getInstance().getSerializer<PlayerGetCheckInInfoRequest>());
    }

    private void onBtnDayClicked(NGUIExtraControl sender) {
        this.vipRewardPanel = Util.nguiExtraMan.showWidget("UI/panel_vip_reward", "panel_vip_reward") as VipRewardPanel;
        this.vipRewardPanel.setup(Array.IndexOf(this.dayBtns, sender), this.todayIndex, this.todayChecked[0], this.todayChecked[1], this.todayChecked[2]);
        // The reply tells no row, so the row whose button was pressed is kept for it.
        foreach (VipRewardItem item in this.vipRewardPanel.vipItem) {
            item.getStarReward.clickCallbacks.Add(this.onBtnTakeClicked);
        }
    }

    private void onBtnTakeClicked(NGUIExtraControl sender) {
        this.takingLine = Array.FindIndex(this.vipRewardPanel.vipItem, item => item.getStarReward == sender);
    }

    /// <summary>
    /// CheckedCount counts today's check-in once it is taken, so today is the day after the last
    /// one counted before it.
    /// </summary>
    private void onPlayerGetCheckInInfoResponse(PlayerGetCheckInInfoResponse rsp) {
        if (rsp != null && rsp.ErrorCode == PlayerGetCheckInInfoErrorCode.OK) {
            this.todayIndex = rsp.IsTodayChecked ? rsp.CheckedCount - 1 : rsp.CheckedCount;
            this.todayChecked = new[] { rsp.IsTodayChecked, rsp.IsTodayChecked2, rsp.IsTodayChecked3 };
        }
    }

    private bool onPlayerCheckInResponse(byte majorId, int minorId, object msg) {
        PlayerCheckInResponse rsp = msg as PlayerCheckInResponse;
        if (rsp != null && rsp.ErrorCode == PlayerCheckInErrorCode.OK && this.vipRewardPanel != null) {
            this.vipRewardPanel.checkOut(this.takingLine);
        }
        return true;
    }
}
