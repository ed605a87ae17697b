/*
 * Runs a panel that repeats ("mops up") a chosen challenge several times in one request. setup
 * stores the challenge and enemy-party configs and reads the player's token values. FixedUpdate
 * then keeps the run-count, power and runs-left labels in step with a slider that selects 2 to 10
 * runs. A button click sends a ChallengeMopUpRequest. The server's token and inventory
 * notifications each append reward entries to listMopUpInvList and raise slotCount, and once the
 * entry count matches the requested run count, FixedUpdate lays them into rewardSlots with
 * staggered scale tweens. The response handler then shows the result view or, for a single run,
 * opens the treasure-cards panel.
 */
using UnityEngine;
using System.Collections.Generic;
using Fenbemex.ExMethod.IOSSafeLinq;
using Fenbemex.ExMethod.Collection;
using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Org.ValvoLix.Roc;
using ButtonCallback = NGUIExtraNotice.ButtonCallback;
public sealed class MopUpPanel2 : NGUIExtraWidget {
    //
    // Widgets
    //
    public NGUIExtraButton closeBtn;
    public UIScrollBar setTimeSld;
    public UILabel showCurrentTimesLab;
    public UILabel showTotalTimesLab;
    public UILabel allPhyicalPowerLab;
    public NGUIExtraButton mopUpBtn;

    public NGUIExtraAnimNumLabel expValue;
    public NGUIExtraAnimNumLabel coinValue;
    public NGUIExtraButton increaseMopUpCountBtn;
    public NGUIExtraButton mopUpMultiBtn;
    public NGUIExtraButton increasePhyicalPowerBtn;
    public NGUIExtraButton mailFlagBtn;

	/// <summary>
	/// setRewardItem indexes this array directly by entry position, so the number of reward entries
	/// shown must stay within ten, the slider's largest selectable run count.
	/// </summary>
	public NGUIExtraIconButton[] rewardSlots = new NGUIExtraIconButton[10];

    public NGUIExtraButton close2Btn;
    public GameObject mopUpPanelGO;
    public GameObject mopUpResultGO;
    public GameObject aroundEffectSample;

    /// <summary>
    /// One reward line for display: an inventory code and the amount gained, built either from a
    /// token change or from an inventory notification.
    /// </summary>
    public class MopUpInv
    {
        public int invCode;
        public long invCount;
    }
    //custom data
    private ChallengeTeamConf.Info teamInfo;
    private MobPartyConf.Info mobPartInfo;
    /// <summary>
    /// Physical power (token 3) spent per run, taken from teamInfo.price; the power total is
    /// divided by it to get how many runs it affords.
    /// </summary>
    private int costPhyicalPower;
    /// <summary>
    /// Reward entries gathered from notifications during one mop-up; FixedUpdate shows and clears
    /// them once their count reaches curMopUpTime.
    /// </summary>
    private List<MopUpInv> listMopUpInvList = new List<MopUpInv>();
    private List<MopUpInv> randListMopUpInvList = new List<MopUpInv>();
    /// <summary>
    /// Coin (token 1) baseline; 0 means no baseline yet, so the first coin notification after mopUp
    /// only records it.
    /// </summary>
    private long lastCoin;
    /// <summary>
    /// Gold (token 0) value captured in mopUp, so each later gold notification can be turned into
    /// an amount gained.
    /// </summary>
    private long lastGolden;
    /// <summary>
    /// Number of reward entries added since mopUp reset it; onRewardSlotFinished also waits for
    /// this many finished tweens before re-enabling mopUpBtn.
    /// </summary>
    private int slotCount;
    /// <summary>
    /// Runs currently affordable: the smaller of totalMopUpCount and power divided by cost.
    /// </summary>
    public int maxMopUpCount;
    /// <summary>
    /// Runs left, from token 17; re-read on every label refresh.
    /// </summary>
    private int totalMopUpCount = 10;

