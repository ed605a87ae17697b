/*
 * Runs the rob screen: the player's silver coins, honor and remaining rob count, up to three
 * targets in RobItem slots, a refresh countdown and the player's own protect time. initialize
 * shows the tokens, plays the last rob result and registers handlers for token notices and for rob
 * list and rob attack responses, which terminate removes. remainTime starts at zero, so the first
 * one-second tick of fixedUpdate asks for a non-forced list. A list response fills the slots,
 * selects the first one and opens robEffect. A paid refresh closes robEffect, and the end of that
 * close animation asks for a forced list. A successful attack response destroys this panel and
 * schedules panel_rob again.
 */
using UnityEngine;
using System;
using System.Text;
using MoeOfLegends;
using Org.ValvoLix.Roc;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

/// <summary>
/// Rob Panel.
/// </summary>
public sealed class RobPanel : NGUIExtraWidget
{
    public NGUIExtraButton readMeBtn;
	public GameObject readMeGroupGo;
	
	public NGUIExtraButton closeBtn;
	
	public UILabel remainingRobCountLab;
    public NGUIExtraButton increaseRobCountBtn;
	public NGUIExtraButton refreshBtn;
	public NGUIExtraButton robBtn;
	public NGUIExtraButton honorShopBtn;	
	
	public RobItem[] robItems;
	public UILabel noTargetLab;
	
	public NGUIExtraAnimNumLabel silverCoinsAnimation;
	public NGUIExtraAnimNumLabel honorAnimation;

    public UILabel popMessageLab;
    public TweenScale popMessageTweenScale;
    public TweenAlpha popMessageTweenAlpha;
    public TweenPosition popMessageTweenPosition;
    

    public Animator robEffect;
    public Animator robCoinsEffect;
    public Animator robHonorEffect;
    public UILabel refreshTimeLab;
    public GameObject protectTimeGO;    // 保护时间
    public UILabel protectTimeLab;
	
	/// <summary>
	/// The target the Rob button attacks. selectTarget sets it from the chosen slot.
	/// </summary>
	private AreaRobTargetInfo selectedTargetInfo;
    private int selectedTargetIndex;
    /// <summary>
    /// The full number of targets in the last list response, which can be more than the three
    /// slots. RandMessage uses it to pick a slot for the bubble.
    /// </summary>
    private int targetCount = 0;
	/// <summary>
	/// Start values that addCoinAndHonorAnimation rolls the counters from.
	/// </summary>
	private long honorValue = 0;
	private long coinValue = 0;
	/// <summary>
	/// Created in initialize. fixedUpdate reads it to measure whole seconds.
	/// </summary>
	private TimerInMillis timer;
	
    /* 剩余刷新时间 */
    private long remainTime;
    private long protectTime;

    /// <summary>
    /// Bubble target positions indexed by slot number. RandMessage reads indexes up to 2, so at
    /// least three entries are needed once there are three or more targets.
    /// </summary>
    public Vector3[] popPosition;

    /// <summary>
    /// Translated lines; RandMessage shows one at random in the speech bubble.
    /// </summary>
    private string[] popMessage = new string[]
    {
        Util._("If You Want To Money No Way"),//"如果你想要钱，没门！",
        Util._("If You Want To Dare Rob Me Come On"),//"你有本事抢我就来啊.....",
        Util._("If You Want To Take My Money Try Again"),//"想拿走我的钱，难度啊.",
        Util._("Please Dont Rob Me"),//"别抢我,求你了",
        Util._("Who Want To Rob Me"),//"谁要抢我，恩~？",
        Util._("I Just Want To Money Dont Care life"),//"我~就要钱，才不管你的死活~",
        Util._("Sorry I Just Click you"),//"不好意思，不小心点到你了..",
        Util._("I Am Jusice Will Burst"),//"老子憋急了",
        Util._("Come On Baby I Want To Play With You"),//"来啊，宝贝。我要好好玩玩你",
        Util._("Do You Want To Rob Me Please Give Me The Bill"),//"你要抢我啊？给钱！",
        Util._("I Am So Poor Only Have Money"),//"我好穷啊 只有钱",
        Util._("Who Are You And Where Are You From"),//"你是谁啊，你从哪里来啊",
        Util._("Rob Do You Want To Dead"),//"抢劫啊，你不想混了吗",
        Util._("I Have No Money But That Guy Have"),//"我没钱，但那家伙有",
        Util._("To Rob That Guy I Just Want To Half"),//"抢那家伙要钱啊，但我只想一半",
    };

