/*
 * Shows the player's month cards and lets them buy or draw them, keeping the buttons in step with
 * the game server. starting sends a card info request, and onTokenMonthCardInfoResponse picks
 * which of buy, draw and drawCmp each card shows and fills remainDays. A draw click sends a draw
 * request, and its response lowers remainDays for that card. A buy response updates the card at
 * once and asks for card info again. The three response callbacks are added in initialize and
 * removed in terminate, and the parent widget stays hidden while this panel is open.
 */
using UnityEngine;
using System;
using MoeOfLegends;
using Org.ValvoLix.Roc;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

public sealed class MonthCardPanel : NGUIExtraWidget
{
	/// <summary>
	/// Holds the three controls for one card kind, selected by a card type index. Only one of buy,
	/// draw and drawCmp is made visible at a time.
	/// </summary>
	[Serializable]
	public sealed class MonthCard
	{
		public NGUIExtraButton buyBtn;
		public NGUIExtraButton drawBtn;
		public UILabel drawLab;
		public NGUIExtraButton drawCmp;
	}
	
	/// <summary>
	/// Filled in starting and read by the buy response by card type, so it is null before starting
	/// runs.
	/// </summary>
	public string[] MONTH_CARD_NAME;
	public readonly string[] MONTH_PRICE = new string[]
	{
		Util._("$5.99 Buy"),
		Util._("$9.38 Buy"),
	};
	/// <summary>
	/// Indexed by the server's card type and sized in the Inspector. starting reads MONTH_PRICE at
	/// the same indexes, so it must not hold more entries than MONTH_PRICE.
	/// </summary>
	public MonthCard[] monthCards = new MonthCard[1];
	/// <summary>
	/// Remaining draw days per card type, set by the info response and lowered by one on each
	/// accepted draw.
	/// </summary>
	private long[] remainDays = new long[2];
	
	public NGUIExtraButton closeBtn;
	public NGUIExtraButton avatarBtn;
	public GuideModelSubPanel guideModelPanel;
	public NGUIExtraWidget parentWidget;
	public NGUIExtraTab funcTab;
	
    /// <summary>
    /// Hides the given parent at once; closing shows it again.
    /// </summary>
    public void setParent(NGUIExtraWidget parentWidget)
    {
		this.parentWidget = parentWidget;
		parentWidget.CachedGo.SetActive(false);
    }
	
	protected override void starting()
	{
		base.starting();
		
		MONTH_CARD_NAME = new string[]{
			Util._("Value Month Card"),
			Util._("Imperial Month Card"),
		};
		// Sets the price text here, since card state comes later from the info response.
		for (var i = 0; i < monthCards.Length; ++i)
			monthCards[i].buyBtn.textLab.text = MONTH_PRICE[i];
		
		TokenMonthCardInfoRequest request = new TokenMonthCardInfoRequest();
		Util.gameMan.msgMan.send(request.MajorId, request.MinorId, request, ThriftSerializerPool.getInstance().getSerializer<TokenMonthCardInfoRequest>());
	}
	
