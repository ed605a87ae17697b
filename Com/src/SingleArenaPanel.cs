/*
 * Runs a single-arena screen. It shows the player's challenge count and honor, then asks the
 * server for arena info, and the response fills the player's own item, the opponent items, the
 * rank label and the reward labels. Clicking an opponent sets selectedTargetInfo and moves the
 * fight button under it. Fighting needs that target, no remaining cooldown and a positive
 * challenge count; otherwise it routes to the clear-cooldown prompt or the buy-count flow.
 * remainTime is shared state that only refreshCD writes, once a second and on cooldown notifies,
 * and the fight check reads it. Network callbacks are added in initialize and removed in terminate
 * with the same arguments.
 */
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Fenbemex.ExMethod.Collection;
using MoeOfLegends;
using Org.ValvoLix.Roc;
using System;
using System.Linq;
using UnityEngine;

public sealed class SingleArenaPanel : NGUIExtraWidget {
    /// <summary>
    /// Used only as the denominator of the challenge-count label, e.g. "3/5"; it does not limit any
    /// value.
    /// </summary>
    const int SINGLE_ARENA_MAXIMUM = 5;

    public NGUIExtraButton formationBtn;
    public NGUIExtraButton readMeBtn;
    public NGUIExtraButton closeBtn;
    public NGUIExtraButton fightBtn;
    public NGUIExtraButton shopBtn;
    public NGUIExtraButton incSingleArenaCountBtn;
    public UILabel singleArenaCountLab;
    public NGUIExtraButton battleReportBtn;
    public NGUIExtraButton leaderboardBtn;
    public NGUIExtraButton getRewardBtn;
    public UILabel rewardRankLab;
    public UILabel rewardHonorLab;
    public UILabel ownHonorLab;
    public UILabel rankLab;
    public SingleArenaItem selfSingleArenaItem;
    public SingleArenaItem[] othersSingleArenaItems;
    public UILabel winComboCount;
    public UILabel cdLab;
    public UILabel cd2Lab;
    public NGUIExtraButton clearCdBtn;
    public NGUIExtraButton arenaFormationBtn;
    public UITexture loadingTex;

    /// <summary>
    /// Null while no opponent is selected; onBtnFightClicked refuses to fight until selectTarget
    /// sets it.
    /// </summary>
    ArenaSingleInfo selectedTargetInfo;
    BubbleEffect bubbleEffect;
    /// <summary>
    /// Once opponent data arrives, each bubble shown by bubbleEffect gets a random entry from this
    /// array as its text.
    /// </summary>
    public readonly string[] BUBBLE_TXT_ARR = new[] {
        Util._("Come hit me!"),
        Util._("Come what ever may!"),
        Util._("Do not look up"),
        Util._("hit me, if you can!"),
        Util._("Come! enjoy battle!"),
        Util._("Kid! Do not play dead!"),
    };
    SingleArenaItem currBubbleEffectItem;
    TimerInMillis timer;
    /// <summary>
    /// Stays zero until refreshCD first runs, so before the first one-second tick or cooldown
    /// notify the fight button skips the cooldown prompt.
    /// </summary>
    long remainTime;

    protected override void starting() {
        base.starting();
        // Kept disabled until refreshCD finds an active cooldown.
        clearCdBtn.Enable = false;
        singleArenaCountLab.text = string.Format("{0}/{1}", Util.gameMan.tokens.values[10], SINGLE_ARENA_MAXIMUM);
        ownHonorLab.text = Util.gameMan.tokens.values[4].ToString();

        // The reply arrives in onArenaSingleInfoResponse, which builds the rest of the panel.
        var request = new ArenaSingleInfoRequest();
        Util.gameMan.msgMan.send(request.MajorId, request.MinorId,
            request,
            ThriftSerializerPool.getInstance().getSerializer<ArenaSingleInfoRequest>());
    }

    internal override void closing() {
        base.closing();
    }

    internal override void pushing(bool isIn, float delay) {
        base.pushing(isIn, delay);

    }

    internal override void popping(bool isIn, float delay) {
        base.popping(isIn, delay);
    }

