/*
 * Dialog for sending one of three flower gifts to a named player. A setup overload fills the
 * target name and loads that player's role icon into targetPhotoSpr, from either a friend entry or
 * a leaderboard entry. The flower buttons set nSelectIndex (1 to 3) and swap the highlight and
 * reward labels; the send button checks a token balance against that tier, then sends a
 * PlayerSendFlowerRequest and marks SEND_FLOWER as in progress. The response handler, registered
 * in initialize and removed in terminate, plays an effect and closes the panel on success.
 */
using System;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using MoeOfLegends;
using Org.ValvoLix.Roc;
using UnityEngine;

public sealed class SendFlowerPanel : NGUIExtraWidget
{
	public NGUIExtraButton closeBtn;
	public NGUIExtraButton flower1Btn;
	public NGUIExtraButton flower2Btn;
	public NGUIExtraButton flower3Btn;
	public NGUIExtraButton sendBtn;	
	public UISprite flower1SelectedSpr;
	public UISprite flower2SelectedSpr;
	public UISprite flower3SelectedSpr;
	public UILabel flower1PriceLab;
	public UILabel flower2PriceLab;
	public UILabel flower3PriceLab;
	public UILabel targetNameLab;
	public UILabel targetHonourValueLab;
	public UILabel myselfHonourValueLab;
	public UISprite targetPhotoSpr;
	public UIInput targetBlessInp;
	public UISprite flower1Spr;
	public UISprite flower2Spr;
	public UISprite flower3Spr;
	public UILabel flowerTitleLab1;
	public UILabel flowerTitleLab2;
	public UILabel flowerTitleLab3;
	public string[] strPrice;
	/// <summary>
	/// The reward arrays are read at indices 0 to 2 by the three flower handlers, so each needs at
	/// least three entries.
	/// </summary>
	public string[] strMyReward;
	public string[] strTargetReward;	
	
	/// <summary>
	/// Selected tier, 1 to 3; it starts at 1, so sending without a flower click uses the first
	/// tier.
	/// </summary>
	private int nSelectIndex = 1;
	/// <summary>
	/// Invoked on close when set; only the friend overload of setup assigns it, so a leaderboard
	/// setup leaves it null.
	/// </summary>
	private recoveToggle friendToggle;

	public void setup(string name, int nCombatScore, FriendInfo friendInfo, recoveToggle toggle)
	{
		this.friendToggle = toggle;
		targetNameLab.text = name;
		// Bundle path and atlas name come from the same table entry indexed by role class, the
		// atlas name being the file name without .unity3d; Util.onUISpriteLoaded then puts the
		// named sprite on targetPhotoSpr.
		Util.resMan.loadResource("prefabs/icons/" + MOLHero.roleIconFilenames[(int)friendInfo.RoleClazz],
		                         MOLHero.roleIconFilenames[(int)friendInfo.RoleClazz].Replace(".unity3d", string.Empty),
		                         typeof(UIAtlas),
		                         0,
		                         new ResourceMan.LoadingCallback(Util.onUISpriteLoaded),
		                         new Util.UISpriteLoadedUserData(targetPhotoSpr, MOLHero.roleIconSpriteNames[(int)friendInfo.RoleClazz]),
		                         "Icon",
		                         false,
		                         false
		                         );
	}
	
	public void setup(string name, int nCombatScore, LeaderboardInfo leaderboardInfo)
	{
		targetNameLab.text = name;
		Util.resMan.loadResource( "prefabs/icons/" + MOLHero.roleIconFilenames[leaderboardInfo.Clazz],
		                         MOLHero.roleIconFilenames[leaderboardInfo.Clazz].Replace(".unity3d", string.Empty),
		                         typeof(UIAtlas),
		                         0,
		                         new ResourceMan.LoadingCallback(Util.onUISpriteLoaded),
		                         new Util.UISpriteLoadedUserData(targetPhotoSpr, MOLHero.roleIconSpriteNames[leaderboardInfo.Clazz]),
		                         "Icon",
		                         false,
		                         false
		                         );
	}
	
	protected override void starting()
	{
		base.starting();
	}
	