    /// <summary>
    /// Closing this instance.
    /// </summary>
    internal override void closing()
	{
        base.closing();
    }

    /// <summary>
    /// Pushing the specified isIn and delay.
    /// </summary>
    internal override void pushing(bool isIn, float delay)
    {
        base.pushing(isIn, delay);
    }

    /// <summary>
    /// Popping the specified isIn and delay.
    /// </summary>
    internal override void popping(bool isIn, float delay)
	{
        base.popping(isIn, delay);
	}

    /// <summary>
    /// Sends the area rob list requests.
    /// </summary>
    private void sendAreaRobListRequest(bool IsForceRefresh)
    {
        // True for the paid refresh reached through onAnimationCloseComplete, false for the
        // refresh driven by the countdown.
        AreaRobListRequest request = new AreaRobListRequest();        
        request.IsForceRefresh = IsForceRefresh;
       
        Util.gameMan.msgMan.send((byte)request.MajorId, (int)request.MinorId, request, ThriftSerializerPool.getInstance().getSerializer<AreaRobListRequest>());
        // Marks a rob operation as in progress with 5.0f. The isDoing checks in onBtnRobClicked,
        // onBtnHonorShopClicked and onAnimationCloseComplete return early while it holds.
        Util.gameMan.setDoing(GameMan.DoingThing.ROB_OPERATION, 5.0f);
    }
	
	private void showLastRobResult()
	{
		// When both results are zero there is nothing to report. They are cleared below, so each
		// result is shown only once.
		if (Util.gameMan.tokens.lastRobSilverCoins == 0 && Util.gameMan.tokens.lastRobHonor == 0)
		{
			return;
		}
		
		// Honor above 5 counts as a win: the win notice lists coins and honor, while the loss
		// notice lists only honor. A result of exactly 5 honor gives the loss text.
		if (Util.gameMan.tokens.lastRobHonor > 5)
		{
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(string.Format(Util._("Successed Rob")));
            sb.AppendLine(string.Format(Util._("To rob get silver coins{0}"), Util.gameMan.tokens.lastRobSilverCoins.ToString()));
            sb.Append(string.Format(Util._("To rob get honor{0}"), Util.gameMan.tokens.lastRobHonor.ToString()));
            Util.nguiExtraMan.uiNotice.showNotice(sb.ToString(), Color.clear, Color.clear);
		}
		else
		{
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(string.Format(Util._("Failed Rob")));
            sb.Append(string.Format(Util._("To rob get honor{0}"), Util.gameMan.tokens.lastRobHonor.ToString()));
			Util.nguiExtraMan.uiNotice.showNotice(sb.ToString(), Color.clear, Color.clear);
		}
		
		// The token values at indexes 1 and 4 feed the silver-coin and honor labels, both here and
		// in refreshTokens and addCoinAndHonorAnimation.
		long tmpCoinValue = Util.gameMan.tokens.values[1];
		long tmpHonorValue = Util.gameMan.tokens.values[4];
		
		// Values above 100000 are shown in units of ten thousand with a W: 234567 becomes
		// floor(23.4567) = 23, giving "23W". A value of exactly 100000 is shown in full.
		silverCoinsAnimation.GetComponentInChildren<UILabel>().text = tmpCoinValue > 100000 ? string.Format(Util._("{0:0}W"), Mathf.FloorToInt(tmpCoinValue / 10000.0f)) : tmpCoinValue.ToString();
		honorAnimation.GetComponentInChildren<UILabel>().text = tmpHonorValue > 100000 ? string.Format(Util._("{0:0}W"), Mathf.FloorToInt(tmpHonorValue / 10000.0f)) : tmpHonorValue.ToString();

		// Invoke finds the method by name after 0.6 s, so this string must match the method name.
		Invoke("addCoinAndHonorAnimation", 0.6f);	
		
		Util.gameMan.tokens.lastRobSilverCoins = 0;
		Util.gameMan.tokens.lastRobHonor = 0;
		
		robCoinsEffect.gameObject.SetActive(true);
		robHonorEffect.gameObject.SetActive(true);
	}
	