    /// <summary>
    /// Selects the clicked opponent and unselects all others. isSelected is read after select(), so
    /// selectedTargetInfo follows whatever state select() leaves rather than being set outright.
    /// </summary>
    void selectTarget(int index) {
        for (int i = 0; i < othersSingleArenaItems.Length; i++) {
            if (i == index) {
                othersSingleArenaItems[i].select();
                if (othersSingleArenaItems[i].isSelected) {
                    selectedTargetInfo = othersSingleArenaItems[i].TargetInfo;
                } else {
                    selectedTargetInfo = null;
                }
            } else {
                othersSingleArenaItems[i].unselect();
            }
        }
        // Bubbles restart only when no opponent is left selected; while one is selected they stay
        // stopped.
        if (othersSingleArenaItems.All(m => m.isSelected == false)) {
            bubbleEffect.reset();
            bubbleEffect.start();
        } else {
            bubbleEffect.stop();
        }
    }

    internal override void fixedUpdate() {
        base.fixedUpdate();

        bubbleEffect.update();

        // The timer is reset only after a refresh, so the labels refresh about once per second
        // however often fixedUpdate runs.
        var elapsedTime = timer.getElapsedTime();
        if (elapsedTime >= 1000L) { // 间隔1秒
            refreshCD();
            // 重置计时器
            timer.update();
        }

        // 资源读完后隐藏loading
        if (Util.resMan.getGroupProgress("Small") >= 1f) {
            // This check runs on every fixed update, so once the group is loaded the texture is
            // deactivated again each tick.
            loadingTex.gameObject.SetActive(false);
        }
    }


    void refreshCD() {
        // With a cooldown running, the remaining value is copied into remainTime, which blocks
        // fighting, and the clear button is enabled; otherwise everything is zeroed and hidden.
        if (Util.gameMan.cooldowns.getCooldown(5) > 0L) {
            remainTime = Util.gameMan.cooldowns.values[5];
            cdLab.text = Util.gameMan.cooldowns.getCooldownString(5);
            cd2Lab.text = Util._("Tired Time");
            clearCdBtn.Enable = true;
        } else {
            remainTime = 0L;
            cdLab.text = string.Empty;
            cd2Lab.text = string.Empty;
            clearCdBtn.Enable = false;
        }
    }

    void sendClearCDRequest() {
        CooldownClearRequest req = new CooldownClearRequest();
        req.Type = (CooldownType)5;
        Util.gameMan.msgMan.send(req.MajorId, req.MinorId,
            req,
            ThriftSerializerPool.getInstance().getSerializer<CooldownClearRequest>());
        // While CLEAR_CD is marked as in progress, onBtnClearCdClicked and onBtnFightClicked
        // return at once, so a second clear request cannot be sent.
        Util.gameMan.setDoing(GameMan.DoingThing.CLEAR_CD, 5f);
    }

    void onBtnCloseClicked(NGUIExtraControl sender) {
        Util.nguiExtraMan.destroyWidget(this);
    }

    void onFormationBtnClicked(NGUIExtraControl sender) {
        // The formation panel is not opened when the PET slot inventory is empty.
        if (Util.gameMan.storage.getInventories(MOLStorage.SlotType.PET).Count == 0) {
            Util.nguiExtraMan.uiNotice.showNotice(Util._("There is no pet in your party"), Color.clear, Color.clear);
            return;
        }
        // The formation type comes from the button's UserData, which must hold a boxed int or the
        // cast throws.
        var formationType = (int)sender.UserData;
        Util.nguiExtraMan.showWidgetWithLoading("UI/panel_pet2", "panel_pet2", (w) => {
            var petPanel2 = w as PetPanel2;
            petPanel2.GetComponentInChildren<UIPanel>().depth = 3;
            petPanel2.formationPanel.Instance.GetComponent<FormationPanel>().onPanelClose = (isChanged) => { }; // 实际用不到该事件,预先注册好,在关闭时不检查是否为null
            petPanel2.setupFormationType(formationType);
            petPanel2.setup(2, true, null);
            petPanel2.equipmentSubPanel.toggleLight(false);
            // Pushes the pet panel 100 units further along z from its current position.
            petPanel2.CachedTr.localPosition = new Vector3(petPanel2.CachedTr.localPosition.x, petPanel2.CachedTr.localPosition.y, petPanel2.CachedTr.localPosition.z) + new Vector3(0f, 0f, 100f);
        }, null, 0);
    }

