/*
 * Panel for drawing pets with gold or score, picked through four cards: 0 and 1 are single and ten
 * gold draws, 2 and 3 are single and ten score draws. initialize registers the server callbacks,
 * tags each card with its index and fills the balance labels, and starting preselects card 0 or 2.
 * Buying checks storage space and balance, locks the buy and close buttons, sends the request and
 * sets a busy flag. The draw response unlocks them and opens the result panel, token notifications
 * refresh the labels, and fixedUpdate redraws the free-draw countdown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Org.ValvoLix.Roc;

public sealed class LotteryHeroPanel2 : NGUIExtraWidget
{
    /// <summary>
    /// Minimum balances checked on the client before a draw is sent; gold is skipped once the
    /// free-draw countdown reaches zero.
    /// </summary>
    public const int LOTTERY_ONCE_GOLD = 280;
    public const int LOTTERY_TEN_GOLD = 2500;
    public const int LOTTERY_ONE_SCORE = 120;
    public const int LOTTERY_TEN_SCORE = 1000;

    public NGUIExtraButton closeBtn;
    public NGUIExtraButton addGoldBtn;
    public NGUIExtraButton addScoreBtn;
    public NGUIExtraButton buyBtn;
    public UILabel purpleCardMsgLab;
    public UILabel nextFreeTimeCountLab;
    public UILabel goldenLab;
    public UILabel scoreLab;
    public UILabel nextFreeTimeTitle;
    public NGUIExtraTab funcTab;
    public bool isFromDaily;
    public bool isHideJump;

    /// <summary>
    /// Fraction of a millisecond carried from frame to frame by fixedUpdate.
    /// </summary>
    private float timeStrip;
    /// <summary>
    /// Card index 0 to 3; picks the request kind in onBtnBuyClicked and is handed to the result
    /// panel.
    /// </summary>
    private int selectedCard;

    public NGUIExtraButton[] cardBtn = new NGUIExtraButton[4];
    public TweenScale[] cardEffect = new TweenScale[4];
    public UITexture[] selectedEffect = new UITexture[4];

    private List<int> lsLotteryHeroInfo = new List<int>();

    internal override void fixedUpdate()
    {
        // Example: a frame of 16.6 ms plus 0.5 carried gives elapsedMs 17 and leaves 0.1 in
        // timeStrip, so the labels refresh on nearly every frame.
        long elapsedMs = (long)(Time.deltaTime * 1000f + timeStrip);
        timeStrip = Time.deltaTime * 1000f + timeStrip - elapsedMs;

        if (elapsedMs >= 1)
        {
            if (MoeOfLegends.Util.gameMan.player.nowToNextFreeDrawPetTime > 0L)
            {
                // Example: 3,725,000 ms is 3725 s, shown as 01:02:05; hours are not wrapped at 24.
                long totalSeconds = MoeOfLegends.Util.gameMan.player.nowToNextFreeDrawPetTime / 1000L;
                long hours = totalSeconds / 3600L;
                long minutes = totalSeconds % 3600L / 60L;
                long seconds = totalSeconds % 60L;
                nextFreeTimeCountLab.text = string.Format("{0:00}:{1:00}:{2:00}", hours, minutes, seconds);
                // The title shifts left to make room for the countdown and is centred again when
                // the free draw is available.
                nextFreeTimeTitle.gameObject.transform.localPosition = new Vector3(-49f, -65f, 0f);
                nextFreeTimeTitle.text = string.Format("{0}", MoeOfLegends.Util._("Next Free Time"));
            }
            else
            {
                nextFreeTimeCountLab.text = string.Empty;
                nextFreeTimeTitle.gameObject.transform.localPosition = new Vector3(0f, -65f, 0f);
                nextFreeTimeTitle.text = string.Format("{0}", MoeOfLegends.Util._("Get once for free"));
            }
        }
    }

    protected override void starting()
    {
        base.starting();

        // isFromDaily preselects the single score card instead of the single gold card; only cards
        // 0 and 2 are touched here.
        if (!isFromDaily)
        {
            selectedCard = 0;
            selectedEffect[0].gameObject.SetActive(true);
            cardEffect[0].ResetToBeginning();
            cardEffect[0].PlayForward();
            selectedEffect[2].gameObject.SetActive(false);
            cardEffect[2].ResetToBeginning();
        }
        else
        {
            selectedCard = 2;
            selectedEffect[2].gameObject.SetActive(true);
            cardEffect[2].ResetToBeginning();
            cardEffect[2].PlayForward();
            selectedEffect[0].gameObject.SetActive(false);
            cardEffect[0].ResetToBeginning();
        }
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

    private void flashLotteryCount()
    {
        // values[15] is read as a running count placed in a 10-step cycle. Example: 14 gives 3,
        // showing "next 7 times"; 10 gives 9 and 0 gives -1, since C# remainder keeps the sign,
        // and both show the purple card message.
        long drawIndex = (MoeOfLegends.Util.gameMan.tokens.values[15] - 1L) % 10L;

        if (drawIndex != 9L && drawIndex != -1L)
        {
            purpleCardMsgLab.text = string.Format(MoeOfLegends.Util._("next[fcbb42]{0}[-]times you will get good card"), 10L - drawIndex);
        }
        else
        {
            purpleCardMsgLab.text = MoeOfLegends.Util._("This time to get purple card");
        }
    }

    private bool checkGolden(bool isOnce)
    {
        // Once the countdown reaches zero, every gold check passes, for single and ten draws
        // alike.
        if (MoeOfLegends.Util.gameMan.player.nowToNextFreeDrawPetTime > 0L)
        {
            long gold = MoeOfLegends.Util.gameMan.tokens.values[0];

            if (isOnce)
            {
                if (gold < LOTTERY_ONCE_GOLD)
                {
                    // A shortage opens the recharge flow; the callback turns off the VIP button on
                    // the RechargePanel it receives.
                    MoeOfLegends.Util.gameMan.tokens.onNoMoreGoldCoins((NGUIExtraWidget w) => (w as RechargePanel).setVipBtn(false));
                    return false;
                }
                return true;
            }

            if (gold < LOTTERY_TEN_GOLD)
            {
                MoeOfLegends.Util.gameMan.tokens.onNoMoreGoldCoins((NGUIExtraWidget w) => (w as RechargePanel).setVipBtn(false));
                return false;
            }
            return true;
        }
        return true;
    }

    private bool checkBag(bool isOnce)
    {
        Dictionary<PID, InventoryInfo> bagItems = MoeOfLegends.Util.gameMan.storage.getInventories(MOLStorage.SlotType.BAG);
        // Free slots are capacity minus current item count in both bag and pet storage; a single
        // draw needs one free in each, a ten draw needs ten in each.
        int bagFree = MoeOfLegends.Util.gameMan.storage.capacities[17] - bagItems.Count;
        Dictionary<PID, InventoryInfo> petItems = MoeOfLegends.Util.gameMan.storage.getInventories(MOLStorage.SlotType.PET);
        int petFree = MoeOfLegends.Util.gameMan.storage.capacities[20] - petItems.Count;

        if (isOnce)
        {
            if (bagFree < 1 || petFree < 1)
            {
                MoeOfLegends.Util.gameMan.storage.onNoMoreBagCapacity();
                return false;
            }
            return true;
        }

        if (bagFree < 10 || petFree < 10)
        {
            MoeOfLegends.Util.gameMan.storage.onNoMoreBagCapacity();
            return false;
        }
        return true;
    }

    private bool checkScore(bool isOnce)
    {
        long score = MoeOfLegends.Util.gameMan.tokens.values[11];

        if (isOnce)
        {
            if (score < LOTTERY_ONE_SCORE)
            {
                // isHideJump replaces the onNoMoreScore handling with a plain notice.
                if (isHideJump)
                {
                    MoeOfLegends.Util.nguiExtraMan.uiNotice.showNotice(MoeOfLegends.Util._("Lake of active"), Color.clear, Color.clear);
                }
                else
                {
                    MoeOfLegends.Util.gameMan.tokens.onNoMoreScore();
                }
                return false;
            }
            return true;
        }

        if (score < LOTTERY_TEN_SCORE)
        {
            if (isHideJump)
            {
                MoeOfLegends.Util.nguiExtraMan.uiNotice.showNotice(MoeOfLegends.Util._("Lake of active"), Color.clear, Color.clear);
            }
            else
            {
                MoeOfLegends.Util.gameMan.tokens.onNoMoreScore();
            }
            return false;
        }
        return true;
    }

    private void onTabChangeE(NGUIExtraControl oldTab, NGUIExtraControl newTab)
    {
        // Tab 1 opens the activity panel; tab 0 does nothing.
        int tabIndex = funcTab.getTabIndex(newTab);
        switch (tabIndex)
        {
            case 0:
                break;
            case 1:
                MoeOfLegends.Util.nguiExtraMan.showWidgetWithLoading("UI/panel_lottery_activity", "panel_lottery_activity", null, "FunctionWidget", 0);
                break;
        }
    }

    private void onBtnCloseClicked(NGUIExtraControl sender)
    {
        MoeOfLegends.Util.nguiExtraMan.destroyWidget(this);
    }

    private void onBtnCardClicked(NGUIExtraControl sender)
    {
        // initialize stores each card's index as a boxed int, so this unboxing expects exactly
        // that.
        int cardIndex = (int)sender.UserData;

        // Every card is reversed and cleared first, so only the chosen card's highlight remains.
        for (int i = 0; i < 4; i++)
        {
            cardEffect[i].PlayReverse();
            selectedEffect[i].gameObject.SetActive(false);
        }

        selectedEffect[cardIndex].gameObject.SetActive(true);
        cardEffect[cardIndex].PlayForward();
        selectedCard = cardIndex;
    }

    private void onBtnAddGoldClicked(NGUIExtraControl sender)
    {
        MoeOfLegends.Util.gameMan.tokens.onNoMoreGoldCoins((NGUIExtraWidget w) => (w as RechargePanel).setVipBtn(false));
    }

    private void onBtnAddScoreClicked(NGUIExtraControl sender)
    {
        MoeOfLegends.Util.gameMan.tokens.onNoMoreScore();
    }

    private void onBtnBuyClicked(NGUIExtraControl sender)
    {
        // The busy flag set after sending makes repeated clicks return here until the response
        // clears it.
        if (MoeOfLegends.Util.gameMan.isDoing(GameMan.DoingThing.PET_LOTTERY))
        {
            return;
        }

        PetDrawRequest request = new PetDrawRequest();

        // DrawType 1 is gold and 0 is score; CountType 0 is single and 1 is ten. Space is checked
        // before balance, so a full bag is reported first.
        switch (selectedCard)
        {
            case 0:
                request.DrawType = 1;
                request.CountType = 0;
                if (!checkBag(true))
                {
                    return;
                }
                if (!checkGolden(true))
                {
                    return;
                }
                break;
            case 1:
                request.DrawType = 1;
                request.CountType = 1;
                if (!checkBag(false))
                {
                    return;
                }
                if (!checkGolden(false))
                {
                    return;
                }
                break;
            case 2:
                request.DrawType = 0;
                request.CountType = 0;
                if (!checkBag(true))
                {
                    return;
                }
                if (!checkScore(true))
                {
                    return;
                }
                break;
            case 3:
                request.DrawType = 0;
                request.CountType = 1;
                if (!checkBag(false))
                {
                    return;
                }
                if (!checkScore(false))
                {
                    return;
                }
                break;
        }

        // Neither buy nor close can be clicked while the request is pending; onLotteryPetResponse
        // turns them back on.
        buyBtn.GetComponent<BoxCollider>().enabled = false;
        closeBtn.GetComponent<BoxCollider>().enabled = false;

        MoeOfLegends.Util.gameMan.msgMan.send<PetDrawRequest>(
            (byte)request.MajorId,
            (int)request.MinorId,
            request,
            ThriftSerializerPool.getInstance().getSerializer<PetDrawRequest>(null));

        MoeOfLegends.Util.gameMan.setDoing(GameMan.DoingThing.PET_LOTTERY, 5f);
    }

    protected override void initialize()
    {
        base.initialize();
        registerNetworkMessage();
        // onBtnCardClicked reads this index back to pick the card.
        for (int i = 0; i < cardBtn.Length; i++)
        {
            cardBtn[i].UserData = i;
        }
        funcTab.onTabChangeE += onTabChangeE;
        // Starting balances come from token index 0 for gold and 11 for score; onTokenNotify
        // refreshes them later.
        goldenLab.text = MoeOfLegends.Util.gameMan.tokens.values[0].ToString();
        scoreLab.text = MoeOfLegends.Util.gameMan.tokens.values[11].ToString();
        flashLotteryCount();
    }

    protected override void terminate()
    {
        // Removes the same handlers, ids and deserializers that registerNetworkMessage added.
        unregisterNetworkMessage();
        base.terminate();
    }

    private void registerNetworkMessage()
    {
        MoeOfLegends.Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PET_DRAW_RES, this.onLotteryPetResponse, ThriftSerializerPool.getInstance().getSerializer<PetDrawResponse>().deserialize);
        MoeOfLegends.Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_NTF, this.onTokenNotify, ThriftSerializerPool.getInstance().getSerializer<TokenNotify>().deserialize);
    }

    private void unregisterNetworkMessage()
    {
        // Returns silently when the game or message manager is already gone.
        if (MoeOfLegends.Util.gameMan == null || MoeOfLegends.Util.gameMan.msgMan == null)
        {
            return;
        }
        MoeOfLegends.Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PET_DRAW_RES, this.onLotteryPetResponse, ThriftSerializerPool.getInstance().getSerializer<PetDrawResponse>().deserialize, true);
        MoeOfLegends.Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_NTF, this.onTokenNotify, ThriftSerializerPool.getInstance().getSerializer<TokenNotify>().deserialize, true);
    }

    private bool onLotteryPetResponse(byte majorId, int minorId, object msg)
    {
        PetDrawResponse response = msg as PetDrawResponse;

        // Messages that aren't a PetDrawResponse are ignored but still return true. Buttons and
        // the busy flag are restored on any response, error or not; the result panel opens only on
        // OK.
        if (response != null)
        {
            buyBtn.GetComponent<BoxCollider>().enabled = true;
            closeBtn.GetComponent<BoxCollider>().enabled = true;
            MoeOfLegends.Util.gameMan.clearDoing(GameMan.DoingThing.PET_LOTTERY);

            if (response.ErrorCode == PetDrawErrorCode.OK)
            {
                if (response.CountType == 0)
                {
                    // A single draw keeps the response's list as is.
                    lsLotteryHeroInfo = response.InvCodes;
                }
                else
                {
                    // A ten draw inserts each code at a random index below the list's current
                    // length, reordering the server's list before it is shown.
                    System.Random random = new System.Random();
                    lsLotteryHeroInfo.Clear();
                    foreach (int invCode in response.InvCodes)
                    {
                        lsLotteryHeroInfo.Insert(random.Next(lsLotteryHeroInfo.Count), invCode);
                    }
                }

                // The result panel receives the chosen card and the list of item codes.
                ShowLotteryHeroPanel showPanel = MoeOfLegends.Util.nguiExtraMan.showWidget("UI/panel_show_lottery_hero", "panel_show_lottery_hero", null, 0) as ShowLotteryHeroPanel;
                showPanel.setup(selectedCard, lsLotteryHeroInfo, null);
            }
        }

        return true;
    }

    internal bool onTokenNotify(byte majorId, int minorId, object msg)
    {
        TokenNotify notify = msg as TokenNotify;

        // Each entry refreshes its own display: type 0 gold, 11 score, 15 the draw-cycle message.
        // Values are read from tokens.values, not from the entry itself.
        if (notify != null && notify.Tokens != null && notify.Tokens.Count > 0)
        {
            for (int i = 0, count = notify.Tokens.Count; i < count; i++)
            {
                if (notify.Tokens[i].Type == 0)
                {
                    goldenLab.text = MoeOfLegends.Util.gameMan.tokens.values[0].ToString();
                }
                else if (notify.Tokens[i].Type == 11)
                {
                    scoreLab.text = MoeOfLegends.Util.gameMan.tokens.values[11].ToString();
                }
                else if (notify.Tokens[i].Type == 15)
                {
                    flashLotteryCount();
                }
            }
        }
        else
        {
            // A null notification or an empty token list is only logged.
            Debug.LogError("Receive an interrupted TokenNotify message.");
        }

        return true;
    }
}
