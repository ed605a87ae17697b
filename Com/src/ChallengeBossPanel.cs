/*
 * Lists a chapter's challenge teams three per page and lets the player pick one to challenge or
 * mop up. setup builds the team list, computes the last page index and picks the starting page.
 * refreshItems fills the three ChallengeBossItem slots and passes a chosen slot to
 * onBtnBossItemsClicked as a code click, which records the current team and plays the select
 * animations. starting fills the count label, page buttons, bubble texts and two side avatars.
 * Network callbacks registered in initialize and removed in terminate refresh the count label,
 * reopen the panel after a successful challenge and update a slot after a mop-up.
 */
using System;
using System.Collections.Generic;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using MoeOfLegends;
using Org.ValvoLix.Roc;
using UnityEngine;

public sealed class ChallengeBossPanel : NGUIExtraWidget
{
    public const int CHALLENGE_TEAM_ITEM_OFFSET_X = 200;

    /// <summary>
    /// Index i in both arrays is treated as the same slot: onBtnBossItemsClicked matches a control
    /// in bossItemsCtrl and selects the bossItems entry at that index.
    /// </summary>
    public ChallengeBossItem[] bossItems = new ChallengeBossItem[3];
    public NGUIExtraControl[] bossItemsCtrl = new NGUIExtraControl[3];
    public NGUIExtraButton closeBtn;
    public UILabel challengeBossCountLab;
    public NGUIExtraButton addChallengeBossCountBtn;
    public NGUIExtraButton challengeBtn;
    public NGUIExtraButton mopUpBtn;
    public NGUIExtraButton prevBtn;
    public NGUIExtraButton nextBtn;
    public PlayMakerObject bubblePMObj;
    public Transform avatarBaddyTr;
    public Transform avatarHeroTr;
    public UITexture loadingTex;

    private int challengeCapter;
    /// <summary>
    /// Party to open on, with 0 meaning none; it is kept after setup, so each later refreshItems
    /// also prefers this party whenever its page is shown.
    /// </summary>
    private int mobPartyId;
    private ChallengeTeamConf.Info currentChallengeTeamInfo;
    private MobPartyConf.Info currentMobPartyInfo;
    /// <summary>
    /// Zero-based; maxPage holds the last valid page index, not a page count.
    /// </summary>
    private int currentPage;
    private int maxPage;
    private List<ChallengeTeamConf.Info> challengeTeamInfoList;
    /// <summary>
    /// Last selected slot control; OnEnable passes it back to the click handler.
    /// </summary>
    private NGUIExtraControl currentItemCtl;
    private long maxChallengeBossCount;
    /// <summary>
    /// Set just before a programmatic call to onBtnBossItemsClicked so that call skips the
    /// loaded-avatar check; the handler clears it.
    /// </summary>
    private bool isCodeClick;

    public void setup(int challengeCapter, int mobPartyId = 0)
    {
        this.challengeCapter = challengeCapter;
        this.mobPartyId = mobPartyId;

        // 计算总共有多少页
        challengeTeamInfoList = Util.confMan.challengeTeamConf.getInfoByChapterId(challengeCapter);
        // maxPage ends as the last zero-based page: 7 teams give 7/3-1=1, plus 1 for the
        // remainder, so 2 (pages 0 to 2); 6 teams give 1 with no remainder. An empty list gives
        // -1, and refreshItems then hides all three slots.
        maxPage = challengeTeamInfoList.Count / 3 - 1;
        if (challengeTeamInfoList.Count % 3 > 0)
        {
            ++maxPage;
        }

        int showIndex = 0;
        // A requested party takes priority: the first team with that partyId sets showIndex; if
        // none matches, it stays 0.
        if (mobPartyId > 0)
        {
            int i = 0;
            for (int iCount = challengeTeamInfoList.Count; i < iCount; ++i)
            {
                ChallengeTeamConf.Info challengeTeamInfo = challengeTeamInfoList[i];
                if (challengeTeamInfo.partyId == mobPartyId)
                {
                    showIndex = i;
                    break;
                }
            }
        }
        else
        {
            int i = 0;
            // Without a request the loop never breaks, so showIndex ends at the last team unlocked
            // by hero level and prerequisite party, or at 0 if there is none.
            for (int iCount = challengeTeamInfoList.Count; i < iCount; ++i)
            {
                ChallengeTeamConf.Info challengeTeamInfo = challengeTeamInfoList[i];
                if (challengeTeamInfo.requireLevel <= Util.gameMan.hero.level)
                {
                    if (challengeTeamInfo.requirePartyId == 0
                        || Util.gameMan.player.challengeExploits.ContainsKey(challengeTeamInfo.requirePartyId))
                    {
                        showIndex = i;
                    }
                }
            }
        }

        // Integer division maps the team index to its page; for example, index 4 with three slots
        // lands on page 1.
        currentPage = showIndex / bossItems.Length;
        refreshItems();
    }
    