	/// <summary>
	/// Shows the hidden parent again before the base close runs.
	/// </summary>
	internal override void closing()
	{
		if (parentWidget != null)
			parentWidget.CachedGo.SetActive(true);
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
    
    /// <summary>
    /// Updates the marks on tabs 0 to 3 from shared game state, so funcTab must have at least four
    /// tabs.
    /// </summary>
    public void detectionTabTip()
    {
		var activityMarkSpr = Util.getChildBone(funcTab.tabs[0].CachedTr, "spr_mark");
		activityMarkSpr.gameObject.SetActive(Util.gameMan.quest.canGetActivityReward() || Util.gameMan.quest.isActivityConditionCompleted);
		var monthCardMarkSpr = Util.getChildBone(funcTab.tabs[1].CachedTr, "spr_mark");
		monthCardMarkSpr.gameObject.SetActive(Util.gameMan.tokens.canDrawAnyMonthCard());
		var dailyMarkSpr = Util.getChildBone(funcTab.tabs[2].CachedTr, "spr_mark");
		dailyMarkSpr.gameObject.SetActive(!Util.gameMan.player.isCheckedInToday);
		var getFreePhysicalMarkSpr = Util.getChildBone(funcTab.tabs[3].CachedTr, "spr_mark");
		getFreePhysicalMarkSpr.gameObject.SetActive(Util.gameMan.tokens.canReceiveFreePhysical());
    }

    void onBtnCloseClicked(NGUIExtraControl sender)
    {
		Util.nguiExtraMan.destroyWidget(this);
    }
	
	void onBtnBuyClicked(NGUIExtraControl sender)
	{
		PpMan.buy(6, 25d);
	}
	
	/// <summary>
	/// The busy flag drops repeat clicks until it is cleared, and the card type comes from
	/// UserData, which the info response sets.
	/// </summary>
	void onBtnDrawClicked(NGUIExtraControl sender)
	{
		if (Util.gameMan.isDoing(GameMan.DoingThing.MONTH_CARD_OPERATION))
			return;

		var type = (int)sender.UserData;
		TokenMonthCardDrawRequest request = new TokenMonthCardDrawRequest();
		request.Type = type;
		Util.gameMan.msgMan.send(request.MajorId, request.MinorId, request, ThriftSerializerPool.getInstance().getSerializer<TokenMonthCardDrawRequest>());
		// The flag is set only after the send, so it covers the wait for the draw response.
		Util.gameMan.setDoing(GameMan.DoingThing.MONTH_CARD_OPERATION, 5);
	}

	void onBtnAvatarClicked(NGUIExtraControl sender)
	{
	}

    /// <summary>
    /// Choosing a tab other than 1 while a parent is set destroys this panel and the parent, then
    /// the switch opens that tab's panel.
    /// </summary>
    void onTabFunctionChanged(NGUIExtraControl oldTab, NGUIExtraControl newTab)
	{
		int newTabIndex = funcTab.getTabIndex(newTab);
		if (newTabIndex != 1 && parentWidget != null)
		{
			Util.nguiExtraMan.destroyWidget(this);
			if (parentWidget != null)
				Util.nguiExtraMan.destroyWidget(parentWidget);
		}
		switch (newTabIndex)
		{
		case 0:
			Util.nguiExtraMan.showWidgetWithLoading("UI/panel_activity", "panel_activity", null, "FunctionWidget");
			break;
		case 1: break;
		case 2:
			Util.nguiExtraMan.showWidgetWithLoading("UI/panel_daily", "panel_daily", null, "FunctionWidget");
			break;
		case 3:
			Util.nguiExtraMan.showWidgetWithLoading("UI/panel_get_free_physical_power", "panel_get_free_physical_power", null, "FunctionWidget");
			break;
		case 4:
			Util.nguiExtraMan.showWidgetWithLoading("UI/panel_convert", "panel_convert", null, "FunctionWidget");
			break;
		}
		// oldTab is null on the first tab selection, so no paging sound plays then.
		if (oldTab != null)
		{
			AudioClip pagingClip = Resources.Load("Audio/paging", typeof(AudioClip)) as AudioClip;
			NGUITools.PlaySound(pagingClip);
		}
    }
	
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

	/// <summary>
	/// All three callbacks take the same major id and use their own minor id and deserializer, and
	/// must match the calls in unregisterNetworkMessage.
	/// </summary>
	private void registerNetworkMessage()
	{
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_MONTH_CARD_INFO_RES, this.onTokenMonthCardInfoResponse, ThriftSerializerPool.getInstance().getSerializer<TokenMonthCardInfoResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_MONTH_CARD_BUY_RES, this.onTokenMonthCardBuyResponse, ThriftSerializerPool.getInstance().getSerializer<TokenMonthCardBuyResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_MONTH_CARD_DRAW_RES, this.onTokenMonthCardDrawResponse, ThriftSerializerPool.getInstance().getSerializer<TokenMonthCardDrawResponse>().deserialize);
	}