    private int baseExp;
    private int baseCoin;
    /// <summary>
    /// Counts finished slot tweens in the current batch; reset when slot 0 is set up.
    /// </summary>
    private int animFinishedCount = 0;
    //last request mop up count;
    public int  curMopUpTime;
    /// <summary>
    /// Whether the last handled inventory notification put an item into slot type 19; OnEnable uses
    /// it to show or hide mailFlagBtn.
    /// </summary>
    private bool mailFlag;
    //public method
    public void setup(ChallengeTeamConf.Info selectedChallengeTeam, MobPartyConf.Info selectedMobParty, System.Action callMap = null) 
    {
        teamInfo = selectedChallengeTeam;
        mobPartInfo = selectedMobParty;
        expValue.setValue(0);
        coinValue.setValue(0);
        allPhyicalPowerLab.text = Util.gameMan.tokens.values[3].ToString();
        totalMopUpCount = (int)Util.gameMan.tokens.values[17];
        costPhyicalPower = (int)teamInfo.price;
        refreshTotalTimesCount();
        refreshMaxMopUpCount();
        baseExp = (int)mobPartInfo.gainEXP;
        baseCoin = (int)mobPartInfo.gainSilverCoins;
        setTimeSld.value = (Mathf.Max(maxMopUpCount - 2, 0)) * 0.125f;
        // Called again because the label's colour depends on the slider value just set.
        refreshTotalTimesCount();
    }
    //widget method
    protected override void starting() {
        base.starting();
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
    /// Restores the mail button's visibility from mailFlag whenever the panel is re-enabled.
    /// </summary>
    internal void OnEnable()
    {
        if (mailFlag)
        {
            mailFlagBtn.gameObject.SetActive(true);
        }
        else
        {
            mailFlagBtn.gameObject.SetActive(false);
        }
    }
	internal void FixedUpdate ()
	{
        // Labels are recomputed from the live token table on every physics step rather than on
        // change events.
        refreshMaxMopUpCount();
        refreshCurrPhyLab();
        refreshCurrentTimesLab();
        refreshTotalTimesCount();

        // Rewards are shown only when exactly one entry per requested run has arrived, e.g. a
        // 5-run request waits for 5 entries. curMopUpTime 0 never matches, and clearing the list
        // afterwards keeps the entries from being laid out again on the next step.
        if (listMopUpInvList.Count == slotCount && slotCount == curMopUpTime && curMopUpTime != 0)
	    {
            int i = 0;
            // Entries fill slots from index 0 upward in the order Rnd() yields them.
            foreach (var mop in listMopUpInvList.Rnd())
            {
                setRewardItem(i, mop.invCode, mop.invCount);
                i++;
            }
            randListMopUpInvList.Clear();
            listMopUpInvList.Clear();
        }
    }
    /// <summary>
    /// Shows the run count the slider selects: 2 at value 0, then one more per 0.125 step, up to 10
    /// at 1.0; e.g. 0.5 gives (int)4 + 2 = 6. The text uses NGUI's [rrggbb]...[-] colour markup:
    /// ffffff when maxMopUpCount covers the selection, f65d42 when it does not.
    /// </summary>
    void refreshCurrentTimesLab()
    {
        //计算设置的战斗次数  maxMopUpCount<2
        if (setTimeSld.value == 0 && maxMopUpCount != 0)
        {
            if (maxMopUpCount >= 2)
            {
                showCurrentTimesLab.text = string.Format("[{0}]{1}[-]", "ffffff", 2);
            }
            else
            {
                showCurrentTimesLab.text = string.Format("[{0}]{1}[-]", "f65d42", 2);
            }
        }
        if (maxMopUpCount >= (setTimeSld.value == 0.125f ? 3 : (int)(setTimeSld.value / 0.125f) + 2))
        {
            showCurrentTimesLab.text = string.Format("[{0}]{1}[-]", "ffffff", setTimeSld.value == 0.125f ? 3 : (int)(setTimeSld.value / 0.125f) + 2);
        }
        else
        {
            showCurrentTimesLab.text = string.Format("[{0}]{1}[-]", "f65d42", setTimeSld.value == 0.125f ? 3 : (int)(setTimeSld.value / 0.125f) + 2);
        }
    }
    /// <summary>
    /// Uses 43ff3e when power / cost affords the selected run count and f65d42 otherwise; e.g. 40
    /// power at cost 6 affords 6 runs, enough for a selection of 6 but not 7.
    /// </summary>
    void refreshCurrPhyLab()
    {
        long value = Util.gameMan.tokens.values[3];
        int times = (int)(Util.gameMan.tokens.values[3]/costPhyicalPower);
        if (times >= (setTimeSld.value == 0.125f ? 3 : (int)(setTimeSld.value / 0.125f) + 2))
        {
            allPhyicalPowerLab.text = string.Format("{1}: [{0}]{2}[-]", "43ff3e", Util._("Current physical power"), value);
        }
        else
        {
            allPhyicalPowerLab.text = string.Format("{1}: [{0}]{2}[-]", "f65d42", Util._("Current physical power"), value);
        }
    }
    /// <summary>
    /// Re-reads token 17, then colours it 00ff00 if it covers the selected run count and f65d42
    /// otherwise.
    /// </summary>
    void refreshTotalTimesCount()
    {
        totalMopUpCount = (int) Util.gameMan.tokens.values[17];
        if (totalMopUpCount >= (setTimeSld.value == 0.125f ? 3 : (int)(setTimeSld.value / 0.125f) + 2))
        {
            showTotalTimesLab.text = string.Format("{1}: [{0}]{2}[-]", "00ff00", Util._("Today can mop up"), totalMopUpCount);
        }
        else
        {
            showTotalTimesLab.text = string.Format("{1}: [{0}]{2}[-]", "f65d42", Util._("Today can mop up"), totalMopUpCount);
        }
    }
    /// <summary>
    /// Leaves maxMopUpCount at min(totalMopUpCount, power / cost), using totalMopUpCount as last
    /// stored; e.g. 50 power at cost 6 affords 8, and with 5 runs left the max is 5.
    /// </summary>
    void refreshMaxMopUpCount()
    {
        //计算物理能量可以扫荡次数
        int maxCount = (int)(Util.gameMan.tokens.values[3] / costPhyicalPower);
        if (totalMopUpCount > maxCount)
            maxMopUpCount = maxCount;
        else if (totalMopUpCount < maxCount)
            maxMopUpCount = totalMopUpCount;
        else
            maxMopUpCount = totalMopUpCount;
    }
    /// <summary>
    /// Shows the expected totals before the server answers: runs times the per-run gain from
    /// mobPartInfo, e.g. 3 runs at 120 exp shows 360.
    /// </summary>
    void calculatorReward(int mopUpTime)
    {
        //Exp、Coin change;
        expValue.setValue(mopUpTime * baseExp);
        coinValue.setValue(mopUpTime * baseCoin);
    }
	/// <summary>
	/// Hides every slot so a new result starts empty.
	/// </summary>
	void freshRewardItem()
	{
        for (int i = 0; i < rewardSlots.Length; ++i)
			rewardSlots[i].gameObject.SetActive(false);
	}
    /// <summary>
    /// Fills slot idx from the item config: quality colour on the frame, name in text layer 0,
    /// count in layer 1 only when above 1, and the icon requested from its atlas bundle.
    /// </summary>
    void setRewardItem(int idx, int invCode, long invCount)
	{
		rewardSlots[idx].gameObject.SetActive(true);
		
		rewardSlots[idx].UserData = invCode;
		
		InvBaseConf.Info conf = Util.confMan.invBaseConf.getInfoById(invCode);

		rewardSlots[idx].frameSpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)conf.quality);
		rewardSlots[idx].txtLayers[0].text = conf.name;