    override protected void starting()
    {
        base.starting();

        // Token slot 7 feeds the count label as current/max; onTokenNotify and the add-count
        // handler use the same slot.
        maxChallengeBossCount = MOLTokens.MAX_VALUE[7];
        challengeBossCountLab.text = Util.gameMan.tokens.values[7] + "/" + maxChallengeBossCount;

        // Prev is disabled on the first page and next on the last; the paging handlers keep both
        // in step after that.
        if (currentPage <= 0)
        {
            prevBtn.Enable = false;
        }
        else
        {
            prevBtn.Enable = true;
        }
        if (currentPage >= maxPage)
        {
            nextBtn.Enable = false;
        }
        else
        {
            nextBtn.Enable = true;
        }
        // The bubble's PlayMaker FSM reads its four lines from the string variables currentText0
        // to currentText3.
        bubblePMObj.PlayMakerFSM.Fsm.GetFsmString("currentText0").Value = Util._("Want to save the hero? Try them!!!");
        bubblePMObj.PlayMakerFSM.Fsm.GetFsmString("currentText1").Value = Util._("Want to take hero soul from me? It is impossible!!!");
        bubblePMObj.PlayMakerFSM.Fsm.GetFsmString("currentText2").Value = Util._("Hero upgrade will be more powerful, will I tell you~");
        bubblePMObj.PlayMakerFSM.Fsm.GetFsmString("currentText3").Value = Util._("You capture hero soul a little every time, but I have all!");

        // Loads a fixed mob resource and the hero's body into the two side avatars with the shared
        // Util callbacks, all in the Small group that fixedUpdate tracks.
        MobResourceConf.Info mobResInfo = Util.confMan.mobResourceConf.getInfoById(20006002);
        Util.resMan.loadResource("prefabs/characters/" + mobResInfo.filename, mobResInfo.objectName, typeof(MOLMob), 0, Util.onUIAvatarLoaded,
            avatarBaddyTr, "Small", false, false);
        Util.resMan.loadResource("prefabs/animations/" + mobResInfo.animFilename, "idle1", typeof(AnimationClip), 0, Util.onUIAvatarAnimationLoaded,
            avatarBaddyTr, "Small", false, false);

        int bodyId = Util.gameMan.hero.getBodyResId();
        MobResourceConf.Info heroResInfo = Util.confMan.mobResourceConf.getInfoById(bodyId);
        Util.resMan.loadResource("prefabs/characters/" + heroResInfo.filename, heroResInfo.objectName, typeof(MOLMob), 0, Util.onUIAvatarLoaded,
            avatarHeroTr, "Small", false, false);
        Util.resMan.loadResource("prefabs/animations/" + heroResInfo.animFilename, "idle1",
            typeof(AnimationClip), 0, Util.onUIAvatarAnimationLoaded, avatarHeroTr, "Small", false, false);
    }

    override internal void closing()
    {
        base.closing();
    }

    internal void OnEnable()
    {
        // Replays the last selection as a code click; the handler still returns early when that
        // party is already current.
        if (currentItemCtl != null)
        {
            isCodeClick = true;
            onBtnBossItemsClicked(currentItemCtl);
        }

        // Both side avatars go back to idle1 when the panel is shown again.
        if (avatarBaddyTr.childCount > 0)
        {
            Transform avatarObjTr = avatarBaddyTr.GetChild(0);
            if (avatarObjTr.animation != null)
            {
                avatarObjTr.animation.Play("idle1");
            }
        }
        if (avatarHeroTr.childCount > 0)
        {
            Transform avatarObjTr = avatarHeroTr.GetChild(0);
            if (avatarObjTr.animation != null)
            {
                avatarObjTr.animation.Play("idle1");
            }
        }
    }