    void onBtnFightClicked(NGUIExtraControl sender) {
        // A pending fight, reward claim or cooldown clear makes this click do nothing.
        if (Util.gameMan.isDoing(GameMan.DoingThing.SINGLE_ARENA_OPERATION)
            || Util.gameMan.isDoing(GameMan.DoingThing.CLEAR_CD)) {
            return;
        }

        if (remainTime > 0L) {
            var clearPriceInfo = Util.confMan.cdPriceConf.getInfoByCdType(5);
            // The cooldown in milliseconds is rounded up to whole minutes. For example, 90000 ms
            // is 1.5 minutes, which becomes 2, so the cost is twice clearPrice.
            var remainMinute = (float)Math.Ceiling((decimal)(Util.gameMan.cooldowns.getCooldown(5) / 1000f / 60f));
            var consumeTokens = (int)(clearPriceInfo.clearPrice * remainMinute);
            // CLEAR_CD is marked before the prompt is shown. Confirming sends the clear request,
            // and cancelling unmarks it, so the player cannot stack prompts.
            Util.gameMan.setDoing(GameMan.DoingThing.CLEAR_CD, 5f);
            Util.nguiExtraMan.uiNotice.showPrompt(string.Format(Util._("Ignoring fatigue, challenge? Only {0} gold coins!")
                    + "\r\n\r\n", consumeTokens),
                false, true, Color.clear, Color.clear,
                userData => {
                    sendClearCDRequest();
                },
                null, null, null,
                userData => {
                    Util.gameMan.clearDoing(GameMan.DoingThing.CLEAR_CD);
                },
                null, string.Empty);
            return;
        }

        if (selectedTargetInfo != null) {
            // Both parts of the id must match to treat the target as the player.
            if (selectedTargetInfo.PlayerId.Time == Util.gameMan.player.id.Time
                && selectedTargetInfo.PlayerId.ClockSeqAndNode == Util.gameMan.player.id.ClockSeqAndNode) {
                Util.nguiExtraMan.uiNotice.showNotice(Util._("You can't fight yourself"), Color.clear, Color.clear);
            }
            else if (Util.gameMan.tokens.values[10] > 0L) {
                // 发送挑战请求
                var fightRequest = new ArenaSingleFightRequest();
                fightRequest.TargetPlayerId = selectedTargetInfo.PlayerId;
                Util.gameMan.msgMan.send(fightRequest.MajorId, fightRequest.MinorId,
                    fightRequest,
                    ThriftSerializerPool.getInstance().getSerializer<ArenaSingleFightRequest>());
                // Marking the operation blocks further fight and reward clicks. The success path
                // is in onArenaSingleFightResponse.
                Util.gameMan.setDoing(GameMan.DoingThing.SINGLE_ARENA_OPERATION, 5f);
                Util.gameMan.maskPanel.showFightMask();
            } else {
                // With no challenges left, the click goes into the same purchase flow as the plus
                // button.
                onBtnIncreaseSingleArenaCountClicked(incSingleArenaCountBtn);
            }
        } else {
            Util.nguiExtraMan.uiNotice.showNotice(Util._("You must select a target first"), Color.clear, Color.clear);
        }
    }

    void onBtnShopClicked(NGUIExtraControl sender) {
        Util.nguiExtraMan.showWidgetWithLoading("UI/panel_shop", "panel_shop", (w) => {
            (w as ShopPanel).setup(MOLStorage.ShopType.HONOR_0, this, 0);
        }, null, 0);
    }