		//remove effect on slot icon;
		ChangeRenderQueue changeRenderQueue = rewardSlots[idx].GetComponentInChildren<ChangeRenderQueue>();
		if (changeRenderQueue != null)
		{
			Destroy(changeRenderQueue.gameObject);
		}

		if (conf.quality >= (int)MOLStorage.Quality.PURPLE)
		{
			//add effect on over purple;
			GameObject effect = Instantiate( aroundEffectSample ) as GameObject;
			// The copy of aroundEffectSample is parented to the slot, 5 units above its origin, at
			// unit scale.
			effect.transform.parent = rewardSlots[idx].CachedTr;
			effect.transform.localPosition = new Vector3(0, (float)5, 0);
			effect.transform.localScale = Vector3.one;
		}
		
        if (invCount > 1)
		{
			rewardSlots[idx].txtLayers[1].text = invCount.ToString();
		}
		else
		{
			rewardSlots[idx].txtLayers[1].text = string.Empty;
		}
		
		// The bundle path is prefabs/icons/ plus the icon file name, and the asset name is that
		// file name without .unity3d. Util.onUISpriteLoaded is passed as the callback, together
		// with the slot's content sprite and iconSpriteName.
		Util.resMan.loadResource("prefabs/icons/" + conf.iconFileName, 
		                                 conf.iconFileName.Replace(".unity3d", string.Empty), 
		                                 typeof(UIAtlas), 0, Util.onUISpriteLoaded, 
		                                 new Util.UISpriteLoadedUserData(rewardSlots[idx].contentSpr, conf.iconSpriteName));
		
