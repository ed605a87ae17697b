/*
 * Lets the player redeem a gift bag exchange code and routes its function tabs to other daily
 * panels. A convert click sends InventoryGetExchangeGiftbagRequest with the typed code and marks
 * EXCHANGE_GIFTBAG as in progress with a value of 5. Further clicks are ignored while that mark
 * stands. initialize subscribes to tab changes and registers the response handler, and terminate
 * removes the handler again. The handler clears the in-progress mark and turns each error code
 * into a notice, except a full bag, which is passed to the storage's own handling.
 */
using UnityEngine;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Org.ValvoLix.Roc;
using MoeOfLegends;

public sealed class ConvertPanel : NGUIExtraWidget
{
	public NGUIExtraButton closeBtn = null;

	public NGUIExtraTab funcTab = null;

	public UIInput convertCodeTxt = null;

	public NGUIExtraButton convertBtn = null;

	protected override void starting ()
	{
		base.starting ();

		// The panel starts on tab index 4.
		funcTab.selectedIndex = 4;
	}

	internal override void closing ()
	{
		base.closing ();
	}

	internal override void pushing (bool isIn, float delay)
	{
		base.pushing (isIn, delay);
	}

	internal override void popping (bool isIn, float delay)
	{
		base.popping (isIn, delay);
	}

	#region UI Callbacks

	private void onBtnCloseClicked (NGUIExtraControl sender)
	{
		Util.nguiExtraMan.destroyWidget (this);
	}

	private void onTabFunctionChanged (NGUIExtraControl oldTab, NGUIExtraControl newTab)
	{
		// Indexes that match none of the four enum values only play the sound.
		int btnIndex = funcTab.getTabIndex (newTab);

		switch (btnIndex) {
		// These cases reuse the DailyFunctionTabs values as tab indexes. The tab order in this
		// panel has to match that enum.
		case (int)Util.DailyFunctionTabs.ACTIVITY:
			Util.nguiExtraMan.showWidgetWithLoading ("UI/panel_activity", "panel_activity", null, "FunctionWidget");
			break;
		case (int)Util.DailyFunctionTabs.MONTHCARD:
			Util.nguiExtraMan.showWidgetWithLoading ("UI/panel_month_card", "panel_month_card", null, "FunctionWidget");
			break;
		case (int)Util.DailyFunctionTabs.DAILY:
			Util.nguiExtraMan.showWidgetWithLoading ("UI/panel_daily", "panel_daily", null, "FunctionWidget");
			break;
		case (int)Util.DailyFunctionTabs.GET_PHYSICAL_POWER:
			Util.nguiExtraMan.showWidgetWithLoading ("UI/panel_get_free_physical_power", "panel_get_free_physical_power", null, "FunctionWidget");
			break;
		
		}

		// no tab change condition when initializing. 
		if (oldTab != null) {
			AudioClip ac = Resources.Load ("Audio/paging", typeof(AudioClip)) as AudioClip;
			NGUITools.PlaySound (ac);
		}
	}

	private void onBtnConvertClicked (NGUIExtraControl sender)
	{
		// An empty code shows a prompt and sends nothing.
		if (string.IsNullOrEmpty (convertCodeTxt.value)) {
			Util.nguiExtraMan.uiNotice.showNotice (Util._ ("Please input your convert code."));
		} else {
			// Blocks a second request while one is still marked as in progress.
			if (Util.gameMan.isDoing (GameMan.DoingThing.EXCHANGE_GIFTBAG)) {
				return;
			}

			InventoryGetExchangeGiftbagRequest request = new InventoryGetExchangeGiftbagRequest ();
			request.ExchangeCode = convertCodeTxt.value;
			Util.gameMan.msgMan.send ((byte)request.MajorId, (int)request.MinorId, request, ThriftSerializerPool.getInstance ().getSerializer<InventoryGetExchangeGiftbagRequest> ());

			Util.gameMan.setDoing (GameMan.DoingThing.EXCHANGE_GIFTBAG, 5);
		}


	}

	protected override void initialize ()
	{
		base.initialize ();
		funcTab.onTabChangeE += onTabFunctionChanged;
		registerNetworkMessage ();
	}

	protected override void terminate ()
	{
		unregisterNetworkMessage ();
		base.terminate ();
	}

	private void registerNetworkMessage ()
	{
		// Registers this method together with the response deserializer. unregisterNetworkMessage
		// passes the same pair so the callback can be matched and removed.
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_GET_EXCHANGE_GIFTBAG_RES, this.onInventoryGetExchangeGiftbagResponse, ThriftSerializerPool.getInstance().getSerializer<InventoryGetExchangeGiftbagResponse>().deserialize);
	}

	private void unregisterNetworkMessage ()
	{
		// Removal is skipped when the game manager or its message manager is already gone.
		if (Util.gameMan == null || Util.gameMan.msgMan == null)
		{
			return;
		}
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_GET_EXCHANGE_GIFTBAG_RES, this.onInventoryGetExchangeGiftbagResponse, ThriftSerializerPool.getInstance().getSerializer<InventoryGetExchangeGiftbagResponse>().deserialize, true);
	}

	private bool onInventoryGetExchangeGiftbagResponse (byte majorId, int minorId, object msg)
	{
		// A null or non-matching message is logged, and the in-progress mark stays set.
		InventoryGetExchangeGiftbagResponse response = msg as InventoryGetExchangeGiftbagResponse;
		if (response != null) {
			Util.gameMan.clearDoing (GameMan.DoingThing.EXCHANGE_GIFTBAG);

			// Error codes not listed here show nothing.
			switch (response.ErrorCode) {
			case InventoryGetExchangeGiftbagErrorCode.OK:
				Util.nguiExtraMan.uiNotice.showNotice (Util._ ("To exchange gift bag succeed"));
				break;
			case InventoryGetExchangeGiftbagErrorCode.BAG_IS_FULL:
				Util.gameMan.storage.onOperationNoMoreBagCapacity ();
				break;
			case InventoryGetExchangeGiftbagErrorCode.INTERNAL_FAIL:
				Util.nguiExtraMan.uiNotice.showNotice (Util._ ("The internal fail"));
				break;
			case InventoryGetExchangeGiftbagErrorCode.INVALID_EXCHANGE_CODE:
				Util.nguiExtraMan.uiNotice.showNotice (Util._ ("The invalid exchange code"));
				break;
			case InventoryGetExchangeGiftbagErrorCode.IS_EXPIRED:
				Util.nguiExtraMan.uiNotice.showNotice (Util._ ("The exchange code is expired"));
				break;
			case InventoryGetExchangeGiftbagErrorCode.IS_USED:
				Util.nguiExtraMan.uiNotice.showNotice (Util._ ("The exchange code is used"));
				break;
			}
		} else {
			Debug.LogError ("Receive corrupted GetExchangeGiftbagResponse.");
		}
		// Returns true in every case, including a corrupted message.
		return true;
	}
	#endregion
}
