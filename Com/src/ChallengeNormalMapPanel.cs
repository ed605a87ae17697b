/*
 * Drives the challenge chapter map screen: it builds a map of challenge points for the current
 * chapter, shows the selected point's cost, rewards and recommended level, and tracks which star
 * rewards have been claimed. setup fixes the base chapter id, and the tab handler derives the
 * working chapter by adding 0, 10000000 or 20000000 to it before each rebuild. refreshTeamList
 * instantiates a map prefab and passes it onSelectedPoint, onAirShipMoveFinished and
 * onBtnChallengeClicked as callbacks, so point selection and the info-panel tween come back into
 * this class. Server responses, registered in initialize and removed in terminate, fill
 * takeStarRewardStates, which freshStarReward and the reward panel read.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using MoeOfLegends;
using Org.ValvoLix.Roc;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

/**
 * \ingroup NGUI_Child_Widget
 */
public sealed class ChallengeNormalMapPanel : NGUIExtraWidget
{
    //Close Button
    private void onBtnCloseClicked(NGUIExtraControl sender)
    {
        // Removes only this widget; onCloseBtnClicked also reopens the challenge map panel.
        Util.nguiExtraMan.destroyWidget(this);
    }
    //Close Button
    public NGUIExtraButton closeBtn;

    //Tabble    
    public NGUIExtraTab funcsTab;

    public UILabel chapterName;

    public UISprite chapterIcon;

    public NGUIExtraButton mopUpBtn;

    public UILabel rewardExpLab;

    public UILabel rewardCoinLab;

    /// <summary>
    /// Three fixed slots, filled by onInfoAnimationFinished from the selected party's rare loot
    /// list; extra loot entries beyond three are not shown.
    /// </summary>
    public NGUIExtraIconButton[] rewardSlots = new NGUIExtraIconButton[3];
    

    /// <summary>
    /// Indexed by (challengeChapter % 1000) / 100, so it covers hundreds digits 0 to 7; e.g.
    /// chapter 20000300 picks index 3.
    /// </summary>
    private string[] chapterIconSpriteName = new string[] {
		"ui_spr_shijie7", 
		"ui_spr_shijie4", 
		"ui_spr_shijie1",
		"ui_spr_shijie2",
		"ui_spr_shijie3",
		"ui_spr_shijie6", 
		"ui_spr_shijie9", 
		"ui_spr_shijie8"
	};

    /// <summary>
    /// Map prefab names under Resources/UI, indexed by (challengeChapter % 10000) / 100 - 1 in
    /// refreshTeamList.
    /// </summary>
    public string[] normalMapTempleteName;

    public NGUIExtraButton starRewardBtn;

    public GameObject starEffect;

    public UILabel starLab;

    public UILabel costPower;

    /// <summary>
    /// May be assigned in the inspector; otherwise refreshTeamList looks up the child named "maps"
    /// on first use.
    /// </summary>
    public Transform mapsTr;

    private ChallengeTeamConf.Info selectedChallengeTeamInfo = null;

    private MobPartyConf.Info selectedMobPartyInfo = null;

    /// <summary>
    /// Keyed by a star-reward threshold (requireStars); true once that threshold's reward was
    /// taken. Rebuilt by onChallengeStarRewardInfoResponse, updated by
    /// onChallengeStarRewardGetResponse, and handed by reference to the reward panel.
    /// </summary>
    private Dictionary<int, bool> takeStarRewardStates = new Dictionary<int, bool>();

    /// <summary>
    /// Chapter id passed to setup; the tab offsets are always added to this value, never to
    /// challengeChapter, so switching tabs does not accumulate offsets.
    /// </summary>
    private int origChallengeChapter;

    /// <summary>
    /// Chapter currently shown: origChallengeChapter plus the selected tab's offset.
    /// </summary>
    private int challengeChapter;

    private bool isHeroic;

    private ChallengeNormalMapPointList currentNormalMap;

    private bool isPointLock = false;

    /// <summary>
    /// Set when a point is selected and cleared when the airship move ends; onInfoAnimationFinished
    /// only fills the info labels while it is true.
    /// </summary>
    private bool freshInfo = false;

    /// <summary>
    /// True when the last selection came from the map's initial auto-selection rather than a click.
    /// </summary>
    private bool isAutoSelect = false;

    /// <summary>
    /// Party the map should select on build; OnEnable resets it to 0.
    /// </summary>
    private int mobPartyID;

    public TweenPosition infoTween;

    public UILabel recommendLvLab;