    override internal void fixedUpdate()
    {
        base.fixedUpdate();

        // The loading texture stays until every request in the Small group, including the slot
        // avatars, has finished.
        if (Util.resMan.getGroupProgress("Small") >= 1.0f)
        {
            loadingTex.gameObject.SetActive(false);
        }
    }

    private void refreshItems()
    {
        NGUIExtraControl selectCtl = null;
        int i = 0;
        for (int iCount = bossItems.Length; i < iCount; ++i)
        {
            // Slots past the list end on a last page with fewer than three teams are hidden.
            int mobPartyIndex = i + currentPage * 3;
            if (mobPartyIndex >= challengeTeamInfoList.Count)
            {
                bossItemsCtrl[i].gameObject.SetActive(false);
                continue;
            }
            bossItemsCtrl[i].gameObject.SetActive(true);
            ChallengeTeamConf.Info challengeTeamInfo = challengeTeamInfoList[mobPartyIndex];
            // A team with no exploit entry shows the full 3; otherwise the entry's Count is shown.
            long count = 3;
            if (Util.gameMan.player.challengeExploits.ContainsKey(challengeTeamInfo.partyId))
            {
                ChallengeExploitInfo challengeExploitInfo = Util.gameMan.player.challengeExploits[challengeTeamInfo.partyId];
                count = challengeExploitInfo.Count;
            }
            bossItems[i].setup(challengeTeamInfo, count);
            // UserData carries the partyId that onBtnBossItemsClicked reads back with an int cast.
            bossItemsCtrl[i].UserData = challengeTeamInfo.partyId;

            // Same rule as setup: the requested party if it is on this page; otherwise the last
            // unlocked team on the page overrides earlier ones.
            if (mobPartyId > 0)
            {
                if (challengeTeamInfo.partyId == mobPartyId)
                {
                    selectCtl = bossItemsCtrl[i];
                }
            }
            else if (challengeTeamInfo.requireLevel <= Util.gameMan.hero.level)
            {
                if (challengeTeamInfo.requirePartyId == 0
                    || Util.gameMan.player.challengeExploits.ContainsKey(challengeTeamInfo.requirePartyId))
                {
                    selectCtl = bossItemsCtrl[i];
                }
            }
        }

        isCodeClick = true;
        // Falls back to slot 0 when nothing qualifies; isCodeClick lets this call bypass the
        // loaded-avatar check, since the slots have only just started loading.
        onBtnBossItemsClicked(selectCtl == null ? bossItemsCtrl[0] : selectCtl);
    }

    private void onBtnCloseClicked(NGUIExtraControl sender)
    {
        Util.nguiExtraMan.destroyWidget(this);
    }

    private void onBtnAddChallengeBossCountClicked(NGUIExtraControl sender)
    {
        long nowChallengeBodssCount = Util.gameMan.tokens.values[7];
        // No purchase is offered once token slot 7 has reached its maximum.
        if (nowChallengeBodssCount >= maxChallengeBossCount)
        {
            Util.nguiExtraMan.uiNotice.showNotice(Util._("Already reach the max challenge boss count"));
            return;
        }

        // The price row is keyed by hero level, the current value of token slot 47 and token type
        // 7; a missing key ends the offer with the notice below.
        TokenAlchemyConf.JoinKey joinKey = new TokenAlchemyConf.JoinKey(Util.gameMan.hero.level, (int)Util.gameMan.tokens.values[47], 7);
        Dictionary<TokenAlchemyConf.JoinKey, TokenAlchemyConf.Info> joinMap = Util.confMan.tokenAlchemyConf.getJoinMap();
        if (!joinMap.ContainsKey(joinKey))
        {
            Util.nguiExtraMan.uiNotice.showNotice(Util._("Today buying challenge boss count is finished"));
            return;
        }

        TokenAlchemyConf.Info tokenAlchemyInfo = Util.confMan.tokenAlchemyConf.getInfoByJoin(joinKey);
        // The number of remaining buys shown is MAX_VALUE[47] minus the current value of slot 47.
        Util.nguiExtraMan.uiNotice.showPrompt(string.Format(Util._("Cost {0} gold coins to add challenge boss count(Can buy {1} times)."),
            tokenAlchemyInfo.price, MOLTokens.MAX_VALUE[47] - Util.gameMan.tokens.values[47]), false, true, Color.clear, Color.clear,
            userData =>
            {
                // Runs only when the prompt is confirmed; the count label is updated later by
                // onTokenNotify, not here.
                TokenAlchemyRequest request = new TokenAlchemyRequest();
                request.TokenType = 7;
                Util.gameMan.msgMan.send((byte)request.MajorId, request.MinorId, request,
                    ThriftSerializerPool.getInstance().getSerializer<TokenAlchemyRequest>());
            }, null, null, null, null, null, "enable_buy_challenge_boss_count_pay_notice");
    }