		rewardSlots[idx].GetComponent<TweenScale>().SetOnFinished(onRewardSlotFinished);
		// Staggers the pop-in with delay = idx * 0.2 + 0.1 seconds, so slot 0 starts at 0.1 s and
		// slot 4 at 0.9 s.
		rewardSlots[idx].GetComponent<TweenScale>().delay = (float)idx * (0.2f) + (0.1f);
		rewardSlots[idx].GetComponent<TweenScale>().from = Vector3.zero;
		// Resetting before playing makes a slot used in an earlier result scale up from zero
		// again.
		rewardSlots[idx].GetComponent<TweenScale>().ResetToBeginning();
		rewardSlots[idx].GetComponent<TweenScale>().PlayForward();
		
		// The counter is reset while the first slot is set up; every tween in the batch has at
		// least 0.1 s of delay, so none has finished by then.
		if (idx == 0)
		{
			animFinishedCount = 0;
		}

	}
    /// <summary>
    /// Clears the per-request state (slot count, coin baseline, reward list, gold baseline, visible
    /// slots) before any check, so even a refused request clears the previous result. The checks
    /// run in order: enough runs left, enough power for one run, and no mop-up already pending.
    /// </summary>
    private void mopUp(int times)
    { 
        slotCount = 0;
        calculatorReward(times);
        lastCoin = 0;
        listMopUpInvList.Clear();
        lastGolden = (int)Util.gameMan.tokens.values[0];
        freshRewardItem();
        if (totalMopUpCount < times)
        {
            Util.gameMan.tokens.onNoMoreChallengeMopUpCount();
            return;
        } 

        if (Util.gameMan.tokens.values[3] < teamInfo.price)
        {
            Util.gameMan.tokens.onNoMorePhysicalPower();
        }
        else
        {
            // The MOP_UP doing-flag blocks a second request; onChallengeMopUpResponse clears it on
            // success.
            if (Util.gameMan.isDoing(GameMan.DoingThing.MOP_UP))
            {
                return;
            }
            ChallengeMopUpRequest req = new ChallengeMopUpRequest();
            req.Chapter = teamInfo.chapterId;
            req.MobPartyCode = mobPartInfo.id;
            req.Count = times;
            Util.gameMan.msgMan.send(
                req.MajorId,
                req.MinorId,
                req,
                ThriftSerializerPool.getInstance().getSerializer<ChallengeMopUpRequest>()
                );
            Util.gameMan.setDoing(GameMan.DoingThing.MOP_UP, 5.0f); //mop up for MAX 5s
        }
        
    }

    /// <summary>
    /// Called by each slot's TweenScale when it finishes. The button is re-enabled on the
    /// slotCount-th call: with 4 slots the counter goes 0, 1, 2, and the fourth call finds 3 == 3.
    /// </summary>
    public void onRewardSlotFinished()
	{

		if (animFinishedCount == (slotCount - 1))
		{
			mopUpBtn.Enable = true;
		}
		else
		{
			++animFinishedCount;
		}
	}

    #region Event
    /// <summary>
    /// Turns the slider into a run count and marks the request as multi-run, so a successful
    /// response shows the result view.
    /// </summary>
    private void onMopUpMultiBtnClick(NGUIExtraControl sender)
    {      
        lastSelectMopUpIsOnce = false;
        // With the slider at 0 and at least one run affordable, the count is 2.
        if (setTimeSld.value == 0 && maxMopUpCount != 0)
        {
            curMopUpTime = 2;
        }
        else 
        {
            curMopUpTime = setTimeSld.value == 0.125f ? 3 : (int)(setTimeSld.value / 0.125f) + 2;
        }

        mopUp(curMopUpTime);

    }
    /// <summary>
    /// Single run; the flag makes onChallengeMopUpResponse open the treasure-cards panel instead of
    /// the result view.
    /// </summary>
    private void onBtnMopUpOnceClicked(NGUIExtraControl sender)
    {
        lastSelectMopUpIsOnce = true;
        mopUp(1);
    }
    private void onBtnCloseClicked(NGUIExtraControl sender)
    {
        Util.nguiExtraMan.destroyWidget(this);
    }

    /// <summary>
    /// Offers to buy more runs (token 17) while token 57 is below the current VIP level's
    /// buyChallengeMopUpCount; otherwise it shows the full notice.
    /// </summary>
    private void onBtnIncreaseMopUpCountClicked(NGUIExtraControl sender)
    {
        long buyChallengeMopUpCount;
        int nextVip;
        PlayerVipConf.Info nextVipInfo;
        Util.gameMan.tokens.getNextVipLevel(v => v.buyChallengeMopUpCount,
            out buyChallengeMopUpCount,
            out nextVip,
            out nextVipInfo);

        PlayerVipConf.Info vipInfo = Util.confMan.playerVipConf.getInfoByVip(Util.gameMan.tokens.getVipLevel());
        if (Util.gameMan.tokens.values[57] < vipInfo.buyChallengeMopUpCount)
        {
            // The price is looked up by hero level, the current token 57 value and token type 17.
            TokenAlchemyConf.Info conf = Util.confMan.tokenAlchemyConf.getInfoByJoin(new TokenAlchemyConf.JoinKey(
                Util.gameMan.hero.level,
                (int)Util.gameMan.tokens.values[57],
                17
                ));

            Util.nguiExtraMan.uiNotice.showPrompt(
                string.Format(Util._("Pay {0} gold coins to get more mop up count."), conf.price),
                false, true, Color.clear, Color.clear,
                (userData) =>
                {
                    var req = new TokenAlchemyRequest();
                    req.TokenType = 17;
                    Util.gameMan.msgMan.send(
                        req.MajorId,
                        req.MinorId,
                        req,
                        ThriftSerializerPool.getInstance().getSerializer<TokenAlchemyRequest>()
                        );
                }
            );
        }
        else
        {
            //you mop up count is full
            Util.nguiExtraMan.uiNotice.showNotice(
                Util._("You mop up count is full"),
                Color.clear, Color.clear);
        }
    }
    private void onBtnIncreasePhyicalPowerClicked(NGUIExtraControl sender)
    {
        Util.gameMan.tokens.onNoMorePhysicalPower();
    }
	/// <summary>
	/// Opens the mail panel, then removes this panel.
	/// </summary>
	private void onBtnMailFlagClicked(NGUIExtraControl sender)
	{
		Util.nguiExtraMan.showWidget("UI/panel_mail", "panel_mail", "FunctionWidget", 0);
		
		Util.nguiExtraMan.destroyWidget(this);
	}
    /// <summary>
    /// Switches from the result view back to the selection view and repeats setup's recalculation,
    /// also zeroing the exp and coin display.
    /// </summary>
    private void onClose2BtnClicked(NGUIExtraControl sender)
    {
        mopUpResultGO.SetActive(false);
        mopUpPanelGO.SetActive(true);

        allPhyicalPowerLab.text = Util.gameMan.tokens.values[3].ToString();
        totalMopUpCount = (int)Util.gameMan.tokens.values[17];
        costPhyicalPower = (int)teamInfo.price;
        refreshTotalTimesCount();
        refreshMaxMopUpCount();
        baseExp = (int)mobPartInfo.gainEXP;
        baseCoin = (int)mobPartInfo.gainSilverCoins;
        setTimeSld.value = (Mathf.Max(maxMopUpCount - 2, 0)) * 0.125f;
        calculatorReward(0);
        refreshTotalTimesCount();
    }

    #endregion
    #region Network Event
    /// <summary>
    /// Callbacks are registered on initialize and removed on terminate, so they are tied to the
    /// widget's lifetime.
    /// </summary>
    protected override void initialize()
    {
        base.initialize();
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
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_NTF, this.onInventoryNotify, ThriftSerializerPool.getInstance().getSerializer<InventoryNotify>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.CHALLENGE_MOP_UP_RES, this.onChallengeMopUpResponse, ThriftSerializerPool.getInstance().getSerializer<ChallengeMopUpResponse>().deserialize);
    }

    private void unregisterNetworkMessage()
    {
        // Skips removal when the game manager or its message manager is already gone.
        if (Util.gameMan == null || Util.gameMan.msgMan == null)
        {
            return;
        }
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_NTF, this.onTokenNotify, ThriftSerializerPool.getInstance().getSerializer<TokenNotify>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_NTF, this.onInventoryNotify, ThriftSerializerPool.getInstance().getSerializer<InventoryNotify>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.CHALLENGE_MOP_UP_RES, this.onChallengeMopUpResponse, ThriftSerializerPool.getInstance().getSerializer<ChallengeMopUpResponse>().deserialize, true);
    }

    /// <summary>
    /// Handles token updates caused by a mop-up or a token purchase. Tokens 3 and 17 recompute
    /// maxMopUpCount. For mop-up causes, token 6 drives the exp display, and tokens 1 and 0 become
    /// reward entries from their change since the last value.
    /// </summary>
    internal bool onTokenNotify(byte majorId, int minorId, object msg)
    {
        TokenNotify res = msg as TokenNotify;
        if (res != null && res.Tokens != null && res.Tokens.Count > 0)
        {
            if (res.CauseType == TokenCauseType.CHALLENGE_MOP_UP || res.CauseType == TokenCauseType.TOKEN_ALCHEMY)//update tokens after mop up or get more mop up count
            {
                //刷新体力--设置上限
                for (int i = 0, count = res.Tokens.Count; i < count; ++i)
                {
                    if (res.Tokens[i].Type == 3)
                    {
                        // Same min(runs left, power / cost) rule as refreshMaxMopUpCount, with
                        // totalMopUpCount as last stored.
                        int maxCount = (int)(Util.gameMan.tokens.values[3] / costPhyicalPower);
                        if (totalMopUpCount > maxCount)
                            maxMopUpCount = maxCount;
                        else if (totalMopUpCount < maxCount)
                            maxMopUpCount = totalMopUpCount;
                        else
                            maxMopUpCount = totalMopUpCount;
                        refreshTotalTimesCount();
                    }
                    if (res.Tokens[i].Type == 17)
                    {
                        // Takes the runs left from the message itself rather than from the token
                        // table.
                        totalMopUpCount = (int)res.Tokens[i].Value;
                        int maxCount = (int)(Util.gameMan.tokens.values[3] / costPhyicalPower);
                        if (totalMopUpCount > maxCount)
                            maxMopUpCount = maxCount;
                        else if (totalMopUpCount < maxCount)
                            maxMopUpCount = totalMopUpCount;
                        else
                            maxMopUpCount = totalMopUpCount;
                        refreshTotalTimesCount();
                    }
                    if (res.CauseType != TokenCauseType.TOKEN_ALCHEMY)
                    {  
                        if (res.Tokens[i].Type == 6)
                        {
                            // For a multi-run result the exp label animates toward the total; a
                            // single run sets it directly.
                            if (curMopUpTime > 1)
                            {
                                expValue.setAnimTargetValue(curMopUpTime * baseExp, 5.0f);
                            }
                            else
                            {
                                expValue.setValue(curMopUpTime * baseExp);
                            }
                        }
                        if (res.Tokens[i].Type == 1)
                        {
                            // The first coin value after mopUp is only the baseline; each later
                            // one adds an entry for the difference under item code 90009001, e.g.
                            // 1200 then 1500 yields 300.
                            if (lastCoin == 0)
                            {
                                lastCoin = res.Tokens[i].Value;
                            }
                            else
                            {
                                MopUpInv mop = new MopUpInv();
                                mop.invCode = 90009001;
                                mop.invCount = res.Tokens[i].Value - lastCoin;
                                listMopUpInvList.Add(mop);
                                lastCoin = res.Tokens[i].Value;
                                slotCount++;
                            }
                        }
                        // Gold compares against the baseline captured in mopUp, so every gold
                        // update adds an entry, whatever the size or sign of the difference.
                        if (res.Tokens[i].Type == 0)
                        {
                            MopUpInv mop = new MopUpInv();
                            mop.invCode = 90009000;
                            mop.invCount = res.Tokens[i].Value - lastGolden;
                            listMopUpInvList.Add(mop);
                            lastGolden = res.Tokens[i].Value;
                            slotCount++;
                        }
                    }
                }
            }
        }
        else
        {
            Debug.LogError("Receive an interrupted TokenNotify message.");
        }
        // Returns true on every path, including an empty or mistyped message.
        return true;
    }
    /// <summary>
    /// Set by the two mop-up click handlers and read by onChallengeMopUpResponse to choose which
    /// view follows a success.
    /// </summary>
    public bool lastSelectMopUpIsOnce = false;
    /// <summary>
    /// Turns inventory adds and modifies from a mop-up or a treasure-card loot into reward entries,
    /// one per changed inventory, each raising slotCount; other operations add nothing.
    /// </summary>
    internal bool onInventoryNotify(byte majorId, int minorId, object msg)
    {
        InventoryNotify res = msg as InventoryNotify;
        if (res != null && res.Inventories != null && res.Inventories.Count > 0)
        {
            if (res.CauseType == InventoryCauseType.CHALLENGE_MOP_UP || res.CauseType == InventoryCauseType.TREASURE_CARDS_LOOT)
            {
                bool mail = false;
                for (int i = 0, count = res.Inventories.Count; i < count; ++i)
                {
                    Com.BradeRio.MoeOfLegends.GameServer.Protocol.InventoryInfo inv = res.Inventories[i];
                    if (inv.Op == InventoryOperation.ADD || inv.Op == InventoryOperation.MODIFY)
                    {
                        if (inv.SlotType == 19) //Mail;
                        {
                            mail = true;
                        }
                        // A matching entry in storage.lastChangedInvs supplies the amount gained
                        // and is removed, so it is used only once; without a match, the
                        // inventory's full count is used.
                        var changedInv = Util.gameMan.storage.lastChangedInvs
                            .FirstOrDefault(m => m.id.Compare(inv.Id));

                        if (changedInv != null)
                        {
                            Util.gameMan.storage.lastChangedInvs.Remove(changedInv);
                        }
                        MopUpInv mop = new MopUpInv();
                        mop.invCode = res.Inventories[i].InvCode;
                        mop.invCount = changedInv != null ? changedInv.count : res.Inventories[i].Count;
                        listMopUpInvList.Add(mop);
                        slotCount++;
                    }
                }
                // The mail button is only switched on here; mailFlag keeps the result for OnEnable
                // and is set to false when no mail item came.
                if (mail)
                {
                    mailFlagBtn.gameObject.SetActive(true);
                }
                mailFlag = mail;
            }
        }
        else
        {
            Debug.LogError("Receive an interrupted onInventoryNotify message.");
        }
        return true;
    }
    /// <summary>
    /// On success, clears the MOP_UP flag, shows the treasure-cards panel for a single run or the
    /// result view otherwise, refreshes the counts and resets the slider to 0 (2 runs). On an error
    /// code or an unreadable message, only mopUpBtn is re-enabled.
    /// </summary>
    internal bool onChallengeMopUpResponse(byte majorId, int minorId, object msg)
    {
        ChallengeMopUpResponse res = msg as ChallengeMopUpResponse;
        if (res != null)
        {
            if (res.ErrorCode == 0)
            {
                Util.gameMan.clearDoing(GameMan.DoingThing.MOP_UP);    
                if (lastSelectMopUpIsOnce)
                {
                    Util.nguiExtraMan.showWidget("UI/panel_treasure_cards", "panel_treasure_cards", "FunctionWidget", 3);
                    mopUpResultGO.SetActive(false);
                    mopUpPanelGO.SetActive(true);
                }
                else
                {
                    mopUpResultGO.SetActive(true);
                    mopUpPanelGO.SetActive(false);
                }
                refreshMaxMopUpCount();
                refreshTotalTimesCount();
                mopUpBtn.Enable = true;
                setTimeSld.value = 0;
                return true;
            } 
            else
            {
                mopUpBtn.Enable = true;
            }
        }
        else
        {
            mopUpBtn.Enable = true;
            Debug.LogError("Receive an interrupted ChallengeMopUpResponse message.");
        }
        return true;
    }
    #endregion
}