    /// <summary>
    /// Derives isHeroic from the target party's chapter: the chapter id divided by 10000000 must
    /// equal 3, e.g. 30000100 / 10000000 = 3. With a target of 0 no lookup is done and isHeroic is
    /// false.
    /// </summary>
    public void setup(int challengeChapter, int targetMobPartyID)
    {
        origChallengeChapter = challengeChapter;
        this.challengeChapter = challengeChapter;
        mobPartyID = targetMobPartyID;

        if (targetMobPartyID != 0)
        {
            ChallengeTeamConf.Info teamInfo = Util.confMan.challengeTeamConf.getInfoByPartyId(targetMobPartyID);
            ChallengeChapterConf.Info chapterInfo = Util.confMan.challengeChapterConf.getInfoById(teamInfo.chapterId);

            isHeroic = ((chapterInfo.id / 10000000) == 3);
        }
        else
        {
            isHeroic = false;
        }

        refreshTeamList();
    }

    internal void OnEnable()
    {
        mobPartyID = 0;
        freshMap();
    }

    /// <summary>
    /// Does nothing until a chapter is known, because a challengeChapter of 0 has no map or
    /// star-reward config.
    /// </summary>
    public void freshMap()
    {
        if (challengeChapter != 0)
        {
            refreshTeamList();
            freshStarReward();
        }
    }

    /// <summary>
    /// Tab 1 is shown only for chapters above 20210300, or for exactly 20210300 when there is no
    /// main quest or its QuestCode exceeds 910000220; all lower chapters hide it. A heroic setup
    /// then preselects tab 1.
    /// </summary>
    protected override void starting()
    {
        base.starting();

        if (challengeChapter >= 20210300)
        {
            if (challengeChapter == 20210300)
            {
                QuestInfo mainQuest = Util.gameMan.quest.minMainQuest();

                if (mainQuest == null || mainQuest.QuestCode > 910000220)
                {
                    funcsTab.tabs[1].gameObject.SetActive(true);
                }
                else
                {
                    funcsTab.tabs[1].gameObject.SetActive(false);
                }
            }
            else 
            {
                funcsTab.tabs[1].gameObject.SetActive(true);
            }
        }        
        else
        {
            funcsTab.tabs[1].gameObject.SetActive(false);
        }
        
        if (isHeroic)
        {
            funcsTab.selectedIndex = 1;
        }
    }

    internal override void closing()
    {
        base.closing();
    }

    internal override void pushing(bool isIn, float delay = 0.0f)
    {
        base.pushing(isIn, delay);
    }

    internal override void popping(bool isIn, float delay = 0.0f)
    {
        base.popping(isIn, delay);
    }

    /// <summary>
    /// Destroys the previous map instance first, so only one map is ever parented under mapsTr.
    /// </summary>
    void refreshTeamList() 
    {
        if (currentNormalMap != null)
        {
            Destroy(currentNormalMap.gameObject);
            currentNormalMap = null;
        }

        List<ChallengeTeamConf.Info> teamInfos = Util.confMan.challengeTeamConf.getInfoByChapterId(challengeChapter);

        // Two digits above the lowest two, minus one: 20000300 gives 300 / 100 - 1 = 2. An empty
        // prefab name skips building a map altogether.
        int m = (challengeChapter % 10000) / 100 - 1;
        if (string.IsNullOrEmpty(normalMapTempleteName[m]) == false) {            
            if (mapsTr == null) {
                mapsTr = Util.getChildBone(this.CachedTr, "maps");
            } 

            if (mapsTr != null) {
                String resPath = "UI/" + normalMapTempleteName[m];
                ChallengeNormalMapPointList templeteMap = Resources.Load(resPath, typeof(ChallengeNormalMapPointList)) as ChallengeNormalMapPointList;
                if (templeteMap != null) {
                    currentNormalMap = MonoBehaviour.Instantiate(templeteMap) as ChallengeNormalMapPointList;
                    if (currentNormalMap != null) {
                        currentNormalMap.name = normalMapTempleteName[m];
                        // Reparented with zero position and unit scale so the prefab sits at the
                        // origin of the maps root regardless of how it was authored.
                        currentNormalMap.CachedTr.parent = mapsTr;
                        currentNormalMap.CachedTr.localPosition = Vector3.zero;
                        currentNormalMap.CachedTr.localScale = Vector3.one;
                        // mobPartyID lets the map preselect a given party; the callbacks are how
                        // selection, airship movement and the challenge button report back to this
                        // panel.
                        currentNormalMap.setup(
                            teamInfos, 
                            onSelectedPoint, 
                            onAirShipMoveFinished, 
                            onBtnChallengeClicked, 
							mobPartyID);
                    }
                    else {
                        Debug.LogError("Can't load resource.");
                    }
                }
                else {
                    Debug.LogError("Can't find maps root");
                }
            }
        }
    }

