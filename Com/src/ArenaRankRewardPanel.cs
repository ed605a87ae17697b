/*
 * Shows the arena reward after the player's best rank improves. setup stores the new and old best
 * ranks, and starting then calls setLabels, so setup must run before the panel starts. setLabels
 * adds up a coin value for every rank crossed between the two, with ranks capped at 20000, and
 * fills the three labels. Clicking the close button shows a notice built from the coin label's
 * text and then destroys the widget.
 */
using MoeOfLegends;
using System;
using UnityEngine;

public sealed class ArenaRankRewardPanel : NGUIExtraWidget
{

    #region 子类控件对象

    public NGUIExtraButton closeBtn;
    public UILabel upRankLab;
    public UILabel coinsLab;
    public UILabel newRankLab;
    public GuideModelSubPanel guideModel;

    #endregion

    /// <summary>
    /// Best ranks are stored counting from zero, because the label adds one when it shows them; a
    /// smaller number is a better rank.
    /// </summary>
    private int newHistoryRank;
    private int oldHistoryRank;

    public void setup(int newHistoryRank, int oldHistoryRank)
    {
        this.newHistoryRank = newHistoryRank;
        this.oldHistoryRank = oldHistoryRank;
    }

    protected override void initialize()
    {
        base.initialize();

        if (this.closeBtn == null) {
            this.closeBtn = this.getChildControl<NGUIExtraButton>("btn_get_reward");
        }
        this.closeBtn.clickCallbacks.Add(this.onBtnCloseClicked);

        if (this.upRankLab == null) {
            this.upRankLab = this.getChildControl<UILabel>("lab_up_rank");
        }
        if (this.coinsLab == null) {
            this.coinsLab = this.getChildControl<UILabel>("lab_coins");
        }
        if (this.newRankLab == null) {
            this.newRankLab = this.getChildControl<UILabel>("lab_new_rank");
        }
        if (this.guideModel == null) {
            this.guideModel = this.getChildControl<GuideModelSubPanel>("center");
        }
    }

    protected override void starting()
    {
        base.starting();
        this.setLabels();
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

    private void setLabels()
    {
        float arenaCoins = 0;
        long finalCoins = 0;

        // Ranks at or above 20000 earn nothing. If the new rank is not below this cap, the loop
        // never runs and the reward is 0.
        int maxMaxRank = Math.Min(this.oldHistoryRank, 20000);

        // Each pass handles one reward band and jumps index past the part of the band it covered.
        // For example, new=2 and old=12 give: 100 (rank 2), then 2×50 (ranks 3–4), then 5×30
        // (ranks 5–9), then 2×10 (ranks 10–11), for a total of 370.
        for (int index = this.newHistoryRank; index < maxMaxRank; )
        {
            int count = 1;
            if (index == 0)
                arenaCoins += 300 * 1f;
            else if (index == 1)
                arenaCoins += 200 * 1f;
            else if (index == 2)
                arenaCoins += 100 * 1f;
            else if (index >= 3 && index < 5)
            {
                // The count is limited by both the band's end and the old rank, so one step never
                // runs past either of them.
                count = Math.Min(maxMaxRank - index, 5 - index);
                arenaCoins += 50 * count;
            }
            else if (index >= 5 && index < 10)
            {
                count = Math.Min(maxMaxRank - index, 10 - index);
                arenaCoins += 30 * count;
            }
            else if (index >= 10 && index < 50)
            {
                count = Math.Min(maxMaxRank - index, 50 - index);
                arenaCoins += 10 * count;
            }
            else if (index >= 50 && index < 100)
            {
                count = Math.Min(maxMaxRank - index, 100 - index);
                arenaCoins += 5 * count;
            }
            else if (index >= 100 && index < 500)
            {
                count = Math.Min(maxMaxRank - index, 500 - index);
                arenaCoins += 2 * count;
            }
            else if (index >= 500 && index < 1000)
            {
                count = Math.Min(maxMaxRank - index, 1000 - index);
                arenaCoins += 0.5f * count;
            }
            else if (index >= 1000 && index < 5000)
            {
                count = Math.Min(maxMaxRank - index, 5000 - index);
                arenaCoins += 0.05f * count;
            }
            else if (index >= 5000 && index < 10000)
            {
                count = Math.Min(maxMaxRank - index, 10000 - index);
                arenaCoins += 0.02f * count;
            }
            else
            {
                count = Math.Min(maxMaxRank - index, 20000 - index);
                arenaCoins += 0.01f * count;
            }
            index += count;
        }
        // Fractional bands are rounded up. For example, 3 ranks at 0.05 give 0.15, which becomes 1
        // coin.
        finalCoins = (long)Math.Ceiling(arenaCoins);

        this.newRankLab.text = string.Format(Util._("{0} rank"), this.newHistoryRank + 1);
        this.coinsLab.text = finalCoins.ToString();
        // The gain shown is old minus new. A move from rank 12 to rank 2 shows as "Up 10 rank".
        this.upRankLab.text = string.Format(Util._("Up [43FF3E]{0}[-] rank"), this.oldHistoryRank - this.newHistoryRank);
    }

    private void onBtnCloseClicked(NGUIExtraControl sender)
    {
        // Reuses the coin label's text instead of recomputing, so setLabels must already have run.
        string noticeText = string.Format(Util._("Get {0}x{1}"), MOLTokens.getTokenName(MOLTokens.TokenType.GOLD_COIN), this.coinsLab.text);
        noticeText = string.Format("[fcfa35]{0}[-]", noticeText);
        Util.nguiExtraMan.uiNotice.showNotice(noticeText, Color.clear, Color.clear);
        // The widget is destroyed right after the notice is queued, so nothing else on this panel
        // runs after the click.
        Util.nguiExtraMan.destroyWidget(this);
    }
}
