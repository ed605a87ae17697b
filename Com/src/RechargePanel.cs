/*
 * Runs the recharge shop screen. On start it snapshots the VIP level, labels the goods buttons,
 * asks the server for recharge offers and fills the VIP progress from the cumulative recharge
 * token. The server's reply fills each button's price and bonus tag and attaches the offer to it.
 * Clicking a button highlights it and starts a purchase. A recharge token notification refreshes
 * the VIP progress and offers, and may open the first recharge panel. Closing, or leaving for the
 * VIP screen, offers the daily check-in screen when VIP 3 or 6 was reached while this screen was
 * open.
 */
using UnityEngine;
using System.Collections.Generic;
using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Org.ValvoLix.Roc;
using Fenbemex.ExMethod.Collection;
using Fenbemex.ExMethod.IOSSafeLinq;

public class RechargePanel : NGUIExtraWidget
{
	//商品键
	static int goodsCount = 6;
	/// <summary>
	/// starting and refreshData index this array from 0 to goodsCount - 1, so every one of those
	/// slots must hold a button assigned in the inspector.
	/// </summary>
	public NGUIExtraIconButton[] goodsBtnArray = new NGUIExtraIconButton[goodsCount];
	
	public NGUIExtraIconButton monthCardItem;
	
	//关闭界面键
	public NGUIExtraButton closeBtn;
	//购买键
	public NGUIExtraButton buyBtn;
	//气泡PlayMaker物件
	public PlayMakerObject bubblePMObj;
	
	//头像键
	public NGUIExtraButton avatarBtn;
	
	//父窗口
	public GameObject parentGO;
	
	//vip键
	public NGUIExtraButton vipBtn;
	//vip经验条
	public UISlider vipExpSld;
	//当前vip等级
	public UILabel yourCurrentVipLevelLab;
	//当前vip经验
	public UILabel yourVipExpLab;
	//下个vip等级需要充值多少
	public UILabel nextVipPayExplanLab;
	//下个vip等级
	public UILabel nextLevelLab;
	
	//首冲键
	public NGUIExtraButton firstRechargeBtn;
	
	//月卡键
	public NGUIExtraButton monthCardBtn;
	
	/// <summary>
	/// starting copies entry i to the first text layer of button i, for each i below goodsCount.
	/// </summary>
	string[] STATIC_STRINGS = {
		Util._("Cheap still playing"),
		Util._("Economic and affordable"),
		Util._("Hot selling"),
		Util._("Praise her"),
		Util._("We strongly recommend"),
		Util._("The local chief choice"),
		Util._("deep pockets"),
		Util._("couple hundred million"),
		Util._("spend money like water"),
		Util._("the richest in the world")
	};

	//累计充值令牌类型
	const int TOKEN_SUM_RECHARGE = 39;

	/// <summary>
	/// Cumulative recharge seen at the last recharge notification; starts at 0. onTokenNotify
	/// compares it with 300 before overwriting it.
	/// </summary>
	private long oldSumRecharge;
	/// <summary>
	/// The VIP level when this screen opened; the close and VIP handlers offer the check-in reward
	/// when VIP 3 or 6 was reached since.
	/// </summary>
	private int oldVipLevel;

	//点击商品
	public void clickItem(NGUIExtraControl item)
	{
		onGoodsItemClicked(item);
	}
	/// <summary>
	/// Stores the parent and hides both the parent and the VIP button.
	/// </summary>
	public void setParent(GameObject parentGO)
	{
		this.parentGO = parentGO;
		parentGO.SetActive(false);
		setVipBtn(false);
	}

	public void setVipBtn(bool isShow)
	{
		if (isShow == true)
		{
			this.vipBtn.gameObject.SetActive(true);
		
		}
		else if (isShow == false)
		{
			this.vipBtn.gameObject.SetActive(false);
		}

	}