    /// <summary>
    /// Ignored before setup, since every tab offset is added to origChallengeChapter.
    /// </summary>
    private void onTabFunctionsChanged(NGUIExtraControl oldTab, NGUIExtraControl newTab)
    {
        if (origChallengeChapter == 0)
        {
            return;
        }

        ChallengeChapterConf.Info chapterInfo = null;
        int tabIndex = funcsTab.getTabIndex(newTab);
        switch (tabIndex)
        {
            case 0:
                challengeChapter = origChallengeChapter;
            
                chapterInfo = Util.confMan.challengeChapterConf.getInfoById(challengeChapter);
                chapterName.text = chapterInfo.chapter;
                chapterIcon.spriteName = chapterIconSpriteName[(challengeChapter % 1000) / 100];
            
                // While an earlier star-reward info request is still pending (the 5-second doing
                // flag), no new one is sent; the labels are still updated.
                if (Util.gameMan.isDoing(GameMan.DoingThing.CHALLENGE_STAR_REWARD))
                {
                    break;
                }
            
                ChallengeStarRewardInfoRequest reqq = new ChallengeStarRewardInfoRequest();
                reqq.Chapter = challengeChapter;
                Util.gameMan.msgMan.send((byte)reqq.MajorId, (int)reqq.MinorId, reqq, ThriftSerializerPool.getInstance().getSerializer<ChallengeStarRewardInfoRequest>(null));
                Util.gameMan.setDoing(GameMan.DoingThing.CHALLENGE_STAR_REWARD, 5.0f);
                break;

            case 1:
                // Tab 1 uses the base chapter plus 10000000, e.g. 20000100 becomes 30000100, the
                // same range setup treats as heroic.
                challengeChapter = origChallengeChapter + 10000000;

                chapterInfo = Util.confMan.challengeChapterConf.getInfoById(challengeChapter);
                chapterName.text = chapterInfo.chapter;
                chapterIcon.spriteName = chapterIconSpriteName[(challengeChapter % 1000) / 100];

                if (Util.gameMan.isDoing(GameMan.DoingThing.CHALLENGE_STAR_REWARD))
                {
                    break;
                }

                ChallengeStarRewardInfoRequest reqq2 = new ChallengeStarRewardInfoRequest();
                reqq2.Chapter = challengeChapter;
                Util.gameMan.msgMan.send((byte)reqq2.MajorId, (int)reqq2.MinorId, reqq2, ThriftSerializerPool.getInstance().getSerializer<ChallengeStarRewardInfoRequest>(null));
                Util.gameMan.setDoing(GameMan.DoingThing.CHALLENGE_STAR_REWARD, 5.0f);
                break;

            case 2:
                // Tab 2 only changes the chapter id; it does not update the labels or request
                // star-reward info.
                challengeChapter = origChallengeChapter + 20000000;
                break;
        }

        // The page sound plays only when there was a previous tab.
        if (oldTab != null)
        {
            AudioClip ac = Resources.Load("Audio/paging", typeof(AudioClip)) as AudioClip;
            NGUITools.PlaySound(ac);
        }

        refreshTeamList();
    }