	internal override void closing()
	{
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
	
	private void onBtnCloseClicked(NGUIExtraControl sender)
	{
		if (this.friendToggle != null)
		{
			this.friendToggle();
		}
		Util.nguiExtraMan.destroyWidget(this);
	}
	
	private void onBtnFlower1Clicked(NGUIExtraControl sender)
	{
		flower1SelectedSpr.gameObject.SetActive(true);
		flower2SelectedSpr.gameObject.SetActive(false);
		flower3SelectedSpr.gameObject.SetActive(false);
		nSelectIndex = 1;
		// Selection and highlight always change, but while the first tooltip is visible the reward
		// labels keep their previous text.
		if (Util.nguiExtraMan.uiTooltip.tooltips[0].CachedGo.activeSelf)
		{
			return;
		}
		targetHonourValueLab.text = strTargetReward[0];
		myselfHonourValueLab.text = strMyReward[0];
	}
	
	private void onBtnFlower2Clicked(NGUIExtraControl sender)
	{
		flower1SelectedSpr.gameObject.SetActive(false);
		flower2SelectedSpr.gameObject.SetActive(true);
		flower3SelectedSpr.gameObject.SetActive(false);
		nSelectIndex = 2;
		if (Util.nguiExtraMan.uiTooltip.tooltips[0].CachedGo.activeSelf)
		{
			return;
		}
		targetHonourValueLab.text = strTargetReward[1];
		myselfHonourValueLab.text = strMyReward[1];
	}
	
	private void onBtnFlower3Clicked(NGUIExtraControl sender)
	{
		flower1SelectedSpr.gameObject.SetActive(false);
		flower2SelectedSpr.gameObject.SetActive(false);
		flower3SelectedSpr.gameObject.SetActive(true);
		nSelectIndex = 3;
		if (Util.nguiExtraMan.uiTooltip.tooltips[0].CachedGo.activeSelf)
		{
			return;
		}
		targetHonourValueLab.text = strTargetReward[2];
		myselfHonourValueLab.text = strMyReward[2];
	}
	
	private void onBtnSendClicked(NGUIExtraControl sender)
	{
		// Drops the tap while the SEND_FLOWER flag set by an earlier send is still reported
		// active.
		if (Util.gameMan.isDoing(GameMan.DoingThing.SEND_FLOWER) == true)
		{
			return;
		}
		// Each tier needs a minimum in token slot 0: 5 for tier 1, 9 for tier 2, 99 for tier 3.
		// Below it, onNoMoreGoldCoins is called with a callback that turns off the VIP button on
		// the RechargePanel it receives, and nothing is sent.
		switch (nSelectIndex) {
		case 1:
			if (Util.gameMan.tokens.values[0] < 5L) {
				Util.gameMan.tokens.onNoMoreGoldCoins(
				    delegate(NGUIExtraWidget w) {
					(w as RechargePanel).setVipBtn(false);
				});
				
				return;
			}
			break;
		case 2:
			if (Util.gameMan.tokens.values[0] < 9L) {
				Util.gameMan.tokens.onNoMoreGoldCoins(
				    delegate(NGUIExtraWidget w) {
					(w as RechargePanel).setVipBtn(false);
				});
				
				return;
			}
			break;
		case 3:
			if (Util.gameMan.tokens.values[0] < 99L) {
				Util.gameMan.tokens.onNoMoreGoldCoins(
				    delegate(NGUIExtraWidget w) {
					(w as RechargePanel).setVipBtn(false);
				});
				
				return;
			}
			break;
		default:
			break;
		}
		
		PlayerSendFlowerRequest request = new PlayerSendFlowerRequest();
		request.RoleName = targetNameLab.text;
		// The wire type is zero-based: tier 1 goes out as 0, tier 3 as 2. The target is identified
		// by the name shown in targetNameLab.
		request.Type = nSelectIndex - 1;
		request.Comment = targetBlessInp.value;
		
		Util.gameMan.msgMan.send((byte)request.MajorId, (int)request.MinorId, request, ThriftSerializerPool.getInstance().getSerializer<PlayerSendFlowerRequest>());
		// Set after sending, with 5.0f as its argument, so the guard at the top ignores taps until
		// the flag clears.
		Util.gameMan.setDoing(GameMan.DoingThing.SEND_FLOWER, 5.0f);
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

	private void registerNetworkMessage()
	{
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_SEND_FLOWER_RES, this.onPlayerSendFlowerResponse, ThriftSerializerPool.getInstance().getSerializer<PlayerSendFlowerResponse>().deserialize);
	}

	private void unregisterNetworkMessage()
	{
		if (Util.gameMan == null || Util.gameMan.msgMan == null)
		{
			return;
		}
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_SEND_FLOWER_RES, this.onPlayerSendFlowerResponse, ThriftSerializerPool.getInstance().getSerializer<PlayerSendFlowerResponse>().deserialize, true);
	}

	private bool onPlayerSendFlowerResponse(byte majorId, int minorId, object msg)
	{
		PlayerSendFlowerResponse response = msg as PlayerSendFlowerResponse;
		
		if (response != null)
		{
			// Only OK is handled: type 1 shows the effect with false, type 2 with true, other
			// types skip it, and the panel is destroyed. Any other error code leaves the panel
			// open; true is returned in every case.
			switch(response.ErrorCode)
			{
			case PlayerSendFlowerErrorCode.OK:
				if (response.Type == 1)
				{
					Util.gameMan.mainPanel.showSendFlowerEffect(false);
				}
				else if (response.Type == 2)
				{
					Util.gameMan.mainPanel.showSendFlowerEffect(true);
				}
				Util.nguiExtraMan.destroyWidget(this);
				break;
			}
		}		

		return true;
	}
}