	protected override void starting()
	{
		base.starting();
		// Taken before any recharge can happen on this screen, so later comparisons measure only
		// level gains made while it was open.
		oldVipLevel = Util.gameMan.tokens.getVipLevel();

		//商品文字设定
		for (int i = 0; i < goodsCount; i++)
		{
			goodsBtnArray[i].txtLayers[0].text = STATIC_STRINGS[i];
		}
		// The reply is handled by onTokenRechargeInfoResponse, which is registered in initialize.
		sendRechargeInfoRequest();

		//泡泡设定
		bubblePMObj.PlayMakerFSM.Fsm.GetFsmString("normalText0").Value = Util._("Recharge return is not stopping~More recharge~More sending~");
		bubblePMObj.PlayMakerFSM.Fsm.GetFsmString("normalText1").Value = Util._("Come on recharge a little to spend~");
		bubblePMObj.PlayMakerFSM.Fsm.GetFsmString("normalText2").Value = Util._("For so many sending things~Come on have fun~");
		bubblePMObj.PlayMakerFSM.Fsm.GetFsmString("normalText3").Value = Util._("Recharge every day~Body health~");

		bubblePMObj.PlayMakerFSM.Fsm.GetFsmString("cond0Text0").Value = Util._("Click me is no use~I am not for sale~");
		bubblePMObj.PlayMakerFSM.Fsm.GetFsmString("cond0Text1").Value = Util._("Shit~There~There is not ok~");
		bubblePMObj.PlayMakerFSM.Fsm.GetFsmString("cond0Text2").Value = Util._("Look at my direction~Click there~Click there~");
		bubblePMObj.PlayMakerFSM.Fsm.GetFsmString("cond0Text3").Value = Util._("I am glad to see you again here~");

		// Reads the current tokens directly, so the VIP labels are filled without waiting for the
		// server reply.
		this.refreshVipLevel();

	}


	internal override void closing()
	{
		base.closing();
	}



	void sendRechargeInfoRequest()
	{
		TokenRechargeInfoRequest infoRequest = new TokenRechargeInfoRequest();
		Util.gameMan.msgMan.send<TokenRechargeInfoRequest>((byte)infoRequest.MajorId, (int)infoRequest.MinorId, infoRequest, ThriftSerializerPool.getInstance().getSerializer<TokenRechargeInfoRequest>());
	}
	
	/// <summary>
	/// Level 15 is treated as the top: the next-level label stays 15 and progress is measured
	/// against level 15's own threshold instead of the next level's. Example: level 4 with sum 800
	/// and a level-5 threshold of 1000 shows "800/1000", sets the slider to 0.8 and asks for 200
	/// more.
	/// </summary>
	void refreshVipLevel()
	{
		int vipLevel = Util.gameMan.tokens.getVipLevel();
		yourCurrentVipLevelLab.text = vipLevel.ToString();
		if (vipLevel == 15)
		{
			nextLevelLab.text = 15.ToString();
		}
		else
		{
			nextLevelLab.text = (vipLevel+1).ToString();
		}
		
		PlayerVipConf.Info vipInfo;
		if (vipLevel != 15)
		{
			yourVipExpLab.text = string.Format("{0}/{1}", Util.gameMan.tokens.values[TOKEN_SUM_RECHARGE], Util.confMan.playerVipConf.getInfoByVip(vipLevel + 1).recharge);
			vipExpSld.value = Util.gameMan.tokens.values[TOKEN_SUM_RECHARGE] / (float)Util.confMan.playerVipConf.getInfoByVip(vipLevel + 1).recharge;
			vipInfo = Util.confMan.playerVipConf.getInfoByVip(vipLevel + 1);
		}
		else
		{
			yourVipExpLab.text = string.Format("{0}/{1}", Util.gameMan.tokens.values[TOKEN_SUM_RECHARGE], Util.confMan.playerVipConf.getInfoByVip(vipLevel).recharge);
			vipExpSld.value = Util.gameMan.tokens.values[TOKEN_SUM_RECHARGE] / (float)Util.confMan.playerVipConf.getInfoByVip(vipLevel).recharge;
			vipInfo = Util.confMan.playerVipConf.getInfoByVip(vipLevel);
		}

		// At level 15 with a sum at or above its threshold, e.g. 5000 against 5000, the max-level
		// text is shown instead of an amount.
		if (Util.gameMan.tokens.values[TOKEN_SUM_RECHARGE] < vipInfo.recharge)
		{
			nextVipPayExplanLab.text = string.Format(
				Util._("You just recharge[ffd906]{0}[-]golden,will upgrade to next level"),
				(vipInfo.recharge - Util.gameMan.tokens.values[TOKEN_SUM_RECHARGE]).ToString());
		}
		else
		{
			nextVipPayExplanLab.text = Util._("Already got max level");
		}
		
	}
	