    void onBtnIncreaseSingleArenaCountClicked(NGUIExtraControl sender) {
        long maxCount;
        int nextLv;
        PlayerVipConf.Info nextVipInfo;
        // Fills maxCount, nextLv and nextVipInfo, which the checks and messages below use.
        Util.gameMan.tokens.getNextVipLevel(v => v.buySingleArenaCount,
            out maxCount, out nextLv, out nextVipInfo);
        var info = Util.confMan.playerVipConf.getInfoByVip(Util.gameMan.tokens.getVipLevel());
        // The checks run in order: full count, then the daily cap from maxCount, then the current
        // VIP allowance, and only then the purchase prompt.
        if (Util.gameMan.tokens.values[10] == MOLTokens.MAX_VALUE[10]) {
            Util.nguiExtraMan.uiNotice.showNotice(Util._("Has reached the maximum number of challenges, no need to purchase"), Color.clear, Color.clear);
        }
        else if (Util.gameMan.tokens.values[50] >= maxCount) {
            Util.nguiExtraMan.uiNotice.showNotice(Util._("You can't buy more single arena count today"), Color.clear, Color.clear);
        }
        else if (Util.gameMan.tokens.values[50] >= info.buySingleArenaCount) {
            Util.nguiExtraMan.uiNotice.showPrompt(string.Format(Util._("I'm sorry, today you buy single arena count has run out, immediately recharge VIP{0} immediately increase the upper limit {1}!"), nextLv, nextVipInfo.buySingleArenaCount),
                false, true, Color.clear, Color.clear,
                userData => {
                    Util.nguiExtraMan.showWidget("UI/panel_vip", "panel_vip", null);
                },
                null, null, null,
                null, null, string.Empty);
        }
        else {
            // The price is looked up by hero level, token value 50 and token type 10. The prompt
            // shows how many buys remain, e.g. an allowance of 5 with 2 used shows 3.
            var alchemyInfo = Util.confMan.tokenAlchemyConf.getInfoByJoin(new TokenAlchemyConf.JoinKey(Util.gameMan.hero.level, (int)Util.gameMan.tokens.values[50], 10));
            Util.nguiExtraMan.uiNotice.showPrompt(string.Format(Util._("Pay {0} gold coins to buy the single arena count(Can buy {1} times)."), alchemyInfo.price, info.buySingleArenaCount - Util.gameMan.tokens.values[50]),
                false, true, Color.clear, Color.clear,
                userData => {
                    var req = new TokenAlchemyRequest();
                    // On confirm only the request is sent; onTokenAlchemyResponse refreshes the
                    // count label.
                    req.TokenType = 10;
                    Util.gameMan.msgMan.send(req.MajorId, req.MinorId,
                        req,
                        ThriftSerializerPool.getInstance().getSerializer<TokenAlchemyRequest>());
                },
                null, null, null,
                null, null, "enable_buy_single_arena_count_pay_notice");
        }
    }

    void onBtnBattleReportClicked(NGUIExtraControl sender) {
        var panel = Util.nguiExtraMan.showWidget("UI/panel_battle_report", "panel_battle_report", null) as BattleReportPanel;
        // Opens the battle report panel and passes this panel to its setup.
        panel.setup(2, this, true, 2);
    }

    void onBtnLeaderboardClicked(NGUIExtraControl sender) {
		// When function 26 is locked, a notice shows its unlock level instead of opening the
		// panel.
		if (GameMan.isFuncUnlock(26)) {
			Util.nguiExtraMan.showWidgetWithLoading("UI/panel_leaderboard2", "panel_leaderboard2", (w) => {
                (w as LeaderboardPanel2).setup(2, this, true);
            }, null, 0);
		} else {
			Util.nguiExtraMan.uiNotice.showNotice(string.Format(Util._("Unlock {0} require role lv.{1}"), Util._("Leaderboard"), GameMan.getFuncUnlockLevel(26)), Color.clear, Color.clear);
		}
    }

    void onBtnGetRewardClicked(NGUIExtraControl sender) {
        // Ignored while another arena operation is pending; the request marks that operation
        // itself.
        if (Util.gameMan.isDoing(GameMan.DoingThing.SINGLE_ARENA_OPERATION)) {
            return;
        }
        var getRewardRequest = new ArenaSingleGetRewardRequest();
        Util.gameMan.msgMan.send(getRewardRequest.MajorId, getRewardRequest.MinorId,
            getRewardRequest, ThriftSerializerPool.getInstance().getSerializer<ArenaSingleGetRewardRequest>());
        Util.gameMan.setDoing(GameMan.DoingThing.SINGLE_ARENA_OPERATION, 5f);
    }

    void onBtnSingleArenaItemClicked(NGUIExtraControl sender) {
        // Finds the opponent whose button raised the click; -1 means the sender is not an opponent
        // item, and nothing happens.
        var index = othersSingleArenaItems.IndexOf(m => m.ThisBtn == sender);
        if (index > -1) {
            selectTarget(index);
            // The fight button is re-parented beside the chosen item and placed 130 units below
            // it.
            fightBtn.transform.parent = othersSingleArenaItems[index].transform.parent;
            fightBtn.transform.Set(othersSingleArenaItems[index].transform);
            fightBtn.transform.Set()
                .SetLocalPY(othersSingleArenaItems[index].transform.localPosition.y - 130f);
            // The fight button is shown only if the clicked item's tip_info child is active in the
            // hierarchy.
            fightBtn.CachedGo.SetActive(sender.transform.FindAllChild("tip_info").activeInHierarchy);
        }
    }

