/*
 * Runs a rewards panel whose tab strip opens activity, month card, daily check-in and exchange
 * widgets, and which claims free physical power from the server. Once a second, fixedUpdate
 * enables the claim button only while canReceiveFreePhysical is true. initialize subscribes to tab
 * changes and registers the response handler, which terminate removes. A successful response
 * disables the button and refreshes the marks on the tabs through detectionTabTip.
 */
using UnityEngine;
using Org.ValvoLix.Roc;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using MoeOfLegends;

public sealed class GetFreePhysicalPowerPanel : NGUIExtraWidget
{
	public NGUIExtraButton closeBtn;
	public NGUIExtraButton getFreePhysicalPowerBtn;
	public NGUIExtraTab funcTab;
	public GuideModelSubPanel playModel;

	/// <summary>
	/// Time.time at which fixedUpdate next checks the claim state. Starting at 0 makes the first
	/// call check at once.
	/// </summary>
	private float timeStrip = 0;
	
	protected override void starting ()
	{
		base.starting ();
	}

	internal override void closing ()
	{
		base.closing();
	}
	
	internal override void pushing (bool isIn, float delay)
	{
		base.pushing(isIn, delay);
	}
	
	internal override void popping (bool isIn, float delay)
	{
		base.popping(isIn, delay);
	}

	internal override void fixedUpdate ()
	{
		if (this.timeStrip < Time.time) {
			if (Util.gameMan.tokens.canReceiveFreePhysical()) {
				if (!this.getFreePhysicalPowerBtn.Enable) {
					this.getFreePhysicalPowerBtn.Enable = true;
				}
			} else {
				if (this.getFreePhysicalPowerBtn.Enable) {
					this.getFreePhysicalPowerBtn.Enable = false;
				}
			}
			// Example: a check at Time.time 10.2 sets timeStrip to 11.2, so calls before then skip
			// and the button state can lag by up to a second.
			this.timeStrip = Time.time + 1f;
		}
	}

	/// <summary>
	/// Turns the spr_mark child of each of tabs 0 to 3 on or off from its own condition. Tab 4 has
	/// no mark handled here.
	/// </summary>
	public void detectionTabTip()
	{
		NGUIExtraControl tab = this.funcTab.tabs [0];
		Util.getChildBone (tab.CachedTr, "spr_mark").gameObject.SetActive(Util.gameMan.quest.canGetActivityReward() || Util.gameMan.quest.isActivityConditionCompleted);

		tab = this.funcTab.tabs [1];
		Util.getChildBone (tab.CachedTr, "spr_mark").gameObject.SetActive (Util.gameMan.tokens.canDrawAnyMonthCard());

		tab = this.funcTab.tabs [2];
		Util.getChildBone (tab.CachedTr, "spr_mark").gameObject.SetActive (!Util.gameMan.player.isCheckedInToday);

		tab = this.funcTab.tabs [3];
		Util.getChildBone (tab.CachedTr, "spr_mark").gameObject.SetActive (Util.gameMan.tokens.canReceiveFreePhysical());

	}

	private void onBtnCloseClicked(NGUIExtraControl sender) {
		Util.nguiExtraMan.destroyWidget(this);
	}
	
	private void onBtnGetFreePhysicalPowerClicked(NGUIExtraControl sender) {
		// A request is sent only while tokens.values[3] is below 200. At 200 or more, a full
		// notice shows instead.
		if (Util.gameMan.tokens.values[3] < 200) {
			// A pending TOKEN_GET_PHYSICAL_POWER mark stops repeated clicks from sending duplicate
			// requests. The mark is set right after sending, with 5f passed to setDoing.
			if (Util.gameMan.isDoing(GameMan.DoingThing.TOKEN_GET_PHYSICAL_POWER)) {
				return;
			}
			TokenGetPhysicalPowerRequest request = new TokenGetPhysicalPowerRequest();
			Util.gameMan.msgMan.send(
				(byte)request.MajorId,
				(int)request.MinorId,
				request,
				ThriftSerializerPool.getInstance().getSerializer<TokenGetPhysicalPowerRequest>()
			);
			Util.gameMan.setDoing(GameMan.DoingThing.TOKEN_GET_PHYSICAL_POWER, 5f);
		} else {
			Util.nguiExtraMan.uiNotice.showNotice(Util._("Your physical power is full"), Color.clear, Color.clear);
		}
	}

	private void onTabFunctionChanged(NGUIExtraControl oldTab, NGUIExtraControl newTab) {
		int tabIndex = this.funcTab.getTabIndex(newTab);
		switch (tabIndex) {
		case 0: //活动信息
		{
			Util.nguiExtraMan.showWidgetWithLoading("UI/panel_activity", "panel_activity", null, "FunctionWidget", 0);
		}
			break;
		case 1: //充值月卡
		{
			Util.nguiExtraMan.showWidgetWithLoading("UI/panel_month_card", "panel_month_card", null, "FunctionWidget", 0);
		}
			break;
		case 2: //每日签到
		{
			Util.nguiExtraMan.showWidgetWithLoading("UI/panel_daily", "panel_daily", null, "FunctionWidget", 0);
		}
			break;
		case 3: //免费领取
		{
			
		}
			break;
		case 4: //光辉兑换
		{
			Util.nguiExtraMan.showWidgetWithLoading("UI/panel_convert", "panel_convert", null, "FunctionWidget", 0);
		}
			break;
		}
		
		if (oldTab != null) {
			AudioClip clip = Resources.Load("Audio/paging", typeof(AudioClip)) as AudioClip;
			NGUITools.PlaySound(clip);
		}
	}

	protected override void initialize() {
		base.initialize();
		funcTab.onTabChangeE += onTabFunctionChanged;
		registerNetworkMessage();
	}

	protected override void terminate() {
		unregisterNetworkMessage();
		base.terminate();
	}

	private void registerNetworkMessage() {
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_GET_PHYSICAL_POWER_RES, this.onGetPhysicalPowerResponse, ThriftSerializerPool.getInstance().getSerializer<TokenGetPhysicalPowerResponse>().deserialize);
	}

	private void unregisterNetworkMessage() {
		// Returns early when the game manager or its message manager is already null, so terminate
		// does not dereference them.
		if (Util.gameMan == null || Util.gameMan.msgMan == null) {
			return;
		}
		// Removal passes the same ids, handler and deserializer used in registerNetworkMessage.
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_GET_PHYSICAL_POWER_RES, this.onGetPhysicalPowerResponse, ThriftSerializerPool.getInstance().getSerializer<TokenGetPhysicalPowerResponse>().deserialize, true);
	}

	private bool onGetPhysicalPowerResponse(byte majorId, int minorId, object msg) {
		TokenGetPhysicalPowerResponse response = msg as TokenGetPhysicalPowerResponse;
		if (response != null) {
			if ((int)response.ErrorCode == 0) {
				this.getFreePhysicalPowerBtn.Enable = false;
				
				this.detectionTabTip();
			}
		} else {
			Debug.LogError("Receive an interrupted TokenGetPhysicalPowerResponse message.");
		}

		// Returns true whether or not the message parsed, and a nonzero ErrorCode changes nothing
		// here.
		return true;
	}

}