	/// <summary>
	/// Reads entries 0 to goodsCount - 1 of the list by index, so a reply with fewer offers than
	/// buttons throws.
	/// </summary>
	void refreshData(List<TokenRechargeInfo> rechargeInfos)
	{
				for (int i = 0; i < goodsCount; i++)
				{
					TokenRechargeInfo tri = rechargeInfos[i];
					
					// The first-recharge look (overlayers 0 and 1 on, text layer 0 hidden) is
					// shown while the offer has a first-recharge bonus and has been bought fewer
					// times than FirstRechargeCount. Otherwise the regular bonus is shown, or
					// nothing if it is 0.
					if (tri.FirstRechargeReward > 0 && tri.RechargeCount < tri.FirstRechargeCount)
					{		
						goodsBtnArray[i].showOverlayer(0, true);
						goodsBtnArray[i].showOverlayer(1, true);
						goodsBtnArray[i].showTextlayer(0, false);
						
						if (tri.FirstRechargeReward > 0)
						{
							goodsBtnArray[i].txtLayers[1].text = "+" + tri.FirstRechargeReward;
						}
						else
						{
							goodsBtnArray[i].txtLayers[1].text = string.Empty;
						}
					}
					else
					{
						goodsBtnArray[i].showOverlayer(0, false);
						goodsBtnArray[i].showOverlayer(1, false);
						goodsBtnArray[i].showTextlayer(0, true);
					
					if (tri.RechargeReward > 0)
						{
							goodsBtnArray[i].txtLayers[1].text = "+" + tri.RechargeReward;
						}
						else
						{
							goodsBtnArray[i].txtLayers[1].text = string.Empty;
						}
					}
					
					// Price is in hundredths, so 199 is shown as "$1.99".
					goodsBtnArray[i].textLab.text = string.Format(Util._("${0:0.00}"), tri.Price / 100.0f);
					goodsBtnArray[i].txtLayers[2].text = tri.RechargeBase.ToString();
					// The offer is kept on the button so onBtnBuyClicked can read it back from the
					// sender.
					goodsBtnArray[i].UserData = tri;
				
				}
				
	}
	#region 事件处理

	//点击关闭按钮
	void onBtnCloseClicked(NGUIExtraControl sender)
	{
		// Fires when a threshold was crossed while the screen was open. Opened at 2 and now 4
		// prompts; opened at 3 and now 5 does not. Accepting opens the daily panel and declining
		// just closes; both destroy this widget.
		if ((oldVipLevel < 3 && Util.gameMan.tokens.getVipLevel() >= 3) || (oldVipLevel < 6 && Util.gameMan.tokens.getVipLevel() >= 6))
		{
			Util.nguiExtraMan.uiNotice.showPrompt(
				Util._("You have new check in reward. Do you want to go to it?"),
				false, true, Color.clear, Color.clear
				, userData =>
				{
				Util.nguiExtraMan.destroyWidget(this);
				Util.nguiExtraMan.showWidget("UI/panel_daily"
				                             , "panel_daily"
				                             , "FunctionWidget"
				                             );
				}, onBtnCancelClicked: userData =>
				{
				Util.nguiExtraMan.destroyWidget(this);
				}
				);
		}
		else 
		{
			Util.nguiExtraMan.destroyWidget(this);
		}
	}

	//点击物品键
	void onGoodsItemClicked(NGUIExtraControl sender)
	{
		// Only active buttons get their frame changed. The clicked one gets a frame and the rest
		// lose it, then the purchase starts.
		foreach (var item in goodsBtnArray)
		{
			if (item.CachedGo.activeSelf == true)
			{
				if (item.Equals(sender))
				{
					item.showFrame(true);
				}
				else
				{
					item.showFrame(false);
				}
			}
		}
		onBtnBuyClicked(sender);
	}
	