    private void onBtnBossItemsClicked(NGUIExtraControl sender)
    {
        // Clicking the team that is already current does nothing.
        if (currentMobPartyInfo != null && currentMobPartyInfo.id == (int)sender.UserData)
        {
            // 已经是这个区域的信息
            return;
        }
        ChallengeBossItem challengeBossItem = sender.GetComponent<ChallengeBossItem>();
        // The current team is recorded only after this check, so a user click on an unloaded slot
        // changes nothing.
        if (!isCodeClick)
        {
            if (!challengeBossItem.getResourceLoaded())
            {
                return;
            }
        }
        else
        {
            isCodeClick = false;
        }
        // The challenge, mop-up and response handlers later read the team recorded here.
        currentChallengeTeamInfo = challengeBossItem.ChallengeTeamInfo;
        currentMobPartyInfo = challengeBossItem.MobPartyInfo;
        currentItemCtl = sender;

        int i = 0;
        for (int iCount = bossItemsCtrl.Length; i < iCount; ++i)
        {
            // The clicked slot plays its forward tween and other visible slots are sent back;
            // hidden slots are left alone.
            if (bossItemsCtrl[i].Equals(sender))
            {
                bossItems[i].selectAvatar(true);
            }
            else if (bossItemsCtrl[i].gameObject.activeSelf)
            {
                bossItems[i].selectAvatar(false);
            }
        }

        // Mop-up is offered only for a party that already has an exploit entry.
        mopUpBtn.Enable = Util.gameMan.player.challengeExploits.ContainsKey(currentChallengeTeamInfo.partyId);
    }

    private void onBtnChallengeClicked(NGUIExtraControl sender)
    {
        // A team is locked when the hero level is too low or a prerequisite party has no exploit
        // entry; this is the same rule used to choose the default slot.
        if ((currentChallengeTeamInfo.requireLevel > Util.gameMan.hero.level)
            || (currentChallengeTeamInfo.requirePartyId > 0
            && !Util.gameMan.player.challengeExploits.ContainsKey(currentChallengeTeamInfo.requirePartyId)))
        {
            Util.nguiExtraMan.uiNotice.showNotice(Util._("The challenge team is locked"));
            return;
        }

        // A party without an exploit entry passes this check; one with a Count of 0 or less is
        // refused.
        if (Util.gameMan.player.challengeExploits.ContainsKey(currentMobPartyInfo.id))
        {
            ChallengeExploitInfo challengeExploitInfo = Util.gameMan.player.challengeExploits[currentMobPartyInfo.id];
            if (challengeExploitInfo.Count <= 0)
            {
                Util.nguiExtraMan.uiNotice.showNotice(Util._("No more challenge this boss count"));
                return;
            }
        }

        // When slot 7 is at zero, the tokens object handles it and the battle panel is not opened.
        if (Util.gameMan.tokens.values[7] <= 0)
        {
            Util.gameMan.tokens.onNoMoreChallengeBossCount();
        }
        else
        {
            FriendJoinBattlePanel widget = Util.nguiExtraMan.showWidget("UI/panel_friend_join_battle", "panel_friend_join_battle", 
                "FunctionWidget") as FriendJoinBattlePanel;
            // The friend panel receives this panel's GameObject along with the chosen team, and
            // its invite button is hidden.
            widget.setup(currentChallengeTeamInfo, currentMobPartyInfo, CachedGo);
            widget.inviteFriendBtn.CachedGo.SetActive(false);
        }
    }