	private void addCoinAndHonorAnimation()
	{
		long tmpCoinValue = Util.gameMan.tokens.values[1];
		long tmpHonorValue = Util.gameMan.tokens.values[4];
		
		// Large values get the short W text at once; smaller ones count up from coinValue or
		// honorValue to the current value over 5.0f.
		if (tmpCoinValue > 100000)
		{
			silverCoinsAnimation.GetComponentInChildren<UILabel>().text = tmpCoinValue > 100000 ? string.Format(Util._("{0:0}W"), Mathf.FloorToInt(tmpCoinValue / 10000.0f)) : tmpCoinValue.ToString();
		}
		else
		{
			silverCoinsAnimation.setValue(coinValue);
			silverCoinsAnimation.setAnimTargetValue(tmpCoinValue, 5.0f);
		}

		if (tmpHonorValue > 100000)
		{
			honorAnimation.GetComponentInChildren<UILabel>().text = tmpHonorValue > 100000 ? string.Format(Util._("{0:0}W"), Mathf.FloorToInt(tmpHonorValue / 10000.0f)) : tmpHonorValue.ToString();
		}
		else
		{
			honorAnimation.setValue(honorValue);
			honorAnimation.setAnimTargetValue(tmpHonorValue, 5.0f);
		}
	}
	
	private void selectTarget(int index)
	{
		// Exactly one slot is selected and every other slot is unselected. selectedTargetIndex is
		// set before RandMessage, which reads it to keep the bubble off the chosen slot.
		for (int i = 0; i < robItems.Length; ++i)
		{
			if (i == index)
			{
				robItems[i].select();
				selectedTargetInfo = robItems[i].TargetInfo;
                selectedTargetIndex = index;
                RandMessage();
			}
			else
			{
				robItems[i].unselect();
			}
		}
	}
	
	private void refreshTokens()
	{
		long tmpCoinValue = Util.gameMan.tokens.values[1];
		long tmpHonorValue = Util.gameMan.tokens.values[4];
		
		silverCoinsAnimation.GetComponentInChildren<UILabel>().text = tmpCoinValue > 100000 ? string.Format(Util._("{0:0}W"), Mathf.FloorToInt(tmpCoinValue / 10000.0f)) : tmpCoinValue.ToString();
		honorAnimation.GetComponentInChildren<UILabel>().text = tmpHonorValue > 100000 ? string.Format(Util._("{0:0}W"), Mathf.FloorToInt(tmpHonorValue / 10000.0f)) : tmpHonorValue.ToString();
		// Shows the rob count at token index 8 against that token's maximum, for example "3/10".
		remainingRobCountLab.text = string.Format("{0}/{1}", Util.gameMan.tokens.values[8], MOLTokens.MAX_VALUE[8]);
	}

    /// <summary>
    /// Fixeds the update.
    /// </summary>
    override internal void fixedUpdate()
    {
        base.fixedUpdate();
        // Elapsed time builds up over frames until it reaches a second. The whole amount, such as
        // 1016 ms, is then taken off both countdowns, so they follow real time. timer.update runs
        // only after a tick has been handled.
        long elapsedTime = timer.getElapsedTime();
        if (elapsedTime >= 1000)
        {
            remainTime -= elapsedTime;
            protectTime -= elapsedTime;

            if (remainTime > 0)
            {
                long t = (remainTime / 1000);
                // Example: 125,000 ms gives t = 125, so min is 2 and sec is 5, shown as "02:05".
                // Whole hours are dropped by the % 3600.
                long min = (t % (3600) / 60);
                long sec = (t % 60);
                refreshTimeLab.text = string.Format("{0:00}:{1:00}", min, sec);
            }
            else
            {
                // While the time stays at zero or below, a non-forced request goes out each tick
                // until a response sets a new remainTime.
                sendAreaRobListRequest(false);
            }
            
            if (protectTime <= 0)
            {
                protectTimeGO.SetActive(false);
            }
            else
            {
                protectTimeGO.SetActive(true);                    
                protectTimeLab.text = OtherExMethod.ToString(protectTime, F.Time);
            }
            timer.update();
            
        }
    }
	