	//点击购买键
	void onBtnBuyClicked(NGUIExtraControl sender)
	{

		bubblePMObj.PlayMakerFSM.Fsm.GetFsmString("normalText0").Value = Util._("So happy~I am going buy new dress~");
		bubblePMObj.PlayMakerFSM.Fsm.GetFsmString("normalText1").Value = Util._("Dear~Are you free tonight~");;
		bubblePMObj.PlayMakerFSM.Fsm.GetFsmString("normalText2").Value = Util._("You You You are you legend richer~");;
		bubblePMObj.PlayMakerFSM.Fsm.GetFsmString("normalText3").Value = Util._("Richer~Let us be friend~");
		// The event is sent after the four texts are replaced, so the bubble uses the purchase
		// lines from now on.
		bubblePMObj.PlayMakerFSM.Fsm.Event("condition 1");


		// UserData is set only by refreshData. The product index passed on is the sender's
		// position in goodsBtnArray.
		TokenRechargeInfo info = sender.UserData as TokenRechargeInfo;
		PpMan.buy(goodsBtnArray.IndexOf(sender), price: info.Price / 100);
	}
	
	//点击头像按键
	void onBtnAvatarClicked(NGUIExtraControl sender)
	{
		// The avatar click only sends the "condition 0" event to the bubble's state machine.
		bubblePMObj.PlayMakerFSM.Fsm.Event("condition 0");
	}
	
	//点击VIP键
	void onBtnVipClicked(NGUIExtraControl sender)
	{

		// Same level check as closing. Declining opens the VIP screen, as the else branch does.
		if ((oldVipLevel < 3 && Util.gameMan.tokens.getVipLevel() >= 3) || (oldVipLevel < 6 && Util.gameMan.tokens.getVipLevel() >= 6))
		{
			Util.nguiExtraMan.uiNotice.showPrompt(
				Util._("You have new check in reward. Do you want to go to it?"),
				false, true, Color.clear, Color.clear,
				userData =>
				{
					// Unlike the close handler, this passes 0 as a fourth argument when opening
					// the daily panel.
					Util.nguiExtraMan.destroyWidget(this);
					Util.nguiExtraMan.showWidget("UI/panel_daily",
					                             "panel_daily",
					                             "FunctionWidget",
					                             0
					                             );
				},
				onBtnCancelClicked: userData =>
				{
					// The VIP panel is opened and flagged before this widget is destroyed.
					var widget = Util.nguiExtraMan.showWidget("UI/panel_vip", "panel_vip") as VipPanel;
					widget.isFromRechargePanel(true);
					Util.nguiExtraMan.destroyWidget(this);
				}
				);
		}
		else 
		{
			var widget = Util.nguiExtraMan.showWidget("UI/panel_vip", "panel_vip") as VipPanel;
			widget.isFromRechargePanel(true);
			Util.nguiExtraMan.destroyWidget(this);
		}

	}
	
	/// <summary>
	/// 首冲Clicked
	/// </summary>
	/// <param name="sender">Sender.</param>
	void onFirstRechargeBtn(NGUIExtraControl sender)
	{
		// The activity panel gets this widget as its parent. onBtnMonthCardClicked does the same
		// for the month card panel.
		ActivityPanel newG = Util.nguiExtraMan.showWidget(
			"UI/panel_activity",
			"panel_activity",
			"FunctionWidget") as ActivityPanel;
		newG.setParent(this);
	}
	
	void onBtnMonthCardClicked(NGUIExtraControl sender)
	{
		MonthCardPanel newG = Util.nguiExtraMan.showWidget(
			"UI/panel_month_card",
			"panel_month_card",
			"FunctionWidget") as MonthCardPanel;
		newG.setParent(this);
	}
	