    private void onBtnMopUpClicked(NGUIExtraControl sender)
    {
        // Ignored while an earlier mop-up request is still marked as in progress.
        if (Util.gameMan.isDoing(GameMan.DoingThing.CHALLENGE_TEAM))
        {
            return;
        }

        // The lock rule is not rechecked here; the button is enabled only for parties that have an
        // exploit entry.
        if (Util.gameMan.player.challengeExploits.ContainsKey(currentMobPartyInfo.id))
        {
            ChallengeExploitInfo challengeExploitInfo = Util.gameMan.player.challengeExploits[currentMobPartyInfo.id];
            if (challengeExploitInfo.Count <= 0)
            {
                Util.nguiExtraMan.uiNotice.showNotice(Util._("No more challenge this boss count"));
                return;
            }
        }

        if (Util.gameMan.tokens.values[7] <= 0)
        {
            Util.gameMan.tokens.onNoMoreChallengeBossCount();
            return;
        }

        ChallengeMopUpRequest request = new ChallengeMopUpRequest();
        request.Chapter = currentChallengeTeamInfo.chapterId;
        request.MobPartyCode = currentMobPartyInfo.id;
        Util.gameMan.msgMan.send((byte)request.MajorId, request.MinorId, request,
            ThriftSerializerPool.getInstance().getSerializer<ChallengeMopUpRequest>());

        // Marking the request as in progress with 10.0f makes the isDoing check above block repeat
        // sends.
        Util.gameMan.setDoing(GameMan.DoingThing.CHALLENGE_TEAM, 10.0f);
    }

    private void onBtnPrevClicked(NGUIExtraControl sender)
    {
        // Paging waits for every shown slot to finish loading, so refreshItems never reloads a slot
        // whose load is still running.
        int i = 0;
        for (int iCount = bossItems.Length; i < iCount; ++i)
        {
            if (bossItemsCtrl[i].gameObject.activeSelf && !bossItems[i].getResourceLoaded())
            {
                return;
            }
        }

        // The lower bound rests on prevBtn being disabled on page 0; this method does not check
        // it.
        --currentPage;
        refreshItems();
        if (currentPage <= 0)
        {
            prevBtn.Enable = false;
        }
        // Any page below maxPage has a following page, so next is enabled again.
        if (currentPage < maxPage)
        {
            nextBtn.Enable = true;
        }
    }

    private void onBtnNextClicked(NGUIExtraControl sender)
    {
        // Same loading guard as onBtnPrevClicked.
        int i = 0;
        for (int iCount = bossItems.Length; i < iCount; ++i)
        {
            if (bossItemsCtrl[i].gameObject.activeSelf && !bossItems[i].getResourceLoaded())
            {
                return;
            }
        }

        // The upper bound rests on nextBtn being disabled at maxPage.
        ++currentPage;
        refreshItems();
        if (currentPage >= maxPage)
        {
            nextBtn.Enable = false;
        }
        if (currentPage > 0)
        {
            prevBtn.Enable = true;
        }
    }

    protected override void initialize()
    {
        base.initialize();
        // The callbacks stay registered for the widget's lifetime, from initialize until
        // terminate.
        registerNetworkMessage();
    }

    protected override void terminate()
    {
        unregisterNetworkMessage();
        base.terminate();
    }