    void onBtnClearCdClicked(NGUIExtraControl sender) {
        // A clear already in progress makes this click do nothing.
        if (Util.gameMan.isDoing(GameMan.DoingThing.CLEAR_CD)) {
            return;
        }

        var clearPriceInfo = Util.confMan.cdPriceConf.getInfoByCdType(5);
        var remainMinute = (float)Math.Ceiling((decimal)(Util.gameMan.cooldowns.getCooldown(5) / 1000f / 60f));
        var consumeTokens = (int)(clearPriceInfo.clearPrice * remainMinute);

        // If token value 0 is below clearPrice, the recharge flow opens with its VIP button turned
        // off, instead of the prompt.
        if (Util.gameMan.tokens.values[0] < clearPriceInfo.clearPrice) {
            Util.gameMan.tokens.onNoMoreGoldCoins(
                (w) => {
                    (w as RechargePanel).setVipBtn(false);
                });
        } else {
            // The prompt shows the total cost worked out from the rounded-up minutes, as in
            // onBtnFightClicked.
            Util.nguiExtraMan.uiNotice.showPrompt(string.Format(Util._("Would you want to spend {0} gold coins to clear cd?")
                    + "\r\n\r\n", consumeTokens),
                false, true, Color.clear, Color.clear,
                userData => {
                    sendClearCDRequest();
                });
        }
    }

    protected override void initialize() {
        base.initialize();
        // The timer and bubble effect are created here because fixedUpdate and the info response
        // use them without null checks.
        timer = new TimerInMillis();
        bubbleEffect = new BubbleEffect();
        registerNetworkMessage();
    }

    protected override void terminate() {
        unregisterNetworkMessage();
        base.terminate();
    }