	/// <summary>
	/// initialize and terminate are paired, so the three server callbacks are active only for this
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
		// Each registration pairs a message id with its handler and deserializer.
		// unregisterNetworkMessage must pass the same handler and deserializer to remove it.
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_ACHIEVEMENT_INFO_RES, this.onQuestAchievementInfoResponse, ThriftSerializerPool.getInstance().getSerializer<QuestAchievementInfoResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_RECHARGE_INFO_RES, this.onTokenRechargeInfoResponse, ThriftSerializerPool.getInstance().getSerializer<TokenRechargeInfoResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_NTF, this.onTokenNotify, ThriftSerializerPool.getInstance().getSerializer<TokenNotify>().deserialize);
	}

	private void unregisterNetworkMessage()
	{
		// Skips removal when the game or message manager is already gone at teardown.
		if (Util.gameMan == null || Util.gameMan.msgMan == null)
		{
			return;
		}
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_ACHIEVEMENT_INFO_RES, this.onQuestAchievementInfoResponse, ThriftSerializerPool.getInstance().getSerializer<QuestAchievementInfoResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_RECHARGE_INFO_RES, this.onTokenRechargeInfoResponse, ThriftSerializerPool.getInstance().getSerializer<TokenRechargeInfoResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_NTF, this.onTokenNotify, ThriftSerializerPool.getInstance().getSerializer<TokenNotify>().deserialize, true);
	}

	/// <summary>
	/// Every handler here returns true whatever it handled, including a message that fails the type
	/// cast.
	/// </summary>
	bool onQuestAchievementInfoResponse(byte majorId, int minorId, object msg)
	{
		QuestAchievementInfoResponse qair = msg as QuestAchievementInfoResponse;
		if(null == qair)
		{
			Debug.LogError("Receive an interrupted QuestAchievementInfoResponse message.");
			return true;
		}
		
		if(qair.ErrorCode == QuestAchievementInfoErrorCode.OK)
		{
			if (Util.gameMan.quest.achievements.ContainsKey(20000001))
			{
				
				QuestAchievementInfo first_recharge = Util.gameMan.quest.achievements[20000001];
				// The panel opens only if the achievement stored under 20000001 has RewardTime 0
				// and the cumulative recharge exceeds 300. A sum of exactly 300 does not open it.
				if (first_recharge.RewardTime == 0 && Util.gameMan.tokens.values[TOKEN_SUM_RECHARGE] > 300)
				{
					Util.nguiExtraMan.showWidgetWithLoading(
						"UI/panel_first_recharge",
						"panel_first_recharge",
						(w) =>
						{
							(w as FirstRechargePanel).setup(this);
						}
						);
				}
			}
		}
		
		return true;
	}
	
	bool onTokenRechargeInfoResponse(byte majorId, int minorId, object msg) 
	{
		TokenRechargeInfoResponse pbdr = msg as TokenRechargeInfoResponse;
		if (null == pbdr)
		{
			Debug.LogError("Receive an interrupted PlayerInvitationRemoveResponse message.");
			return true;
		}
		
		switch (pbdr.ErrorCode)
		{
		// Only OK refreshes the buttons. Any other code is just logged, and the buttons keep their
		// previous content.
		case TokenRechargeInfoErrorCode.OK:
			refreshData(pbdr.RechargeInfos);
			break;
		default:
			Debug.LogError("PlayerInvitationRemove Error: " + pbdr.ErrorCode);
			break;
		}
		
		return true;
	}

	bool onTokenNotify(byte majorId, int minorId, object msg)
	{
		TokenNotify tn = msg as TokenNotify;
		if(null == tn)
		{
			Debug.LogError("Receive corrupted TokenNotify.");
			return true;
		}
			
		// Notifications with any other cause are ignored, so the VIP labels change only after
		// recharges.
		if(TokenCauseType.RECHARGE == tn.CauseType)
		{
			refreshVipLevel();
			// Re-requests offers because the first-recharge counts shown by refreshData can change
			// after a purchase.
			sendRechargeInfoRequest();
			// Requires that the notification carries a positive cumulative-recharge token and that
			// the sum stored at the previous notification was at most 300. Since oldSumRecharge
			// starts at 0, the first such notification on this screen always passes the second
			// test.
			if (tn.Tokens.Any(m => m.Type == TOKEN_SUM_RECHARGE && m.Value > 0) && oldSumRecharge <= 300)
			{
				Util.nguiExtraMan.showWidgetWithLoading(
					"UI/panel_first_recharge",
					"panel_first_recharge",
					(w) =>
				{
					(w as FirstRechargePanel).setup(this);
				}
				);
			}
			// Updated after the check, so the check compares against the previous notification's
			// sum. Example: 0 then 600 opens the panel once, and a later notification sees 600 and
			// does not.
			oldSumRecharge = Util.gameMan.tokens.values[TOKEN_SUM_RECHARGE];
				
		}
		return true;
	}
		
		#endregion
}