	private void unregisterNetworkMessage()
	{
		// Skips removal when the game or message manager is already gone, so terminate does not
		// fail during shutdown.
		if (Util.gameMan == null || Util.gameMan.msgMan == null)
		{
			return;
		}
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_MONTH_CARD_INFO_RES, this.onTokenMonthCardInfoResponse, ThriftSerializerPool.getInstance().getSerializer<TokenMonthCardInfoResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_MONTH_CARD_BUY_RES, this.onTokenMonthCardBuyResponse, ThriftSerializerPool.getInstance().getSerializer<TokenMonthCardBuyResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_MONTH_CARD_DRAW_RES, this.onTokenMonthCardDrawResponse, ThriftSerializerPool.getInstance().getSerializer<TokenMonthCardDrawResponse>().deserialize, true);
	}

	bool onTokenMonthCardInfoResponse(byte majorId, int minorId, object msg)
	{
		var response = msg as TokenMonthCardInfoResponse;
		if (response != null)
		{
			// Any error code, or a null card list, leaves the card UI unchanged.
			if (response.ErrorCode == TokenMonthCardInfoErrorCode.OK && response.Cards != null)
			{
				detectionTabTip();
					
				// Uses the shorter of the two lists, but each card is stored under its CardType,
				// which must be a valid index into both monthCards and remainDays.
				var len = Math.Min(monthCards.Length, response.Cards.Count);
				for (var i = 0; i < len; ++i)
				{
					var card = response.Cards[i];

					int cardType = card.CardType;
					monthCards[cardType].drawBtn.UserData = cardType;
					if (card.RemainTime > 0)
					{
						monthCards[cardType].buyBtn.CachedGo.SetActive(false);
						// Division by 1000, 3600 and 24 gives whole days, rounded down, and then 1
						// is added. For example, 129600000 (36 hours) gives 1 + 1 = 2 days.
						remainDays[cardType] = card.RemainTime / 1000 / 3600 / 24 + 1;
						if (card.IsGotToday)
						{
							monthCards[cardType].drawBtn.CachedGo.SetActive(false);
							monthCards[cardType].drawCmp.CachedGo.SetActive(true);
							// The draw for today is already taken, so one day fewer is shown. With
							// remainDays 2 the label shows 1.
							monthCards[cardType].drawCmp.textLab.text = string.Format(Util._("Can Draw: {0} days"), remainDays[cardType] - 1);
						}
						else
						{
							monthCards[cardType].drawBtn.textLab.text = string.Format(Util._("Can Draw: {0} days"), remainDays[cardType]);
							monthCards[cardType].drawBtn.CachedGo.SetActive(true);
							monthCards[cardType].drawCmp.CachedGo.SetActive(false);
						}
					}
					else
					{
						// A card with no remaining time shows only the buy button.
						monthCards[cardType].buyBtn.CachedGo.SetActive(true);
						monthCards[cardType].drawBtn.CachedGo.SetActive(false);
						monthCards[cardType].drawCmp.CachedGo.SetActive(false);
					}
				}
			}
		}
		else
		{
			Debug.LogError("Receive corrupted TokenMonthCardInfoResponse.");
		}
		return true;
	}

	bool onTokenMonthCardBuyResponse(byte majorId, int minorId, object msg)
	{
		var response = msg as TokenMonthCardBuyResponse;
		if (response != null)
		{
			if (response.ErrorCode == TokenMonthCardBuyErrorCode.OK)
			{
				var type = response.Type;
				// Sets the state of a new card at once, and the info request below then replaces
				// it with the server's values.
				monthCards[type].buyBtn.CachedGo.SetActive(false);
				monthCards[type].drawCmp.CachedGo.SetActive(false);
				// Shows the standard day count for this card kind, since remainDays is not set
				// until the info response comes back.
				var days = MOLTokens.MONTH_CARD_DRAW_DAYS[type];
				monthCards[type].drawBtn.textLab.text = string.Format(Util._("Can Draw: {0} days"), days);
				monthCards[type].drawBtn.CachedGo.SetActive(true);
				Util.nguiExtraMan.uiNotice.showNotice(string.Format(Util._("Welcome to join {0} party"), MONTH_CARD_NAME[type]));
				guideModelPanel.playAnim("joy");
				
				TokenMonthCardInfoRequest request = new TokenMonthCardInfoRequest();
				Util.gameMan.msgMan.send(request.MajorId, request.MinorId, request, ThriftSerializerPool.getInstance().getSerializer<TokenMonthCardInfoRequest>());
			}
		}
		else
		{
			Debug.LogError("Receive corrupted TokenMonthCardBuyResponse.");
		}
		return true;
	}

	bool onTokenMonthCardDrawResponse(byte majorId, int minorId, object msg)
	{
		var response = msg as TokenMonthCardDrawResponse;
		if (response != null)
		{
			if (response.ErrorCode == TokenMonthCardDrawErrorCode.OK)
			{
				var type = response.Type;
				monthCards[type].buyBtn.CachedGo.SetActive(false);
				monthCards[type].drawBtn.CachedGo.SetActive(false);
				// Lowers the count by one to match the draw the server has accepted. For example,
				// 3 drawable days shows 2 afterwards.
				--remainDays[type];
				monthCards[type].drawCmp.textLab.text = string.Format(Util._("Can Draw: {0} days"), remainDays[type]);
				monthCards[type].drawCmp.CachedGo.SetActive(true);
				// Updates the tab marks, since this draw may leave no month card that can still be
				// drawn.
				detectionTabTip();
			}
		}
		else
		{
			Debug.LogError("Receive corrupted TokenMonthCardDrawResponse.");
		}
		// Every callback returns true, including for a corrupted message.
		return true;
	}

}
