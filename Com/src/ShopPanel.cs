/*
 * Runs a shop window in which a top tab picks a family of shops and a sub-tab picks one shop type.
 * The panel asks the game server for that type's stock and shows the reply as a reusable
 * two-column grid of goods items. Each tab handler sets currentShopType and calls
 * sendShopListGoodsRequest. The replies come back through the callbacks registered in initialize
 * and end in refreshShopGoods, which selects the first visible item. Buying reads the goods code
 * stored in the selected button's UserData, checks the balance and the item's two purchase
 * conditions, and sends a request whose reply patches the cached lists. A shared SHOP_OPERATION
 * busy flag and the blockGo overlay keep requests one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using MoeOfLegends;
using static MOLStorage;
using Org.ValvoLix.Roc;
using UnityEngine;

public class ShopPanel : NGUIExtraWidget
{
	/// <summary>
	/// Pairs one configured purchase condition type with its parameter, so that the config's two
	/// conditions can be checked in one loop in onBtnBuyClicked.
	/// </summary>
	private class InvShopConditionInfo
	{
		public int condition;
		public int parameter;
		
		public InvShopConditionInfo(int condition, int parameter)
		{
			this.condition = condition;
			this.parameter = parameter;
		}
	}
	
	public ShopGoodsItem shopGoodsTemplate;
	/// <summary>
	/// Pooled goods items, grown on demand and never removed. Index i here matches index i in
	/// shopGoodsBtnList and the number in the item's name.
	/// </summary>
	public List<ShopGoodsItem> shopGoodsList = new List<ShopGoodsItem>();
	/// <summary>
	/// Click buttons of the pooled items. UserData holds the goods code of the stock entry shown,
	/// or -1 when the slot is hidden and must not be bought.
	/// </summary>
	public List<NGUIExtraButton> shopGoodsBtnList = new List<NGUIExtraButton>();
	public NGUIExtraButton closeBtn;
	public NGUIExtraTab funcTab;
	public NGUIExtraTab timeLimitedFuncTab;
	public NGUIExtraTab goldFuncTab;
	public NGUIExtraTab honorFuncTab;
	public NGUIExtraTab ruinFuncTab;
	public NGUIExtraButton buyBtn;
	public UILabel haveTokenLab;
	public UISprite tokenSpr;
	public NGUIExtraButton addTokenBtn;
	public UIScrollView goodsView;
	public UIPlaySound tapSound;
	public Transform haveTokenPackTr;
	public Transform timeLimitedPackTr;
	public UILabel haveGoldCoinsLab;
	public UILabel haveSilverCoinsLab;
	public UILabel refreshTimeLab;
	public NGUIExtraButton refreshBtn;
	public NGUIExtraButton addGoldCoinsBtn;
	public NGUIExtraButton addSilverCoinsBtn;
	public GameObject blockGo;
	
	public bool flushAllDelayWidgets = true;
	/// <summary>
	/// Index into the pooled lists of the selected item. It is -1 until a first item is selected.
	/// </summary>
	private int selectedIndex = -1;
	private TimerInMillis timer;
	/// <summary>
	/// Milliseconds left until the time-limited stock refreshes. It is set from the server reply
	/// and counted down in fixedUpdate.
	/// </summary>
	private long remainTime;
	
	public bool isDirectOpen = true;
	/// <summary>
	/// Cached time-limited stock from the last reply. The two filtered lists hold the entries whose
	/// config category matches TIME_LIMITED_1 or TIME_LIMITED_2, so switching time-limited sub-tabs
	/// never needs a new request.
	/// </summary>
	private List<ShopGoodsStockInfo> timeLimitedGoodsAll = new List<ShopGoodsStockInfo>();
	private List<ShopGoodsStockInfo> timeLimitedGoods1 = new List<ShopGoodsStockInfo>();
	private List<ShopGoodsStockInfo> timeLimitedGoods2 = new List<ShopGoodsStockInfo>();
	private int currentShopType;
	/// <summary>
	/// Shop type of the last request sent. sendShopListGoodsRequest compares it with
	/// currentShopType to skip repeat requests that are not forced.
	/// </summary>
	private int lastRequestShopType;
	
	public static Color32 CONDITION_OUT_COLOR = new Color32(0xe3, 0x60, 0x49, 0xff);
	
	private NGUIExtraComponent parentWidget;
	private NGUIExtraButton rechargeBtn;
	
	/// <summary>
	/// Opens the panel restricted to one top tab: the other three top tabs are hidden and
	/// isDirectOpen is cleared. It must be called before starting, which reads isDirectOpen.
	/// parentWidget is hidden while the shop is open and shown again in closing.
	/// </summary>
	public void setup(ShopType shopType, NGUIExtraComponent parentWidget = null, int subTabInx = 0)
	{
		switch (shopType)
		{
		case ShopType.TIME_LIMITED_0:
			funcTab.SelectedIndex = 0;
			funcTab.tabs[1].CachedGo.SetActive(false);
			funcTab.tabs[2].CachedGo.SetActive(false);
			funcTab.tabs[3].CachedGo.SetActive(false);
			break;
		case ShopType.RECOMMEND:
			funcTab.tabs[0].CachedGo.SetActive(false);
			funcTab.tabs[2].CachedGo.SetActive(false);
			funcTab.tabs[3].CachedGo.SetActive(false);
			
			// The gold sub-tab index is set before the top tab, because the gold branch of
			// onTabFunctionChanged reads goldFuncTab.SelectedIndex to choose the shop type.
			goldFuncTab._setSelectedIndex(subTabInx);
			funcTab.SelectedIndex = 1;
			break;
		case ShopType.HONOR_0:
			funcTab.SelectedIndex = 2;
			funcTab.tabs[0].CachedGo.SetActive(false);
			funcTab.tabs[1].CachedGo.SetActive(false);
			funcTab.tabs[3].CachedGo.SetActive(false);
			break;
		case ShopType.RUIN_0:
			funcTab.SelectedIndex = 3;
			funcTab.tabs[0].CachedGo.SetActive(false);
			funcTab.tabs[1].CachedGo.SetActive(false);
			funcTab.tabs[2].CachedGo.SetActive(false);
			break;
		}
		
		this.parentWidget = parentWidget;
		isDirectOpen = false;
		
		addTokenBtn.CachedGo.SetActive(false);
		funcTab.basedOnHideResetDisplay();
	}
	
	public void clickItem(NGUIExtraControl item)
	{
		onGoodsItemClicked(item);
	}
	
	protected override void starting()
	{
		base.starting();
		
		// Hides the widget that opened the shop. closing reactivates it, so the two stay paired.
		if (parentWidget != null)
		{
			parentWidget.CachedGo.SetActive(false);
		}
		
		long goldCoins = Util.gameMan.tokens.values[0];
		long silverCoins = Util.gameMan.tokens.values[1];
		haveGoldCoinsLab.text = goldCoins.ToString();
		// Balances above 100000 are shown in units of ten thousand, rounded down. For example,
		// 123456 gives FloorToInt(12.3456) = 12 and shows "12W". Exactly 100000 still shows in
		// full.
		haveSilverCoinsLab.text = (silverCoins > 100000) ? string.Format(Util._("{0:0}W"), Mathf.FloorToInt(silverCoins / 10000.0f)) : silverCoins.ToString();
		
		// Only a direct open gates the four top tabs on unlock checks, with each id paired to the
		// tab at the same position. After setup the hidden tabs stay as setup left them.
		if (isDirectOpen)
		{
			GameMan.funcUnlockDetection(new int[] {43, 18, 19, 20}, new GameObject[] {
				funcTab.tabs[0].CachedGo,
				funcTab.tabs[1].CachedGo,
				funcTab.tabs[2].CachedGo,
				funcTab.tabs[3].CachedGo});
			funcTab.basedOnHideResetDisplay();
		}
	}
	
	internal override void closing()
	{
		if (parentWidget != null)
		{
			parentWidget.CachedGo.SetActive(true);
		}
		
		base.closing();
	}
	
	/// <summary>
	/// Sends at most one list request at a time. It returns early while the busy flag is set, and
	/// also, unless forced, when the current type was the last one requested. All three
	/// time-limited types share one request with no type in it, and their per-category views are
	/// split locally when the reply arrives. The shopType argument is used only for the other shop
	/// types.
	/// </summary>
	private void sendShopListGoodsRequest(int shopType, bool isForceSend = false, bool isForceRefresh = false)
	{
		if (Util.gameMan.isDoing(GameMan.DoingThing.SHOP_OPERATION))
		{
			return;
		}
		
		if (!isForceSend && lastRequestShopType == currentShopType)
		{
			return;
		}
		
		if (currentShopType == (int)ShopType.TIME_LIMITED_0 ||
			currentShopType == (int)ShopType.TIME_LIMITED_1 ||
			currentShopType == (int)ShopType.TIME_LIMITED_2)
		{
			ShopListTimeLimitedGoodsRequest request = new ShopListTimeLimitedGoodsRequest();
			request.IsForceRefresh = isForceRefresh;
			Util.gameMan.msgMan.send(request.MajorId, request.MinorId, request, ThriftSerializerPool.getInstance().getSerializer<ShopListTimeLimitedGoodsRequest>());
			// The overlay and the disabled tab gestures hold the panel still until a list reply
			// turns them back on. The busy flag blocks further shop operations for up to 5
			// seconds.
			blockGo.SetActive(true);
			funcTab.toggleGesture = false;
			Util.gameMan.setDoing(GameMan.DoingThing.SHOP_OPERATION, 5.0f);
		}
		else
		{
			ShopListGoodsStockRequest request = new ShopListGoodsStockRequest();
			request.ShopType = shopType;
			Util.gameMan.msgMan.send(request.MajorId, request.MinorId, request, ThriftSerializerPool.getInstance().getSerializer<ShopListGoodsStockRequest>());
			blockGo.SetActive(true);
			funcTab.toggleGesture = false;
			Util.gameMan.setDoing(GameMan.DoingThing.SHOP_OPERATION, 5.0f);
		}
		
		// Recorded even for a forced send, so that a later tab event for the same type does not
		// send it again.
		lastRequestShopType = currentShopType;
	}
	
	/// <summary>
	/// Fills the pooled grid with the given stock, creating items from the template only when the
	/// list is longer than the pool. Slots that are skipped or unused are hidden and marked -1.
	/// Item i's name ends in i with three digits, and onGoodsItemClicked parses that number back
	/// into selectedIndex.
	/// </summary>
	private void refreshShopGoods(List<ShopGoodsStockInfo> shopGoods)
	{
		if (shopGoods != null && shopGoods.Count > 0)
		{
			for (int i = 0, count = shopGoods.Count; i < count; ++i)
			{
				if (shopGoodsBtnList.Count <= i)
				{
					// 创建新商品项
					ShopGoodsItem shopGoodsItem = Instantiate(shopGoodsTemplate) as ShopGoodsItem;
				    shopGoodsItem.name = string.Format("shop_goods_{0:000}", i);
					shopGoodsItem.CachedTr.parent = shopGoodsTemplate.CachedTr.parent; 
					// Two columns 390 apart and rows 113 apart from the template's position. For
					// example, i = 3 lands at x + 390 and y - 226.
					shopGoodsItem.CachedTr.localPosition = new Vector3(shopGoodsTemplate.CachedTr.localPosition.x + 390 * (i % 2), shopGoodsTemplate.CachedTr.localPosition.y - 113 * (i / 2), shopGoodsTemplate.CachedTr.localPosition.z);
					shopGoodsItem.CachedTr.localRotation = Quaternion.identity;
					shopGoodsItem.CachedTr.localScale = Vector3.one;
					shopGoodsBtnList.Add(shopGoodsItem.GetComponent<NGUIExtraButton>());
					shopGoodsBtnList[i].clickCallbacks.Add(onGoodsItemClicked);
					shopGoodsList.Add(shopGoodsItem);
				}
				
				ShopGoodsStockInfo goodsInfo = shopGoods[i];
				InvShopConf.Info confInfo = Util.confMan.invShopConf.getInfoById(goodsInfo.GoodsCode);
				// On the second top tab, a goods entry is hidden when a condition of types 2 to 5
				// on it has no remaining count. RemainingCount[0] and [1] line up with cond1 and
				// cond2, the same pairing onBtnBuyClicked uses.
				if (funcTab.SelectedIndex == 1)
				{
					if ((2 <= confInfo.cond1Type && confInfo.cond1Type <= 5 && goodsInfo.RemainingCount[0] == 0) ||
						(2 <= confInfo.cond2Type && confInfo.cond2Type <= 5 && goodsInfo.RemainingCount[1] == 0))
					{
						shopGoodsList[i].CachedGo.SetActive(false);
						shopGoodsBtnList[i].UserData = -1;
						continue;
					}
				}
				
				shopGoodsList[i].CachedGo.SetActive(true);
				shopGoodsList[i].setup(goodsInfo, this, tokenSpr.spriteName);
				shopGoodsBtnList[i].UserData = goodsInfo.GoodsCode;
			}
			
			// 剩余原始商品项置为不可见
			for (int i = shopGoods.Count, count = shopGoodsList.Count; i < count; ++i)
			{
				shopGoodsList[i].CachedGo.SetActive(false);
				shopGoodsBtnList[i].UserData = -1;
			}
		}
		else
		{
			// 全部商品项置为不可见
			for (int i = 0; i < shopGoodsList.Count; ++i)
			{
				shopGoodsList[i].CachedGo.SetActive(false);
				shopGoodsBtnList[i].UserData = -1;
			}
		}
		
		// The table and scroll view are laid out again after the visibility changes, so that
		// hidden items leave no gaps and the view starts at the top.
		goodsView.GetComponentInChildren<UITable>().Reposition();
		goodsView.ResetPosition();
	}
	
	/// <summary>
	/// Handles a balance too small for a non-gold price, by token type. Type 0 opens recharge. Type
	/// 1 opens the silver shortage flow, but only when no notice prompt is already open, so that
	/// prompts do not stack. Types 4 and 9 open a guided prompt only on a direct open and otherwise
	/// show a plain notice.
	/// </summary>
	private void confirmAddToken(long price, int tokenType)
	{
		if (tokenType == 0)
		{
			Util.gameMan.tokens.gotoRecharge(null, null, true);
		}
		else if (tokenType == 1)
		{
			if (Util.nguiExtraMan.uiNotice.rootTr.GetComponentInChildren<NGUIExtraNoticePrompt>() == null)
			{
				Util.gameMan.tokens.onNoMoreSilverCoins(null);
			}
		}
		else if (tokenType == 4)
		{
			if (isDirectOpen)
			{
				Util.gameMan.tokens.onNoMoreHonor(price, this);
			}
			else
			{
				Util.nguiExtraMan.uiNotice.showNotice(Util._("Lack of honor"));
			}
		}
		else if (tokenType == 9)
		{
			if (isDirectOpen)
			{
				// The OK action goes to the ruin panel when that function is unlocked. In the main
				// city it first destroys this shop and walks to an NPC, and opens the panel when
				// the walk completes.
				NGUIExtraNoticePrompt prompt = Util.nguiExtraMan.uiNotice.showPrompt(string.Format(Util._("The item need {0} ruin token (currently has {1} points),explore ruin can earn great amount of ruin token"), price, Util.gameMan.tokens.values[9]), false, true, Color.clear, Color.clear, delegate(object userData)
                {
					if (Util.gameMan.isRuinUnlocked())
					{
						if (Util.sceneMan.CurrentSceneTypes[0] == SceneMan.SceneType.MainCity)
						{
							Util.nguiExtraMan.destroyWidget(this);
							MainScene mainScene = Util.sceneMan.CurrentScenes[0].scene as MainScene;
							mainScene.gotoNPC(5, delegate()
                            {
								Util.nguiExtraMan.showWidget("UI/panel_ruin", "panel_ruin", "FunctionWidget");
							});
						}
						else
						{
							Util.nguiExtraMan.showWidget("UI/panel_ruin", "panel_ruin", "FunctionWidget");
						}
					}
					else
					{
						Util.nguiExtraMan.uiNotice.showNotice(Util._("The function is unlocked"));
					}
				});
				(prompt.okBtn.GetComponent<NGUIExtraButton>()).textLab.text = Util._("Explore now");
				prompt.titleLab.text = Util._("Lack of ruin token");
			}
			else
			{
				Util.nguiExtraMan.uiNotice.showNotice(Util._("Lack of ruin token"));
			}
		}
	}
	
	/// <summary>
	/// Counts down the time-limited refresh on a whole-second tick. The timer is updated only once
	/// at least 1000 ms have gathered, so elapsed time is not lost between frames. When the
	/// countdown has run out and the time-limited view is showing, a forced request is tried on
	/// each tick. The busy flag limits these tries to one every 5 seconds until a reply sets
	/// remainTime again.
	/// </summary>
	internal override void fixedUpdate()
	{
		base.fixedUpdate();
		
		long elapsed = timer.getElapsedTime();
		if (elapsed >= 1000)
		{
			remainTime -= elapsed;
			if (remainTime > 0)
			{
				// Milliseconds are split into h:m:s. For example, 3725000 ms is 3725 s, which
				// shows as 01:02:05.
				long elapsedSeconds = remainTime / 1000;
				long elapsedHours = elapsedSeconds / 3600;
				long elapsedMins = (elapsedSeconds % 3600) / 60;
				long elapsedSecs = elapsedSeconds % 60;
				refreshTimeLab.text = string.Format("{0:00}:{1:00}:{2:00}", elapsedHours, elapsedMins, elapsedSecs);
			}
			else if (timeLimitedPackTr.gameObject.activeInHierarchy)
			{
				sendShopListGoodsRequest(currentShopType, true);
			}
			
			timer.update();
		}
	}

    /// <summary>
    /// A manual refresh needs at least 50 gold coins. With fewer, it opens the gold shortage flow
    /// with the VIP button hidden. Otherwise it sends a forced list request with the force-refresh
    /// flag set.
    /// </summary>
    private void onBtnRefreshClicked(NGUIExtraControl sender)
    {
		if (Util.gameMan.isDoing(GameMan.DoingThing.SHOP_OPERATION))
		{
			return;
		}
		
		if (Util.gameMan.tokens.values[(int)MOLTokens.TokenType.GOLD_COIN] < 50)
		{
			Util.gameMan.tokens.onNoMoreGoldCoins(delegate(NGUIExtraWidget w)
			{
				(w as RechargePanel).setVipBtn(false);
			});
			return;
		}
		
        sendShopListGoodsRequest(currentShopType, true, true);
    }
	
	private void onBtnCloseClicked(NGUIExtraControl sender)
	{
		Util.nguiExtraMan.destroyWidget(this);
	}
	
	/// <summary>
	/// Highlights the clicked button and removes the frame from every other active one. The index
	/// is parsed from the item name after the 11-character prefix: "shop_goods_003" gives 3.
	/// Inactive buttons are left untouched.
	/// </summary>
	private void onGoodsItemClicked(NGUIExtraControl sender)
	{
		foreach (NGUIExtraButton goodsBtn in shopGoodsBtnList)
		{
			if (goodsBtn.CachedGo.activeSelf)
			{
				if (goodsBtn.Equals(sender))
				{
					goodsBtn.showFrame(true);
					selectedIndex = Convert.ToInt32(sender.name.Substring(11));
					// 已被选择
				}
				else
				{
					goodsBtn.showFrame(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Buying goes in four steps: the busy check, a check that a visible slot is selected, the
	/// balance check, and the checks of the two conditions. Only after all of them pass is the buy
	/// request sent. The balance check comes first, so a shortage prompt can appear even for
	/// sold-out goods.
	/// </summary>
	private void onBtnBuyClicked(NGUIExtraControl sender)
	{
		if (Util.gameMan.isDoing(GameMan.DoingThing.SHOP_OPERATION))
		{
			return;
		}
		
		// 如果没有选择商品
		if (selectedIndex < 0 || selectedIndex >= shopGoodsBtnList.Count || shopGoodsBtnList[selectedIndex] == null || shopGoodsBtnList[selectedIndex].UserData == null || (int)shopGoodsBtnList[selectedIndex].UserData == -1)
		{
			// 无操作
			return;
		}
		
		int invCode = (int)shopGoodsBtnList[selectedIndex].UserData;
		InvShopConf.Info goodsConfInfo = Util.confMan.invShopConf.getInfoById(invCode);
		
		// 货币不足
		long tokenValue = Util.gameMan.tokens.values[goodsConfInfo.priceTokenType];
		// The config's priceTokenType is used as an index into the token balances. Gold shortages
		// open the recharge flow with this panel set as its parent, and every other token type
		// goes to confirmAddToken.
		if (tokenValue < goodsConfInfo.price)
		{
			if (goodsConfInfo.priceTokenType == 0)
			{
				Util.gameMan.tokens.onNoMoreGoldCoins(delegate(NGUIExtraWidget w)
				{
					RechargePanel rechargePanel = w as RechargePanel;
					rechargePanel.setVipBtn(false);
					rechargePanel.setParent(cachedGo);
				});
			}
			else
			{
				confirmAddToken(goodsConfInfo.price, goodsConfInfo.priceTokenType);
			}
			
			return;
		}
		
		ShopGoodsItem goodsItem = shopGoodsList[selectedIndex];
		
		// 无法购买
		InvShopConditionInfo[] condInfos = {
			new InvShopConditionInfo(goodsConfInfo.cond1Type, goodsConfInfo.cond1Param),
			new InvShopConditionInfo(goodsConfInfo.cond2Type, goodsConfInfo.cond2Param)};
		// Loop index i selects RemainingCount[i], so condition 1 is checked against slot 0 and
		// condition 2 against slot 1. Any unknown condition type passes without a check.
		for (int i = 0, count = condInfos.Length; i < count; ++i)
		{
			InvShopConditionInfo condInfo = condInfos[i];
			switch (condInfo.condition)
			{
				case 0: // 无购买条件
				{
					break;
				}
				case 1:	// 需要玩家层数
				{
					if (Util.gameMan.player.ruinMaxFloor < condInfo.parameter)
					{
						Util.nguiExtraMan.uiNotice.showNotice(Util._("You need higher ruin floor"));
						return;
					}
					break;
				}
				case 2:	// 需要商品剩余限时购买限量次数
				case 3:	// 需要商品剩余永久购买限量次数
				case 4:	// 需要商品剩余限时兑换限量次数
				case 5:	// 需要商品剩余永久兑换限量次数
				{
					if (goodsItem.GoodsStockInfo.RemainingCount[i] <= 0)
					{
						Util.nguiExtraMan.uiNotice.showNotice(Util._("The goods is sold out"));
						return;
					}
					break;
				}
				case 6:	// 需要英雄等级
				{
					if (Util.gameMan.hero.level < condInfo.parameter)
					{
						Util.nguiExtraMan.uiNotice.showNotice(Util._("You need higher main role level"));
						return;
					}
					break;
				}
				case 7:	// 需要VIP层级
				{
					if (Util.gameMan.tokens.getVipLevel() < condInfo.parameter)
					{
						Util.nguiExtraMan.uiNotice.showNotice(Util._("You need higher VIP level"));
						return;
					}
					break;
				}
			}
		}
		
		// 发送购买请求
		ShopBuyGoodsRequest request = new ShopBuyGoodsRequest();
		request.GoodsCode = invCode;
		Util.gameMan.msgMan.send(request.MajorId, request.MinorId, request, ThriftSerializerPool.getInstance().getSerializer<ShopBuyGoodsRequest>());
		// Unlike list requests, a buy does not turn off the tab gestures. The overlay is hidden
		// again in onShopBuyGoodsResponse, and the busy flag times out after 5 seconds.
		blockGo.SetActive(true);
		// 购买计入友盟统计
		Umeng.GA.Buy(goodsConfInfo.invCode.ToString(), (int)goodsConfInfo.count, goodsConfInfo.price);
		Util.gameMan.setDoing(GameMan.DoingThing.SHOP_OPERATION, 5.0f);
	}
	
	/// <summary>
	/// Switching the top tab shows that family's sub-tab bar and balance display, sets the default
	/// shop type, and replays a click on the sub-tab. The final request is skipped when
	/// lastRequestShopType already equals currentShopType, for example after a sub-tab handler has
	/// just sent one. Any other index throws. The whole switch is ignored while a shop operation is
	/// in progress.
	/// </summary>
	private void onTabFunctionChanged(NGUIExtraControl oldTab, NGUIExtraControl newTab)
	{
		if (Util.gameMan.isDoing(GameMan.DoingThing.SHOP_OPERATION))
		{
			return;
		}
		
		int tabIndex = funcTab.getTabIndex(newTab);
		long tokenValue = 0;
		switch (tabIndex)
		{
		case 0:
			haveTokenPackTr.gameObject.SetActive(false);
			timeLimitedPackTr.gameObject.SetActive(true);
			timeLimitedFuncTab.CachedGo.SetActive(true);
			goldFuncTab.CachedGo.SetActive(false);
			honorFuncTab.CachedGo.SetActive(false);
			ruinFuncTab.CachedGo.SetActive(false);
			currentShopType = (int)ShopType.TIME_LIMITED_0;
			// Time-limited shops show the refresh countdown instead of a single balance, so
			// haveTokenPackTr is hidden on this tab only.
			timeLimitedFuncTab.onBtnTabClicked(timeLimitedFuncTab.tabs[0]);
			break;
		case 1:
			haveTokenPackTr.gameObject.SetActive(true);
			timeLimitedPackTr.gameObject.SetActive(false);
			timeLimitedFuncTab.CachedGo.SetActive(false);
			goldFuncTab.CachedGo.SetActive(true);
			honorFuncTab.CachedGo.SetActive(false);
			ruinFuncTab.CachedGo.SetActive(false);
			switch (goldFuncTab.SelectedIndex)
			{
			case 0:
				currentShopType = (int)ShopType.RECOMMEND;
				break;
			case 1:
				currentShopType = (int)ShopType.SACRED_0;
				break;
			case 2:
				currentShopType = (int)ShopType.PANDORA_0;
				break;
			}
			tokenSpr.spriteName = "ui_sprscale_jingbi";
			tokenValue = Util.gameMan.tokens.values[(int)MOLTokens.TokenType.GOLD_COIN];
			haveTokenLab.text = tokenValue.ToString();
			goldFuncTab.onBtnTabClicked(goldFuncTab.tabs[goldFuncTab.SelectedIndex]);
			
			break;
		case 2:
			haveTokenPackTr.gameObject.SetActive(true);
			timeLimitedPackTr.gameObject.SetActive(false);
			timeLimitedFuncTab.CachedGo.SetActive(false);
			goldFuncTab.CachedGo.SetActive(false);
			honorFuncTab.CachedGo.SetActive(true);
			ruinFuncTab.CachedGo.SetActive(false);
			currentShopType = (int)ShopType.HONOR_0;
			tokenSpr.spriteName = "ui_spr_rongyu";
			tokenValue = Util.gameMan.tokens.values[(int)MOLTokens.TokenType.HONOR];
			haveTokenLab.text = (tokenValue > 100000) ? string.Format(Util._("{0:0}W"), Mathf.FloorToInt(tokenValue / 10000.0f)) : tokenValue.ToString();
			honorFuncTab.onBtnTabClicked(honorFuncTab.tabs[0]);
			break;
		case 3:
			haveTokenPackTr.gameObject.SetActive(true);
			timeLimitedPackTr.gameObject.SetActive(false);
			timeLimitedFuncTab.CachedGo.SetActive(false);
			goldFuncTab.CachedGo.SetActive(false);
			honorFuncTab.CachedGo.SetActive(false);
			ruinFuncTab.CachedGo.SetActive(true);
			currentShopType = (int)ShopType.RUIN_0;
			tokenSpr.spriteName = "ui_spr_yijibi";
			tokenValue = Util.gameMan.tokens.values[(int)MOLTokens.TokenType.RUIN_COINS];
			haveTokenLab.text = (tokenValue > 100000) ? string.Format(Util._("{0:0}W"), Mathf.FloorToInt(tokenValue / 10000.0f)) : tokenValue.ToString();
			ruinFuncTab.onBtnTabClicked(ruinFuncTab.tabs[0]);
			break;
		default:
			throw new NotImplementedException("Unknown shop type.");
		}
		
		// The paging sound plays only when a previous tab exists, so the first selection stays
		// silent.
		if (oldTab != null)
		{
			AudioClip snd = Resources.Load("Audio/paging", typeof(AudioClip)) as AudioClip;
			NGUITools.PlaySound(snd);
		}
		
		sendShopListGoodsRequest(currentShopType);
	}
	
	/// <summary>
	/// Sends no request. It shows one of the cached time-limited lists from the last reply and then
	/// selects the first visible item.
	/// </summary>
	private void onTimeLimitedFunctionChanged(NGUIExtraControl oldTab, NGUIExtraControl newTab)
	{
		int tabIndex = timeLimitedFuncTab.getTabIndex(newTab);
		switch (tabIndex)
		{
		case 0:
			currentShopType = (int)ShopType.TIME_LIMITED_0;
			refreshShopGoods(timeLimitedGoodsAll);
			break;
		case 1:
			currentShopType = (int)ShopType.TIME_LIMITED_1;
			refreshShopGoods(timeLimitedGoods1);
			break;
		case 2:
			currentShopType = (int)ShopType.TIME_LIMITED_2;
			refreshShopGoods(timeLimitedGoods2);
			break;
		default:
			throw new NotImplementedException("Unknown shop type.");
		}
		
		for (int i = 0; i < shopGoodsBtnList.Count; ++i)
		{
			// 如果第一个可用就直接选中
			if (shopGoodsBtnList[i].CachedGo.activeInHierarchy)
			{
				onGoodsItemClicked(shopGoodsBtnList[i]);
				break;
			}
		}
	}
	
	/// <summary>
	/// Maps the gold sub-tab to its shop type and requests it. An unknown index throws.
	/// </summary>
	private void onGoldFunctionChanged(NGUIExtraControl oldTab, NGUIExtraControl newTab)
	{
		int tabIndex = goldFuncTab.getTabIndex(newTab);
		switch (tabIndex)
		{
		case 0:
			currentShopType = (int)ShopType.RECOMMEND;
			break;
		case 1:
			currentShopType = (int)ShopType.SACRED_0;
			break;
		case 2:
			currentShopType = (int)ShopType.PANDORA_0;
			break;
		default:
			throw new NotImplementedException("Unknown shop type.");
		}
		
		sendShopListGoodsRequest(currentShopType);
	}
	
	/// <summary>
	/// Maps the honor sub-tab to one of four shop types and requests it. An unknown index throws.
	/// </summary>
	private void onHonorFunctionChanged(NGUIExtraControl oldTab, NGUIExtraControl newTab)
	{
		int tabIndex = honorFuncTab.getTabIndex(newTab);
		switch (tabIndex)
		{
		case 0:
			currentShopType = (int)ShopType.HONOR_0;
			break;
		case 1:
			currentShopType = (int)ShopType.HONOR_1;
			break;
		case 2:
			currentShopType = (int)ShopType.HONOR_2;
			break;
		case 3:
			currentShopType = (int)ShopType.HONOR_3;
			break;
		default:
			throw new NotImplementedException("Unknown shop type.");
		}
	
		sendShopListGoodsRequest(currentShopType);
	}
	
	/// <summary>
	/// Maps the ruin sub-tab to one of four shop types and requests it. An unknown index throws.
	/// </summary>
	private void onRuinFunctionChanged(NGUIExtraControl oldTab, NGUIExtraControl newTab)
	{
		int tabIndex = ruinFuncTab.getTabIndex(newTab);
		switch (tabIndex)
		{
		case 0:
			currentShopType = (int)ShopType.RUIN_0;
			break;
		case 1:
			currentShopType = (int)ShopType.RUIN_1;
			break;
		case 2:
			currentShopType = (int)ShopType.RUIN_2;
			break;
		case 3:
			currentShopType = (int)ShopType.RUIN_3;
			break;
		default:
			throw new NotImplementedException("Unknown shop type.");
		}
		
		sendShopListGoodsRequest(currentShopType);
	}
	
	/// <summary>
	/// The "add token" action depends on which sub-tab bar is active. Gold opens recharge. Honor
	/// and ruin open guided prompts on a direct open. When the panel was opened through setup,
	/// honor and ruin simply close the shop.
	/// </summary>
	private void onBtnAddTokenClicked(NGUIExtraControl sender)
	{
		if (goldFuncTab.CachedGo.activeInHierarchy)
		{
			Util.gameMan.tokens.gotoRecharge(null, null, true);
		}
		else if (honorFuncTab.CachedGo.activeInHierarchy)
		{
			if (isDirectOpen)
			{
				// isCancel is captured by two of the callbacks below: one clears it, and the last
				// one routes to the rob panel only while it is still true. The rob route therefore
				// runs only when the clearing callback has not run first.
				bool isCancel = true;
				NGUIExtraNoticePrompt prompt = Util.nguiExtraMan.uiNotice.showPrompt(Util._("Attack and arena can earn great amount of honor"), true, true, Color.clear, Color.clear, delegate(object userData)
				{
					if (Util.gameMan.isSingleArenaUnlocked())
					{
						if (Util.sceneMan.CurrentSceneTypes[0] == SceneMan.SceneType.MainCity)
						{
							Util.nguiExtraMan.destroyWidget(this);
							MainScene mainScene = Util.sceneMan.CurrentScenes[0].scene as MainScene;
							mainScene.gotoNPC(4, delegate()
							{
								Util.nguiExtraMan.showWidget("UI/panel_single_arena", "panel_single_arena", "FunctionWidget");
							});
						}
						else
						{
							Util.nguiExtraMan.showWidget("UI/panel_single_arena", "panel_single_arena", "FunctionWidget");
						}
					}
					else
					{
						Util.nguiExtraMan.uiNotice.showNotice(Util._("The function is unlocked"));
					}
				}, null, delegate(object userData)
				{
					isCancel = false;
				}, null, delegate(object userData)
				{
					if (isCancel)
					{
						if (Util.gameMan.isRobUnlocked())
						{
							if (Util.sceneMan.CurrentSceneTypes[0] == SceneMan.SceneType.MainCity)
							{
								Util.nguiExtraMan.destroyWidget(this);
								MainScene mainScene = Util.sceneMan.CurrentScenes[0].scene as MainScene;
								mainScene.gotoNPC(2, delegate()
								{
									Util.nguiExtraMan.showWidget("UI/panel_rob", "panel_rob", "FunctionWidget");
								});
							}
							else
							{
								Util.nguiExtraMan.showWidget("UI/panel_rob", "panel_rob", "FunctionWidget");
							}
						}
						else
						{
							Util.nguiExtraMan.uiNotice.showNotice(Util._("The function is unlocked"));
						}
					}
				});
				(prompt.okBtn.GetComponent<NGUIExtraButton>()).textLab.text = Util._("Go to arena");
				(prompt.cancelBtn.GetComponent<NGUIExtraButton>()).textLab.text = Util._("Go to rob");
				prompt.titleLab.text = Util._("I want honor");
			}
			else
			{
				Util.nguiExtraMan.destroyWidget(this);
			}
		}
		else if (ruinFuncTab.CachedGo.activeInHierarchy)
		{
			if (isDirectOpen)
			{
				NGUIExtraNoticePrompt prompt = Util.nguiExtraMan.uiNotice.showPrompt(Util._("Explore ruin can earn great amount of ruin token"), false, true, Color.clear, Color.clear, delegate(object userData)
				{
					if (Util.gameMan.isRuinUnlocked())
					{
						if (Util.sceneMan.CurrentSceneTypes[0] == SceneMan.SceneType.MainCity)
						{
							Util.nguiExtraMan.destroyWidget(this);
							MainScene mainScene = Util.sceneMan.CurrentScenes[0].scene as MainScene;
							mainScene.gotoNPC(5, delegate()
							{
								Util.nguiExtraMan.showWidget("UI/panel_ruin", "panel_ruin", "FunctionWidget");
							});
						}
						else
						{
							Util.nguiExtraMan.showWidget("UI/panel_ruin", "panel_ruin", "FunctionWidget");
						}
					}
					else
					{
						Util.nguiExtraMan.uiNotice.showNotice(Util._("The function is unlocked"));
					}
				});
				(prompt.okBtn.GetComponent<NGUIExtraButton>()).textLab.text = Util._("Explore now");
				prompt.titleLab.text = Util._("I want ruin token");
			}
			else
			{
				Util.nguiExtraMan.destroyWidget(this);
			}
		}
	}
	
	private void onBtnAddGoldCoinsClicked(NGUIExtraControl sender)
	{
		Util.gameMan.tokens.onNoMoreGoldCoins(delegate(NGUIExtraWidget w)
		{
			RechargePanel rechargePanel = w as RechargePanel;
			rechargePanel.setVipBtn(false);
			rechargePanel.setParent(cachedGo);
		});
	}

    private void onBtnAddSilverCoinsClicked(NGUIExtraControl sender)
    {
		// The silver shortage flow opens only when no notice prompt is already present under the
		// notice root.
		if (Util.nguiExtraMan.uiNotice.rootTr.GetComponentInChildren<NGUIExtraNoticePrompt>() == null)
		{
        	Util.gameMan.tokens.onNoMoreSilverCoins(null);
		}
    }
	
	private void onBtnRechargeClicked(NGUIExtraControl sender)
	{
		Util.gameMan.tokens.gotoRecharge(null, null, true);
	}
	
	/// <summary>
	/// The timer must exist before fixedUpdate runs. The tab and network subscriptions made here
	/// are undone in terminate.
	/// </summary>
	protected override void initialize()
	{
		base.initialize();
		timer = new TimerInMillis();
		funcTab.onTabChangeE += onTabFunctionChanged;
		timeLimitedFuncTab.onTabChangeE += onTimeLimitedFunctionChanged;
		goldFuncTab.onTabChangeE += onGoldFunctionChanged;
		honorFuncTab.onTabChangeE += onHonorFunctionChanged;
		ruinFuncTab.onTabChangeE += onRuinFunctionChanged;
		registerNetworkMessage();
	}

	protected override void terminate()
	{
		unregisterNetworkMessage();
		base.terminate();
	}

	private void registerNetworkMessage()
	{
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.SHOP_LIST_TIME_LIMITED_GOODS_RES, this.onShopListTimeLimitedGoodsResponse, ThriftSerializerPool.getInstance().getSerializer<ShopListTimeLimitedGoodsResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.SHOP_LIST_GOODS_STOCK_RES, this.onShopListGoodsStockResponse, ThriftSerializerPool.getInstance().getSerializer<ShopListGoodsStockResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.SHOP_BUY_GOODS_RES, this.onShopBuyGoodsResponse, ThriftSerializerPool.getInstance().getSerializer<ShopBuyGoodsResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_NTF, this.onTokenNotify, ThriftSerializerPool.getInstance().getSerializer<TokenNotify>().deserialize);
	}

	/// <summary>
	/// Returns quietly when the game manager or message manager is already gone, as can happen
	/// during teardown.
	/// </summary>
	private void unregisterNetworkMessage()
	{
		if (Util.gameMan == null || Util.gameMan.msgMan == null)
		{
			return;
		}
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.SHOP_LIST_TIME_LIMITED_GOODS_RES, this.onShopListTimeLimitedGoodsResponse, ThriftSerializerPool.getInstance().getSerializer<ShopListTimeLimitedGoodsResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.SHOP_LIST_GOODS_STOCK_RES, this.onShopListGoodsStockResponse, ThriftSerializerPool.getInstance().getSerializer<ShopListGoodsStockResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.SHOP_BUY_GOODS_RES, this.onShopBuyGoodsResponse, ThriftSerializerPool.getInstance().getSerializer<ShopBuyGoodsResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_NTF, this.onTokenNotify, ThriftSerializerPool.getInstance().getSerializer<TokenNotify>().deserialize, true);
	}

	/// <summary>
	/// Re-enables the panel, rebuilds the three time-limited caches from the reply, and redraws the
	/// grid from the list that matches the current sub-tab. Entries whose category is neither
	/// TIME_LIMITED_1 nor TIME_LIMITED_2 appear only in the full list. It returns true for every
	/// message, including one that fails the type check.
	/// </summary>
	internal bool onShopListTimeLimitedGoodsResponse(byte majorId, int minorId, object msg)
	{
		ShopListTimeLimitedGoodsResponse response = msg as ShopListTimeLimitedGoodsResponse;
		if (response != null)
		{
			funcTab.toggleGesture = true;
			blockGo.SetActive(false);
			if (response.ErrorCode == 0)
			{
				timeLimitedGoods1.Clear();
				timeLimitedGoods2.Clear();
				timeLimitedGoodsAll.Clear();
				timeLimitedGoodsAll.AddRange(response.GoodsStock);
				foreach (ShopGoodsStockInfo goodsInfo in response.GoodsStock)
				{
					InvShopConf.Info confInfo = Util.confMan.invShopConf.getInfoById(goodsInfo.GoodsCode);
					if (confInfo.category == (int)ShopType.TIME_LIMITED_1)
					{
						timeLimitedGoods1.Add(goodsInfo);
					}
					else if (confInfo.category == (int)ShopType.TIME_LIMITED_2)
					{
						timeLimitedGoods2.Add(goodsInfo);
					}
				}
				
				if (currentShopType == (int)ShopType.TIME_LIMITED_0)
				{
					refreshShopGoods(response.GoodsStock);
				}
				else if (currentShopType == (int)ShopType.TIME_LIMITED_1)
				{
					refreshShopGoods(timeLimitedGoods1);
				}
				else if (currentShopType == (int)ShopType.TIME_LIMITED_2)
				{
					refreshShopGoods(timeLimitedGoods2);
				}
				
				if (response.GoodsStock.Count > 0)
				{
					for (int i = 0; i < shopGoodsBtnList.Count; ++i)
					{
						// 如果第一个可用就直接选中
						if (shopGoodsBtnList[i].CachedGo.activeInHierarchy)
						{
							onGoodsItemClicked(shopGoodsBtnList[i]);
							break;
						}
					}
				}
				
				// Only a positive remaining time updates the label. The timer keeps running from
				// its last update, so fixedUpdate counts down from this value on its next
				// whole-second tick.
				remainTime = response.RemainingRefreshTime;
				if (remainTime > 0)
				{
					long elapsedSeconds = remainTime / 1000;
					long elapsedHours = elapsedSeconds / 3600;
					long elapsedMins = (elapsedSeconds % 3600) / 60;
					long elapsedSecs = elapsedSeconds % 60;
					refreshTimeLab.text = string.Format("{0:00}:{1:00}:{2:00}", elapsedHours, elapsedMins, elapsedSecs);
				}
			}
		}
		else
		{
			Debug.LogError("Receive an interrupted ShopListTimeLimitedGoodsResponse message.");
		}
		
		return true;
	}
	
	/// <summary>
	/// Re-enables the panel. On success it redraws the grid and selects the first visible item, so
	/// that Buy acts on a valid slot at once.
	/// </summary>
	internal bool onShopListGoodsStockResponse(byte majorId, int minorId, object msg)
	{
		ShopListGoodsStockResponse response = msg as ShopListGoodsStockResponse;
		if (response != null)
		{
			funcTab.toggleGesture = true;
			blockGo.SetActive(false);
			if (response.ErrorCode == 0)
			{
				refreshShopGoods(response.GoodsStock);
				if (response.GoodsStock.Count > 0)
				{
					for (int i = 0; i < shopGoodsBtnList.Count; ++i)
					{
						// 如果第一个可用就直接选中
						if (shopGoodsBtnList[i].CachedGo.activeInHierarchy)
						{
							onGoodsItemClicked(shopGoodsBtnList[i]);
							break;
						}
					}
				}
			}
		}
		else
		{
			Debug.LogError("Receive an interrupted ShopListGoodsStockResponse message.");
		}
		
		return true;
	}
	
	/// <summary>
	/// On success it replaces the bought goods' entry in each cache that holds it, so that later
	/// time-limited sub-tab switches show the new remaining counts. It then redraws the selected
	/// item in place. The replacement is matched by goods code, and lists without that code are
	/// left unchanged.
	/// </summary>
	internal bool onShopBuyGoodsResponse(byte majorId, int minorId, object msg)
	{
		ShopBuyGoodsResponse response = msg as ShopBuyGoodsResponse;
		blockGo.SetActive(false);
		if (response != null)
		{
			if (response.ErrorCode == 0)
			{
				int index = timeLimitedGoodsAll.FindIndex(delegate(ShopGoodsStockInfo info)
				{
					return (info.GoodsCode == response.GoodsInfo.GoodsCode);
				});
				if (index >= 0)
				{
					timeLimitedGoodsAll[index] = response.GoodsInfo;
				}
				
				index = timeLimitedGoods1.FindIndex(delegate(ShopGoodsStockInfo info)
				{
					return (info.GoodsCode == response.GoodsInfo.GoodsCode);
				});
				if (index >= 0)
				{
					timeLimitedGoods1[index] = response.GoodsInfo;
				}
				
				index = timeLimitedGoods2.FindIndex(delegate(ShopGoodsStockInfo info)
				{
					return (info.GoodsCode == response.GoodsInfo.GoodsCode);
				});
				if (index >= 0)
				{
					timeLimitedGoods2[index] = response.GoodsInfo;
				}
				
				if (shopGoodsList[selectedIndex] != null)
				{
					shopGoodsList[selectedIndex].setup(response.GoodsInfo, this, tokenSpr.spriteName);
				}
				
				tapSound.Play();
			}
		}
		else
		{
			Debug.LogError("Receive an interrupted ShopBuyGoodsResponse message.");
		}
		
		return true;
	}
	
	/// <summary>
	/// Balances are read from the shared token store rather than from the message. The notification
	/// only triggers the refresh after its type check. The top label follows whichever sub-tab bar
	/// is active, and the gold and silver labels are always updated.
	/// </summary>
	private bool onTokenNotify(byte majorId, int minorId, object msg)
	{
		TokenNotify notify = msg as TokenNotify;
		long tokenValue = 0;
		long goldCoins = Util.gameMan.tokens.values[(int)MOLTokens.TokenType.GOLD_COIN];
		long silverCoins = Util.gameMan.tokens.values[(int)MOLTokens.TokenType.SILVER_COIN];
		if (notify != null)
		{
			if (goldFuncTab.CachedGo.activeInHierarchy)
			{
				haveTokenLab.text = goldCoins.ToString();
			}
			else if (honorFuncTab.CachedGo.activeInHierarchy)
			{
				tokenValue = Util.gameMan.tokens.values[(int)MOLTokens.TokenType.HONOR];
				haveTokenLab.text = (tokenValue > 100000) ? string.Format(Util._("{0:0}W"), Mathf.FloorToInt(tokenValue / 10000.0f)) : tokenValue.ToString();
			}
			else if (ruinFuncTab.CachedGo.activeInHierarchy)
			{
				tokenValue = Util.gameMan.tokens.values[(int)MOLTokens.TokenType.RUIN_COINS];
				haveTokenLab.text = (tokenValue > 100000) ? string.Format(Util._("{0:0}W"), Mathf.FloorToInt(tokenValue / 10000.0f)) : tokenValue.ToString();
			}
			
			haveGoldCoinsLab.text = goldCoins.ToString();
			haveSilverCoinsLab.text = (silverCoins > 100000) ? string.Format(Util._("{0:0}W"), Mathf.FloorToInt(silverCoins / 10000.0f)) : silverCoins.ToString();
		}
		else
		{
			Debug.LogError("Receive corrupted TokenNotify.");
		}
		
		return true;
	}
}