    /// <summary>
    /// Counts rewards whose threshold the map's star total reaches: e.g. thresholds 10, 20, 30 with
    /// 25 stars and only 10 taken gives nTakenRewards 1 and needFlash true, so the button stays
    /// enabled and the effect shows. The dictionary lookup expects an entry per reached threshold,
    /// which the info response supplies.
    /// </summary>
    public void freshStarReward()
    {
        starRewardBtn.Enable = true;

        starLab.text = Util._("Star Reward");
        bool needFlash = false;
        int nTakenRewards = 0;

        List<ChallengeStarRewardConf.Info> starRewardInfos = Util.confMan.challengeStarRewardConf.getInfoById(challengeChapter);
        for (int i = 0, c = starRewardInfos.Count; i < c; ++i)
        {
            if (currentNormalMap.getSumStar() >= starRewardInfos[i].requireStars)
            {
                if (takeStarRewardStates[starRewardInfos[i].requireStars] == true)
                {
                    nTakenRewards++;
                }
                else
                {
                    needFlash = true;
                }
            }
        }

        // Also true when the chapter has no star rewards at all (0 == 0), which disables the
        // button as fully taken.
        if (nTakenRewards == starRewardInfos.Count)
        {
            starRewardBtn.Enable = false;
            starLab.text = Util._("All Star Were Taken");
        }
        else
        {
            starRewardBtn.Enable = true;
            starLab.text = Util._("Star Reward");
        }

        if (needFlash == true)
        {
            starEffect.gameObject.SetActive(true);
        }
        else
        {
            starEffect.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// After a click the tween restarts from its start and opens only if the point was found; after
    /// auto-selection it always plays forward. Either way the pending info refresh is dropped.
    /// </summary>
    public void onAirShipMoveFinished(bool isFind)
    {
        if (!isAutoSelect)
        {
            infoTween.ResetToBeginning();
            if (isFind)
            {
                infoTween.PlayForward();
            }

            freshInfo = false;
        }
        else
        {
            infoTween.PlayForward();
            freshInfo = false;
        }
    }

    /// <summary>
    /// A click hides the info panel by reversing the tween, while an auto-selection fills the info
    /// at once by calling onInfoAnimationFinished directly.
    /// </summary>
    public void onSelectedPoint(bool isInitAutoSelected, bool islock, ChallengeTeamConf.Info challengeInfo, MobPartyConf.Info mobInfo)
    {
        selectedChallengeTeamInfo = challengeInfo;
        selectedMobPartyInfo = mobInfo;
        isPointLock = islock;

        if (!isInitAutoSelected)
        {
            isAutoSelect = isInitAutoSelected;
            freshInfo = true;

            infoTween.PlayReverse();
        }
        else
        {
            isAutoSelect = isInitAutoSelected;
            freshInfo = true;

            onInfoAnimationFinished();
        }
    }

    /// <summary>
    /// Fills cost, experience, coins, recommended level and loot for the stored selection;
    /// freshInfo gates it so a tween finishing without a new selection changes nothing.
    /// </summary>
    public void onInfoAnimationFinished()
    {
        if (freshInfo)
        {        
            costPower.text = selectedChallengeTeamInfo.price.ToString();

            rewardExpLab.text = string.Format("{0}", selectedMobPartyInfo.gainEXP.ToString());
            rewardCoinLab.text = string.Format("{0}", selectedMobPartyInfo.gainSilverCoins.ToString());

            MobPartyConf.Info mobPartyConfInfo = Util.confMan.mobPartyConf.getInfoById(selectedChallengeTeamInfo.partyId);
            int nMobLv = mobPartyConfInfo.level;
            if (Util.gameMan.hero.level >= nMobLv)
            {
                // NGUI colour markup: one colour when the hero's level reaches the party level,
                // another when it falls short.
                recommendLvLab.text = "[43ff3e]" + "Lv." + nMobLv + "[-]";
            }
            else
            {
                recommendLvLab.text = "[dc2525]" + "Lv." + nMobLv + "[-]";
            }

            // Mop-up is enabled only for parties with a recorded exploit; the lock check below can
            // still turn it off.
            if (Util.gameMan.player.challengeExploits.ContainsKey(selectedChallengeTeamInfo.partyId))
            {
                mopUpBtn.uiButton.isEnabled = true;
            }
            else
            {
                mopUpBtn.uiButton.isEnabled = false;
            }

            List<InvLootConf.Info> invLootInfos = Util.confMan.invLootConf.getInfoById(selectedMobPartyInfo.rareLootId);
            for (int i = 0; i < 3; ++i)
            {
                if (i < invLootInfos.Count)
                {
                    rewardSlots[i].contentSpr.gameObject.SetActive(true);

                    // Clears the old icon before the asynchronous load so a previous item's sprite
                    // does not show while the new atlas loads.
                    rewardSlots[i].contentSpr.atlas = null;
                    rewardSlots[i].contentSpr.spriteName = string.Empty;
                    InvBaseConf.Info invBaseInfo = Util.confMan.invBaseConf.getInfoById(invLootInfos[i].invId);
                    Util.resMan.loadResource("prefabs/icons/" + invBaseInfo.iconFileName, invBaseInfo.iconFileName.Replace(".unity3d", string.Empty), typeof(UIAtlas), 0, new ResourceMan.LoadingCallback(Util.onUISpriteLoaded), new Util.UISpriteLoadedUserData(rewardSlots[i].contentSpr, invBaseInfo.iconSpriteName), "Icon");

                    rewardSlots[i].frameSpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)invBaseInfo.quality);
                    rewardSlots[i].showFrame(true);
                    // Item id kept on the slot; empty slots get 0 and lose their collider so they
                    // cannot be tapped.
                    rewardSlots[i].UserData = invBaseInfo.id;
                    rewardSlots[i].GetComponent<BoxCollider>().enabled = true;
                }
                else
                {
                    rewardSlots[i].contentSpr.gameObject.SetActive(false);
                    rewardSlots[i].showFrame(false);
                    rewardSlots[i].UserData = 0;
                    rewardSlots[i].GetComponent<BoxCollider>().enabled = false;
                }
            }

            // Applied last so a locked point overrides the exploit check above.
            if (isPointLock)
            {
                mopUpBtn.uiButton.isEnabled = false;
            }
        }
    }