	private void onReadMeBtnPress(NGUIExtraControl sender, bool isDown)
	{
		// The help group is visible only while the button is held down.
		readMeGroupGo.SetActive(isDown);
	}
	
	private void onBtnCloseClicked(NGUIExtraControl sender)
	{
		Util.nguiExtraMan.destroyWidget(this);
	}
	
	/// <summary>
	/// Buying rob count has two limits. currTimes comes from getNextVipLevel using buyRobCount and
	/// blocks any further purchase with a notice. The current VIP level's buyRobCount instead
	/// offers a prompt that opens the VIP panel.
	/// </summary>
	private void onBtnIncreaseRobCountClicked(NGUIExtraControl sender)
	{
		long currTimes;
		int nextVip;
		PlayerVipConf.Info nextVipInfo;
		Util.gameMan.tokens.getNextVipLevel((v) => { return v.buyRobCount; }, out currTimes, out nextVip, out nextVipInfo);
		
		PlayerVipConf.Info currVipInfo = Util.confMan.playerVipConf.getInfoByVip(Util.gameMan.tokens.getVipLevel());
		
		// The limit checks apply only below the maximum. At the maximum the code falls through to
		// the "full" notice.
		if (Util.gameMan.tokens.values[(int)MOLTokens.TokenType.AREA_ROB_COUNT] < MOLTokens.MAX_VALUE[(int)MOLTokens.TokenType.AREA_ROB_COUNT])
		{
			if (Util.gameMan.tokens.values[(int)MOLTokens.TokenType.USED_GATHER_AREA_ROB_COUNT_COUNT] >= currTimes)
			{
				Util.nguiExtraMan.uiNotice.showNotice(Util._("You can't buy more rob count today"), Color.clear, Color.clear);
				return;
			}

			if (Util.gameMan.tokens.values[(int)MOLTokens.TokenType.USED_GATHER_AREA_ROB_COUNT_COUNT] >= currVipInfo.buyRobCount)
			{
				Util.nguiExtraMan.uiNotice.showPrompt(string.Format(Util._("I'm sorry, today you buy rob count has run out, immediately recharge VIP{0} immediately increase the upper limit {1}!"), nextVip, nextVipInfo.buyRobCount), false, true, Color.clear, Color.clear,
				(userData) =>
				{
                    Util.nguiExtraMan.showWidget("UI/panel_vip", "panel_vip", null);
				});				
				return;
			}
		}

		if (Util.gameMan.tokens.values[(int)MOLTokens.TokenType.AREA_ROB_COUNT] < MOLTokens.MAX_VALUE[(int)MOLTokens.TokenType.AREA_ROB_COUNT])
		{
            // The price depends on hero level, the number of purchases already used and the token
            // type, so each further purchase can cost a different amount.
            TokenAlchemyConf.Info info = Util.confMan.tokenAlchemyConf.getInfoByJoin(new TokenAlchemyConf.JoinKey(Util.gameMan.hero.level, (int)Util.gameMan.tokens.values[(int)MOLTokens.TokenType.USED_GATHER_AREA_ROB_COUNT_COUNT],(int)MOLTokens.TokenType.AREA_ROB_COUNT));
		
			Util.nguiExtraMan.uiNotice.showPrompt(string.Format(Util._("Pay {0} gold coins to get more rob count."), info.price), false, true, Color.clear, Color.clear,
			(userData) =>
			{
				TokenAlchemyRequest req = new TokenAlchemyRequest();
				req.TokenType = (int)MOLTokens.TokenType.AREA_ROB_COUNT;
				// Only the request is sent here. The rob count label changes when onTokenNotify
				// calls refreshTokens.
				Util.gameMan.msgMan.send((byte)req.MajorId, (int)req.MinorId, req, ThriftSerializerPool.getInstance().getSerializer<TokenAlchemyRequest>());				
			});
		}
		else 
		{
			Util.nguiExtraMan.uiNotice.showNotice(Util._("You rob count is full"), Color.clear, Color.clear);
		}
	}