    private void registerNetworkMessage() {
        // Each callback is paired with its message type's deserializer; unregisterNetworkMessage
        // must pass the same arguments to remove them.
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.ARENA_SINGLE_INFO_RES, this.onArenaSingleInfoResponse, ThriftSerializerPool.getInstance().getSerializer<ArenaSingleInfoResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.ARENA_SINGLE_GET_REWARD_RES, this.onArenaSingleGetRewardResponse, ThriftSerializerPool.getInstance().getSerializer<ArenaSingleGetRewardResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.ARENA_SINGLE_FIGHT_RES, this.onArenaSingleFightResponse, ThriftSerializerPool.getInstance().getSerializer<ArenaSingleFightResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_ALCHEMY_RES, this.onTokenAlchemyResponse, ThriftSerializerPool.getInstance().getSerializer<TokenAlchemyResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_NTF, this.onTokenNotify, ThriftSerializerPool.getInstance().getSerializer<TokenNotify>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.COOLDOWN_NTF, this.onCooldownNotify, ThriftSerializerPool.getInstance().getSerializer<CooldownNotify>().deserialize);
    }

    private void unregisterNetworkMessage() {
        // Teardown skips removal when the game manager or its message manager is already gone.
        if (Util.gameMan == null || Util.gameMan.msgMan == null) {
            return;
        }
        // Mirrors the registrations one for one, with an extra true argument.
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.ARENA_SINGLE_INFO_RES, this.onArenaSingleInfoResponse, ThriftSerializerPool.getInstance().getSerializer<ArenaSingleInfoResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.ARENA_SINGLE_GET_REWARD_RES, this.onArenaSingleGetRewardResponse, ThriftSerializerPool.getInstance().getSerializer<ArenaSingleGetRewardResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.ARENA_SINGLE_FIGHT_RES, this.onArenaSingleFightResponse, ThriftSerializerPool.getInstance().getSerializer<ArenaSingleFightResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_ALCHEMY_RES, this.onTokenAlchemyResponse, ThriftSerializerPool.getInstance().getSerializer<TokenAlchemyResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_NTF, this.onTokenNotify, ThriftSerializerPool.getInstance().getSerializer<TokenNotify>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.COOLDOWN_NTF, this.onCooldownNotify, ThriftSerializerPool.getInstance().getSerializer<CooldownNotify>().deserialize, true);
    }

    internal bool onArenaSingleInfoResponse(byte majorId, int minorId, object msg) {
        // A null result means the message was not an ArenaSingleInfoResponse; a non-zero ErrorCode
        // leaves every label as it was.
        var rsp = msg as ArenaSingleInfoResponse;
        if (rsp != null) {
            if (rsp.ErrorCode == 0) {
                winComboCount.text = string.Format(Util._("{0} rounds in a row"), rsp.WinCombo);
                // A zero calculation time shows dashes and disables claiming. If the last claim is
                // at or after the calculation time, the reward shows as received and claiming is
                // also disabled.
                if (rsp.RewardRankCalculatedTime == 0L) {
                    rewardRankLab.text = Util._("Rank: [f6e850]--[-]");
                    rewardHonorLab.text = Util._("Reward Honor: [f6e850]--[-]");
                    getRewardBtn.Enable = false;
                }
                else if (rsp.LastGetRewardTime >= rsp.RewardRankCalculatedTime) {
                    rewardRankLab.text = Util._("Rank: [f6e850]--[-]");
                    rewardHonorLab.text = Util._("Reward Honor: [f6e850]Received[-]");
                    getRewardBtn.Enable = false;
                }
                else {
                    rewardRankLab.text = string.Format(Util._("Rank: [f6e850]{0}[-]"), rsp.RewardRank);
                    long rewardHonor;
                    // Honor is chosen by rank tier, e.g. RewardRank 49 falls in 10 to 49 and gives
                    // 200. Ranks of 500 or more, and negative ranks, fall to the final 50.
                    if (rsp.RewardRank == 0) {
                        rewardHonor = 500L;
                    }
                    else if (rsp.RewardRank == 1) {
                        rewardHonor = 300L;
                    }
                    else if (rsp.RewardRank == 2) {
                        rewardHonor = 280L;
                    }
                    else if (3 <= rsp.RewardRank && rsp.RewardRank < 10) {
                        rewardHonor = 250L;
                    }
                    else if (10 <= rsp.RewardRank && rsp.RewardRank < 50) {
                        rewardHonor = 200L;
                    }
                    else if (50 <= rsp.RewardRank && rsp.RewardRank < 100) {
                        rewardHonor = 160L;
                    }
                    else if (100 <= rsp.RewardRank && rsp.RewardRank < 200) {
                        rewardHonor = 120L;
                    }
                    else if (200 <= rsp.RewardRank && rsp.RewardRank < 500) {
                        rewardHonor = 80L;
                    }
                    else {
                        rewardHonor = 50L;
                    }
                    rewardHonorLab.text = string.Format(Util._("Reward Honor: [f6e850]{0}[-]"), rewardHonor);
                    getRewardBtn.Enable = true;
                }
                selfSingleArenaItem.setup(rsp.SelfInfo);
                // rankNum turns the 0-based server rank into a 1-based one. LastOrDefault returns
                // 0 when rankNum is at most 100, so the label shows rankNum itself. For example, a
                // server Rank of 49 shows 50.
                int[] selfRankGroup = new int[5] { 100, 200, 300, 400, 500 };
                var rankNum = rsp.SelfInfo.Rank + 1;
                var selfRank = selfRankGroup.LastOrDefault(m => rankNum - m > 0);
                // Above 100, the label shows the offset inside a 100-wide group. For example,
                // rankNum 250 gives a group of 200 and shows 50. A rankNum of 501 or more gives
                // 500 and shows "Not on list".
                rankLab.text = selfRank >= 500 ? Util._("Not on list") : (rankNum - selfRank).ToString();
                if (rsp.OthersInfo != null) {
                    // Only as many items as both the response and the panel hold are filled, so
                    // extra opponents are dropped.
                    for (int i = 0, max = Math.Min(rsp.OthersInfo.Count, othersSingleArenaItems.Length); i < max; i++) {
                        othersSingleArenaItems[i].setup(rsp.OthersInfo[i]);
                        // Handlers are cleared before adding so that repeated info responses do
                        // not stack click handlers.
                        othersSingleArenaItems[i].ThisBtn.clickCallbacks.Clear();
                        othersSingleArenaItems[i].ThisBtn.clickCallbacks.Add(onBtnSingleArenaItemClicked);
                    }
                    // Hides unused items; when the response has at least as many opponents as
                    // there are items, this loop does not run.
                    for (int i = rsp.OthersInfo.Count; i < othersSingleArenaItems.Length; i++) {
                        othersSingleArenaItems[i].CachedGo.SetActive(false);
                    }
                }
                else {
                    for (int i = 0; i < othersSingleArenaItems.Length; i++) {
                        othersSingleArenaItems[i].CachedGo.SetActive(false);
                    }
                }
                // 查看是否是历史新高,不提前起头判断是因为如果为达标
                if (Util.gameMan.player.singleArenaHistoryRank < int.MaxValue && Util.gameMan.player.singleArenaHistoryRank > rsp.SelfInfo.HistoryRank) {
                    // The reward panel opens only when a history rank is stored and the new
                    // HistoryRank is lower than it. The stored value is read here before the next
                    // line overwrites it.
                    var arenaRankRewardPanel = Util.nguiExtraMan.showWidget("UI/panel_arena_rank_reward", "panel_arena_rank_reward", null)
                        as ArenaRankRewardPanel;
                    arenaRankRewardPanel.setup(rsp.SelfInfo.HistoryRank, Util.gameMan.player.singleArenaHistoryRank);
                }
                // 记录历史排名
                Util.gameMan.player.singleArenaHistoryRank = rsp.SelfInfo.HistoryRank;
            }
        } else {
            // Logged when the message is not an ArenaSingleInfoResponse; the handler still returns
            // true.
            Debug.LogError("Receive an interrupted ArenaSingleInfoResponse message.");
        }
        // Bubble setup depends only on OthersInfo being present, so it also runs when ErrorCode is
        // non-zero.
        if (rsp != null && rsp.OthersInfo != null) {
            var effectGroup = othersSingleArenaItems.Take(Math.Min(rsp.OthersInfo.Count, othersSingleArenaItems.Length));
            if (effectGroup.Count() > 0) {
                // Bubbles cover the same leading items that received opponent data.
                bubbleEffect.init(effectGroup.ConvertAll(m => m.bubbleSpr).ToArray(), effectGroup.ConvertAll(m => m.bubbleLab).ToArray());
                bubbleEffect.onBubbleDisplay = (spr, lab) => {
                    lab.text = BUBBLE_TXT_ARR.RndSelect();
                };
                bubbleEffect.start();
            }
        }
        return true;
    }

    bool onArenaSingleGetRewardResponse(byte majorId, int minorId, object msg) {
        var rsp = msg as ArenaSingleGetRewardResponse;
        if (rsp != null) {
            if (rsp.ErrorCode == 0) {
                // After a successful claim, the labels switch to the received state without a new
                // info request.
                rewardRankLab.text = (Util._("Rank: [f6e850]--[-]"));
                rewardHonorLab.text = (Util._("Reward Honor: [f6e850]Received[-]"));
                getRewardBtn.Enable = false;
            }
        } else {
            Debug.LogError("Receive corrupted ArenaSingleGetRewardResponse.");
        }
        return true;
    }

    bool onArenaSingleFightResponse(byte majorId, int minorId, object msg) {
        var rsp = msg as ArenaSingleFightResponse;
        if (rsp != null) {
            if (rsp.ErrorCode == 0) {
                // A successful challenge destroys this panel and schedules panel_single_arena to
                // be shown.
                Util.nguiExtraMan.destroyWidget(this);
                Util.nguiExtraMan.delayShowWidget("UI/panel_single_arena", "panel_single_arena", null, "FunctionWidget", 0);
            }
        } else {
            Debug.LogError("Receive corrupted ArenaSingleFightResponse.");
        }
        return true;
    }

    bool onTokenAlchemyResponse(byte majorId, int minorId, object msg) {
        var rsp = msg as TokenAlchemyResponse;
        if (rsp != null) {
            if (rsp.ErrorCode == 0) {
                // The label is rebuilt from the shared token values, not from fields of the
                // response.
                singleArenaCountLab.text = string.Format("{0}/{1}", Util.gameMan.tokens.values[10], SINGLE_ARENA_MAXIMUM);
            }
        }
        return true;
    }

    bool onTokenNotify(byte majorId, int minorId, object msg) {
        var req = msg as TokenNotify;
        if (req != null) {
            // Any token notify refreshes both the honor and challenge-count labels, whichever
            // token changed.
            ownHonorLab.text = Util.gameMan.tokens.values[4].ToString();
            singleArenaCountLab.text = string.Format("{0}/{1}", Util.gameMan.tokens.values[10], SINGLE_ARENA_MAXIMUM);
        }
        return true;
    }

    internal bool onCooldownNotify(byte majorId, int minorId, object msg) {
        var notify = msg as CooldownNotify;
        if (notify != null) {
            // Refreshing here as well as on the one-second tick makes cooldown changes show at
            // once.
            refreshCD();
        } else {
            Debug.LogError("Receive an interrupted CooldownNotify message.");
        }
        return true;
    }
}