    //Begin challenge
    public void onBtnChallengeClicked(NGUIExtraControl sender)
    {
        if (!GameMan.isFuncUnlock(42))
        {
            if (Util.gameMan.tokens.values[(int)MOLTokens.TokenType.PHYSICAL_POWER] < selectedChallengeTeamInfo.price)
            {
                Util.gameMan.tokens.onNoMorePhysicalPower();
                return;
            }

            if (Util.gameMan.isDoing(GameMan.DoingThing.CHALLENGE_TEAM))
            {
                return;
            }

            ChallengeTeamRequest req = new ChallengeTeamRequest();
            req.Chapter = selectedChallengeTeamInfo.chapterId;
            req.MobPartyCode = selectedChallengeTeamInfo.partyId;
            Util.gameMan.msgMan.send((byte)req.MajorId, (int)req.MinorId, req, ThriftSerializerPool.getInstance().getSerializer<ChallengeTeamRequest>(null));
            Util.gameMan.setDoing(GameMan.DoingThing.CHALLENGE_TEAM, 5.0f);
        }
        else
        {
            FriendJoinBattlePanel friendJoinPanel = Util.nguiExtraMan.showWidget("UI/panel_friend_join_battle", "panel_friend_join_battle") as FriendJoinBattlePanel;
            friendJoinPanel.setup(selectedChallengeTeamInfo, selectedMobPartyInfo, null);
            friendJoinPanel.inviteFriendBtn.CachedGo.SetActive(!(selectedChallengeTeamInfo.chapterId == 20000100));
        }
    }

    //Mop up
    private void onBtnMopUpClicked(NGUIExtraControl sender)
    {
        if (!GameMan.isFuncUnlock(47))
        {
            Util.nguiExtraMan.uiNotice.showNotice(GameMan.getNotUnlockTipTxt(47, Util._("Mop Up")), Color.clear, Color.clear);
            return;
        }

        ChallengeExploitInfo challengeExploitInfo = null;
        if (Util.gameMan.player.challengeExploits.TryGetValue(selectedMobPartyInfo.id, out challengeExploitInfo))
        {
            if (challengeExploitInfo == null || challengeExploitInfo.Star < 2)
            {
                Util.nguiExtraMan.uiNotice.showNotice(Util._("You need 2 stars to unlock Mop Up"), Color.clear, Color.clear);
            }
            else
            {
                MopUpPanel2 mopUpPanel = Util.nguiExtraMan.showWidget("UI/panel_mop_up2", "panel_mop_up", null, 0) as MopUpPanel2;
                mopUpPanel.setup(selectedChallengeTeamInfo, selectedMobPartyInfo, freshMap);
            }
        }
    }

    //Star reward
    private void onBtnStarRewardClicked(NGUIExtraControl sender)
    {
        ChallengeRewardPanel2 rewardPanel = Util.nguiExtraMan.showWidget("UI/panel_challenge_reward2", "panel_challenge_reward2", null, 0) as ChallengeRewardPanel2;
        rewardPanel.setup(challengeChapter, currentNormalMap.getSumStar(), takeStarRewardStates);
    }