    /// <summary>
    /// Ons the animation open complete.
    /// </summary>
    private void onAnimationOpenComplete()
    {
        // onBtnRefreshClicked turns the collider on, so it stays enabled only from a paid refresh
        // until robEffect has opened again.
        robEffect.GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// Ons the animation close complete.
    /// </summary>
    private void onAnimationCloseComplete()
    {
        // While a rob request is still in progress the forced refresh is skipped.
        if (Util.gameMan.isDoing(GameMan.DoingThing.ROB_OPERATION))
        {
            return;
        }

        this.sendAreaRobListRequest(true);
    }
	
	private void onBtnRefreshClicked(NGUIExtraControl sender)
	{
        // With fewer than 5 in token 0, the refresh prompt is not shown; the no-gold flow opens
        // instead, with its VIP button hidden.
        if (Util.gameMan.tokens.values[0] < 5)
        {
            Util.gameMan.tokens.onNoMoreGoldCoins(tempWidget =>{
                (tempWidget as RechargePanel).setVipBtn(false);
            });
        }
        else
        {
            Util.nguiExtraMan.uiNotice.showPrompt(Util._("Do you want to spend the golden to flash the rob target"), false, true, Color.clear, Color.clear,
                (userData) =>
                {
                    // The callbacks are wired again on each confirm. Setting isOpen to false plays
                    // the close animation, whose end sends the forced list request; the list
                    // response sets isOpen back to true.
                    robEffect.gameObject.SetActive(true);
                    robEffect.GetComponent<AnimationFinishedDelegate>().onAnimCloseFinishedAct = onAnimationCloseComplete;
                    robEffect.GetComponent<AnimationFinishedDelegate>().onAnimOpenFinishedAct = onAnimationOpenComplete;
                    robEffect.GetComponent<BoxCollider>().enabled = true;
                    robEffect.SetBool("isOpen", false);
                });
        }
    }
	
	private void onBtnRobClicked(NGUIExtraControl sender)
	{
		if (Util.gameMan.isDoing(GameMan.DoingThing.ROB_OPERATION))
		{
			return;
		}
		
		// With no rob count left, pressing Rob goes straight to the purchase flow.
		if (Util.gameMan.tokens.values[(int)MOLTokens.TokenType.AREA_ROB_COUNT] <= 0)
		{
			onBtnIncreaseRobCountClicked(increaseRobCountBtn);
			return;
		}

        // Only a positive protect time blocks the attack.
        if (selectedTargetInfo.RemainingProtectTime > 0)
        {
            Util.nguiExtraMan.uiNotice.showNotice(Util._("Target is in protect time"), Color.clear, Color.clear);
            return;
        }

        // The attack is built as one action so that it can run at once or after the player
        // confirms the protection warning.
        Action sendReqAct = () =>
        {
            AreaRobAttackRequest req = new AreaRobAttackRequest();
            req.TargetId = selectedTargetInfo.Id;
            Util.gameMan.msgMan.send((byte)req.MajorId, (int)req.MinorId, req, ThriftSerializerPool.getInstance().getSerializer<AreaRobAttackRequest>());
            // Together with the isDoing check above, this stops a second attack from being sent
            // before the first response.
            Util.gameMan.setDoing(GameMan.DoingThing.ROB_OPERATION, 5);
            Util.gameMan.maskPanel.showFightMask();
        };

        // 如果在保护时间抢夺他人, 弹出提示
        if (protectTime > 0)
        {
            Util.nguiExtraMan.uiNotice.showPrompt(Util._("hit other player,will over protect time, are you continue?"), false, true, Color.clear, Color.clear, 
                (userData) =>
                {
                    sendReqAct();
                });
        }
        else
        {
            sendReqAct();
        }        
	}
	
	private void onBtnHonorShopClicked(NGUIExtraControl sender)
	{
		if (Util.gameMan.isDoing(GameMan.DoingThing.ROB_OPERATION))
		{
			return;
		}
		
		// Opens the honor shop and registers panel_rob with delayShowWidget under the same
		// function widget name.
		ShopPanel newWidget = Util.nguiExtraMan.showWidget("UI/panel_shop", "panel_shop", FUNCTION_WIDGET_NAME) as ShopPanel;
		newWidget.setup(MOLStorage.ShopType.HONOR_0, null);
		Util.nguiExtraMan.delayShowWidget("UI/panel_rob", "panel_rob", (widget) => { }, FUNCTION_WIDGET_NAME);
	}

    private void onBtnRobItemClicked(NGUIExtraControl sender)
    {
        for (int i = 0; i < robItems.Length; ++i)
        {
            // Finds the slot whose button sent the click. onAreaRobListResponse attached this
            // handler to each filled slot.
            if (robItems[i].ThisBtn.Equals(sender))
            {
                selectTarget(i);
                break;
            }
        }
    }
    /// <summary>
    /// Draws a slot with Util.randValue over min(targetCount, 3) and draws again while it equals
    /// the selected slot. For example, with two targets and slot 0 selected, draws repeat until
    /// they give 1. With one target or none, index becomes -1 and no bubble is shown.
    /// </summary>
    private void RandMessage()
    {
        int index =0 ;
        if(targetCount<3)
        {
            index = Util.randValue(targetCount);
        }
        else
        {
            index = Util.randValue(3);
        }        
        
        if (targetCount <= 1)
        {
            index = -1;
        }
        else
        {
            while (selectedTargetIndex == index)
            {
                if (targetCount!=0)
                {
                    if (targetCount < 3)
                    {
                        index = Util.randValue(targetCount);
                    }
                    else
                    {
                        index = Util.randValue(3);
                    }
                }
                else
                {
                    index = -1;
                }
            }
        }
        if (index >= 0)
        {
            // The bubble starts at y 120 above the same x and ends at the slot's position. All
            // three tweens restart from the beginning so they play in step.
            popMessageTweenPosition.to = popPosition[index];
            popMessageTweenPosition.from = new Vector3(popPosition[index].x, 120, 0);
            index = Util.randValue(popMessage.Length);
            popMessageLab.text = string.Format("{0}", popMessage[index]);
            popMessageTweenPosition.ResetToBeginning();
            popMessageTweenPosition.PlayForward();
            popMessageTweenScale.ResetToBeginning();
            popMessageTweenScale.PlayForward();
            popMessageTweenAlpha.ResetToBeginning();
            popMessageTweenAlpha.PlayForward();
        }
    }
    /// <summary>
    /// Each call starts a new bubble through RandMessage.
    /// </summary>
    private void onPopMessageAlphaFinished()
    {
        RandMessage();
    }
	
	/// <summary>
	/// The timer must exist before fixedUpdate reads it. Tokens are shown before showLastRobResult,
	/// which overwrites the labels and schedules their animation.
	/// </summary>
	protected override void initialize()
	{
		base.initialize();
		timer = new TimerInMillis();
		refreshTokens();
		showLastRobResult();
		registerNetworkMessage();
	}

	/// <summary>
	/// Handlers are removed before the base teardown. unregisterNetworkMessage returns early when
	/// gameMan or msgMan is gone.
	/// </summary>
	protected override void terminate()
	{
		unregisterNetworkMessage();
		base.terminate();
	}

	private void registerNetworkMessage()
	{
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_NTF, this.onTokenNotify, ThriftSerializerPool.getInstance().getSerializer<TokenNotify>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.AREA_ROB_LIST_RES, this.onAreaRobListResponse, ThriftSerializerPool.getInstance().getSerializer<AreaRobListResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.AREA_ROB_ATTACK_RES, this.onAreaRobAttackResponse, ThriftSerializerPool.getInstance().getSerializer<AreaRobAttackResponse>().deserialize);
	}