    private void registerNetworkMessage()
    {
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_NTF, this.onTokenNotify, ThriftSerializerPool.getInstance().getSerializer<TokenNotify>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.CHALLENGE_TEAM_RES, this.onChallengeTeamResponse, ThriftSerializerPool.getInstance().getSerializer<ChallengeTeamResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.CHALLENGE_MOP_UP_RES, this.onChallengeMopUpResponse, ThriftSerializerPool.getInstance().getSerializer<ChallengeMopUpResponse>().deserialize);
    }

    private void unregisterNetworkMessage()
    {
        // Removal is skipped when the game manager or its message manager is already gone.
        if (Util.gameMan == null || Util.gameMan.msgMan == null)
        {
            return;
        }
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_NTF, this.onTokenNotify, ThriftSerializerPool.getInstance().getSerializer<TokenNotify>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.CHALLENGE_TEAM_RES, this.onChallengeTeamResponse, ThriftSerializerPool.getInstance().getSerializer<ChallengeTeamResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.CHALLENGE_MOP_UP_RES, this.onChallengeMopUpResponse, ThriftSerializerPool.getInstance().getSerializer<ChallengeMopUpResponse>().deserialize, true);
    }

    internal bool onTokenNotify(byte majorId, int minorId, object msg)
    {
        TokenNotify tokenNotify = msg as TokenNotify;
        // Only a notify that includes a type 7 entry updates the label, and the value comes from
        // Util.gameMan.tokens rather than from that entry.
        if (tokenNotify != null
            && tokenNotify.Tokens != null && tokenNotify.Tokens.Count > 0)
        {
            int i = 0;
            for (int iCount = tokenNotify.Tokens.Count; i < iCount; ++i)
            {
                if (tokenNotify.Tokens[i].Type == 7)
                {
                    challengeBossCountLab.text = Util.gameMan.tokens.values[7] + "/" + maxChallengeBossCount;
                    break;
                }
            }
        }
        else
        {
            Debug.LogError("Receive an interrupted TokenNotify message.");
        }
        // Returns true in every case, including a malformed message.
        return true;
    }

    internal bool onChallengeTeamResponse(byte majorId, int minorId, object msg)
    {
        ChallengeTeamResponse response = msg as ChallengeTeamResponse;

        if (response != null)
        {
            // On success the panel is destroyed and reopened through delayShowWidget with the same
            // chapter and the response's party, so the new panel opens on that team's page with it
            // selected; other error codes are ignored here.
            if (response.ErrorCode == ChallengeTeamErrorCode.OK)
            {
                Util.nguiExtraMan.destroyWidget(this);
                Util.nguiExtraMan.delayShowWidget("UI/panel_challenge_boss", "panel_challenge_boss",
                    widget =>
                    {
                        (widget as ChallengeBossPanel).setup(challengeCapter, response.MobPartyCode);
                    });
            }
        }
        else
        {
            Debug.LogError("Receive an interrupted ChallengeTeamResponse message.");
        }

        return true;
    }

    internal bool onChallengeMopUpResponse(byte majorId, int minorId, object msg)
    {
        ChallengeMopUpResponse response = msg as ChallengeMopUpResponse;

        if (response != null)
        {
            if (response.ErrorCode == ChallengeMopUpErrorCode.OK)
            {
                // Only a response whose Count is at most 1 queues the fight-mop panel and
                // refreshes the slot; larger counts change nothing here.
                if (response.Count <= 1)
                {
                    Util.nguiExtraMan.queueWidget("panel_fight_mop", 
                        () =>
                        {
                            FightMopPanel widget = Util.nguiExtraMan.showWidget("UI/panel_fight_mop", "panel_fight_mop",
                                "FunctionWidget") as FightMopPanel;
                            // currentMobPartyInfo is read when the queued action runs, not when it
                            // is queued.
                            widget.setup(currentMobPartyInfo);
                        });
                    // The selected slot gets its count from the exploit entry, or 3 when the party
                    // has none.
                    ChallengeBossItem challengeBossItem = currentItemCtl.GetComponent<ChallengeBossItem>();
                    long count = 3;
                    if (Util.gameMan.player.challengeExploits.ContainsKey(response.MobPartyCode))
                    {
                        ChallengeExploitInfo challengeExploitInfo = Util.gameMan.player.challengeExploits[response.MobPartyCode];
                        count = challengeExploitInfo.Count;
                    }
                    challengeBossItem.refreshCount(count);
                }
            }
        }
        else
        {
            Debug.LogError("Receive an interrupted ChallengeMopUpResponse message.");
        }

        return true;
    }
}