    /// <summary>
    /// The tab handler and network callbacks are attached once per widget here and detached in
    /// terminate.
    /// </summary>
    protected override void initialize()
    {
        base.initialize();
        funcsTab.onTabChangeE += onTabFunctionsChanged;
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
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.CHALLENGE_STAR_REWARD_INFO_RES, this.onChallengeStarRewardInfoResponse, ThriftSerializerPool.getInstance().getSerializer<ChallengeStarRewardInfoResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.CHALLENGE_STAR_REWARD_GET_RES, this.onChallengeStarRewardGetResponse, ThriftSerializerPool.getInstance().getSerializer<ChallengeStarRewardGetResponse>().deserialize);
    }

    /// <summary>
    /// Skips removal when the game manager or its message manager is already gone.
    /// </summary>
    private void unregisterNetworkMessage()
    {
        if (Util.gameMan == null || Util.gameMan.msgMan == null)
        {
            return;
        }
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_NTF, this.onTokenNotify, ThriftSerializerPool.getInstance().getSerializer<TokenNotify>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.CHALLENGE_TEAM_RES, this.onChallengeTeamResponse, ThriftSerializerPool.getInstance().getSerializer<ChallengeTeamResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.CHALLENGE_STAR_REWARD_INFO_RES, this.onChallengeStarRewardInfoResponse, ThriftSerializerPool.getInstance().getSerializer<ChallengeStarRewardInfoResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.CHALLENGE_STAR_REWARD_GET_RES, this.onChallengeStarRewardGetResponse, ThriftSerializerPool.getInstance().getSerializer<ChallengeStarRewardGetResponse>().deserialize, true);
    }

    /// <summary>
    /// Returns true in every case; an empty or unparsable notify is only logged.
    /// </summary>
    internal bool onTokenNotify(byte majorId, int minorId, object msg)
    {
        TokenNotify ntf = msg as TokenNotify;
        if (ntf != null && ntf.Tokens != null && ntf.Tokens.Count > 0)
        {
            for (int i = 0, c = ntf.Tokens.Count; i < c; ++i)
            {
                if (ntf.Tokens[i].Type == (int)MOLTokens.TokenType.PHYSICAL_POWER)
                {
                    break;
                }
            }
        }
        else
        {
            Debug.LogError("Receive an interrupted TokenNotify message.");
        }

        return true;
    }

    /// <summary>
    /// A successful challenge hides this panel; failures leave it open.
    /// </summary>
    internal bool onChallengeTeamResponse(byte majorId, int minorId, object msg)
    {
        ChallengeTeamResponse resp = msg as ChallengeTeamResponse;
        if (resp != null)
        {
            if ((int)resp.ErrorCode == 0)
            {
                Util.nguiExtraMan.hideWidget(this);
            }
        }    
        else
        {
            Debug.LogError("Receive an interrupted ChallengeTeamResponse message.");
        }

        return true;
    }

    /// <summary>
    /// Rebuilds the claim dictionary from the chapter's threshold list, marking a threshold taken
    /// if the server listed it, or all false when it listed none. Thresholds must be unique per
    /// chapter, since Dictionary.Add throws on a duplicate key.
    /// </summary>
    internal bool onChallengeStarRewardInfoResponse(byte majorId, int minorId, object msg)
    {
        ChallengeStarRewardInfoResponse resp = msg as ChallengeStarRewardInfoResponse;
        if (resp != null)
        {
            if ((int)resp.ErrorCode == 0)
            {
                List<ChallengeStarRewardConf.Info> starRewardInfos = Util.confMan.challengeStarRewardConf.getInfoById(challengeChapter);
                takeStarRewardStates.Clear();

                if (resp.AcquiredRewardStars != null)
                {
                    for (int i = 0, c = starRewardInfos.Count; i < c; ++i)
                    {
                        takeStarRewardStates.Add(starRewardInfos[i].requireStars, resp.AcquiredRewardStars.Contains(starRewardInfos[i].requireStars));
                    }
                }
                else
                {
                    for (int i = 0, c = starRewardInfos.Count; i < c; ++i)
                    {
                        takeStarRewardStates.Add(starRewardInfos[i].requireStars, false);
                    }
                }

                freshStarReward();
            }
            else
            {
                Debug.LogError("Receive an interrupted ChallengeStarRewardInfoResponse message.");
            }
        }

        return true;
    }


    /// <summary>
    /// Marks the claimed threshold as taken (the indexer adds it if missing) and refreshes the
    /// button and effect.
    /// </summary>
    private bool onChallengeStarRewardGetResponse(byte majorId, int minorId, object msg)
    {
        ChallengeStarRewardGetResponse resp = msg as ChallengeStarRewardGetResponse;
        if (resp != null && (int)resp.ErrorCode == 0)
        {
            takeStarRewardStates[resp.Star] = true;
            freshStarReward();
        }

        return true;
    }

    private void onCloseBtnClicked(NGUIExtraControl sender) {
        Util.nguiExtraMan.destroyWidget(this);
        Util.nguiExtraMan.showWidget("UI/panel_challenge_map", "panel_challenge_map");
    }
}