	private void unregisterNetworkMessage()
	{
		if (Util.gameMan == null || Util.gameMan.msgMan == null)
		{
			return;
		}
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_NTF, this.onTokenNotify, ThriftSerializerPool.getInstance().getSerializer<TokenNotify>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.AREA_ROB_LIST_RES, this.onAreaRobListResponse, ThriftSerializerPool.getInstance().getSerializer<AreaRobListResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.AREA_ROB_ATTACK_RES, this.onAreaRobAttackResponse, ThriftSerializerPool.getInstance().getSerializer<AreaRobAttackResponse>().deserialize, true);
	}

	private bool onTokenNotify(byte majorId, int minorId, object msg)
	{
		// Both outcomes return true, even a message of the wrong type.
		TokenNotify notify = msg as TokenNotify;
		if (notify != null)
		{
			refreshTokens();
		}
		else
		{
			Debug.LogError("Receive corrupted TokenNotify.");
		}
		
		return true;
	}

	internal bool onAreaRobListResponse(byte majorId, int minorId, object msg)
	{
		AreaRobListResponse resp = msg as AreaRobListResponse;
        if (resp != null)
		{
            if (resp.ErrorCode == AreaRobListErrorCode.OK)
            {
                // 最多显示三个
                if (resp.Targets != null && resp.Targets.Count > 0)
			    {
		    	    // Fills at most three slots. Clearing the click callbacks before adding one
		    	    // keeps repeated responses from stacking handlers on the same button.
		    	    for (int i = 0, l = Mathf.Min(resp.Targets.Count,3); i < l; ++i)
		    	    {
                        AreaRobTargetInfo robToken = resp.Targets[i];
                        robItems[i].setup(robToken, i);

				        robItems[i].ThisBtn.clickCallbacks.Clear();
				        robItems[i].ThisBtn.clickCallbacks.Add(onBtnRobItemClicked);
		    	    }
		    	    // Slots beyond the received targets are hidden, which also makes select and
		    	    // unselect skip them.
		    	    for (int i = Mathf.Min(resp.Targets.Count, 3), l = robItems.Length; i < l; ++i)
		    	    {
		    		    robItems[i].CachedGo.SetActive(false);
		    	    }
		
		    	    noTargetLab.cachedGameObject.SetActive(false);
				
                    // 显示其中的第一个数据			
			        selectTarget(0);
			
			        // 做一些攻击前的准备动作
			        robEffect.SetBool("isOpen", true);
			
                    targetCount = resp.Targets.Count;
			    }
			    else // 没有攻击目标
			    {
				    noTargetLab.cachedGameObject.SetActive(true);
			    }

                // The countdown label is updated at once instead of waiting for the next
                // whole-second tick.
                this.remainTime = resp.RemainRefreshTime;
                if (remainTime > 0)
                {                    
                    long t = (remainTime / 1000);
                    long min = (t % (3600) / 60);
                    long sec = (t % 60);
                    refreshTimeLab.text = string.Format("{0:00}:{1:00}", min, sec);
                }
                
                this.protectTime = resp.SelfRemainingProtectTime;                
            }
            else
            {
                // On an error code robEffect is still reopened, so a paid refresh does not leave
                // it closed.
                robEffect.SetBool("isOpen", true);
            }

            
		}
		else
		{
			Debug.LogError("Receive an interrupted AreaRobListResponse message.");
		}
		
        return true;
	}

    /// <summary>
    /// Ons the area rob attack response.
    /// </summary>
    internal bool onAreaRobAttackResponse(byte majorId, int minorId, object msg)
    {
        AreaRobAttackResponse resp = msg as AreaRobAttackResponse;
        if (resp != null)
        {
            if (resp.ErrorCode == AreaRobAttackErrorCode.OK)
            {
                // A successful attack destroys this panel and schedules panel_rob again. Other
                // error codes change nothing here.
                Util.nguiExtraMan.destroyWidget(this);
                Util.nguiExtraMan.delayShowWidget("UI/panel_rob", "panel_rob", null, NGUIExtraWidget.FUNCTION_WIDGET_NAME);
            }
            
            
        }
        else
        {
            Debug.LogError("Receive an interrupted AreaRobAttackResponse message.");
        }

        return true;
    }
}
