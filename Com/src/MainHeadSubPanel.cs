/*
 * Keeps the main screen's header in step with game state: role name and level, token counts, power
 * and experience bars, combat score and VIP level. It also routes the header's buttons to other
 * panels. starting fills all of these once, and after that refreshes come from the server message
 * callbacks that initialize registers and terminate removes. The refresh methods read shared state
 * from Util.gameMan and Util.confMan rather than from the messages, so each notification only
 * serves as a trigger. onSceneChanged moves both halves of the header with their tweeners
 * depending on the new scene.
 */
using System;
using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

public class MainHeadSubPanel : NGUIExtraSubWidget
{
	public UITweener panelLeftTweener;

	public UITweener panelRightTweener;

	public UILabel roleNameLab;

	public UILabel silverCoinsLab;

	public UILabel goldCoinsLab;

	public UILabel powerLab;

	public UILabel expLab;

	public UISlider expSld;

	public UILabel csLab;

	public NGUIExtraButton addGoldBtn;

	public NGUIExtraButton addSilverBtn;

	public NGUIExtraButton increaseCsBtn;

	public NGUIExtraButton increasePhysicalPowerBtn;

	public NGUIExtraIconButton headBtn;

	public NGUIExtraSlider powerSlider;

	public NGUIExtraSlider goldSlider;

	public NGUIExtraSlider silverSlider;

	public NGUIExtraButton vipBtn;

	/// <summary>
	/// Entering Fight2 plays both tweeners in reverse and any other scene plays them forward, so
	/// leaving a fight undoes what entering it did.
	/// </summary>
	public void onSceneChanged(SceneMan.SceneType oldSceneType, SceneMan.SceneType newSceneType, int slot)
	{
		if (newSceneType == SceneMan.SceneType.Fight2)
		{
			this.panelLeftTweener.PlayReverse();
			this.panelRightTweener.PlayReverse();
			return;
		}
		this.panelLeftTweener.PlayForward();
		this.panelRightTweener.PlayForward();
	}

	/// <summary>
	/// Fills every label once at start; later updates arrive through the message callbacks
	/// registered in initialize.
	/// </summary>
	protected override void starting()
	{
		base.starting();
		refreshTokens();
		refreshHeroInfo();
	}

	/// <summary>
	/// Reads token counts by fixed index from Util.gameMan.tokens.values and writes them to labels
	/// and bars. It ends by refreshing the VIP label, whose level comes from the same tokens
	/// object.
	/// </summary>
	private void refreshTokens()
	{
		long gold = Util.gameMan.tokens.values[0];
		goldCoinsLab.text = gold.ToString();
		long silver = Util.gameMan.tokens.values[1];
		// Above 100000 the value is shown in units of ten thousand, floored: 250000 gives
		// FloorToInt(25.0) = 25, formatted into the localized "{0:0}W" pattern. 100000 itself
		// still prints in full.
		silverCoinsLab.text = ((silver > 100000) ? string.Format(Util._("{0:0}W"), UnityEngine.Mathf.FloorToInt((float)silver / 10000f)) : silver.ToString());
		long power = Util.gameMan.tokens.values[3];
		powerLab.text = string.Format(Util._("{0}/200"), power);
		// The ratio is taken against a fixed cap of 200, so 150 gives 0.75. A value of 250 gives
		// 1.25, which the Math.Min below clamps to 1, while the label still shows 250/200.
		float powerRatio = (float)power / 200f;
		// The foreground is made fully transparent at zero or below, so an empty bar draws no
		// sliver; it is restored to opaque otherwise.
		if (powerRatio <= 0f)
		{
			powerSlider.slider.foregroundWidget.alpha = 0f;
		}
		else
		{
			powerSlider.slider.foregroundWidget.alpha = 1f;
		}
		powerSlider.setAnimTargetValue(Math.Min(1f, powerRatio));
		long exp = Util.gameMan.tokens.values[6];
		// Uses the same ten-thousand shortening with a lower threshold of 10000: 23000 becomes
		// 2.3, printed with no decimals through the "{0:0}W" pattern.
		expLab.text = (exp > 10000) ? string.Format(Util._("{0:0}W"), (float)exp / 10000f) : exp.ToString();
		MobLevelupConf.Info infoByLevel = Util.confMan.mobLevelupConf.getInfoByLevel(Util.gameMan.hero.level);
		// The fill is current experience over the level's requirement. A requirement of zero or
		// less yields an empty bar instead of a division by zero.
		if (infoByLevel.requireEXP > 0)
		{
			expSld.value = (float)Util.gameMan.tokens.values[6] / (float)infoByLevel.requireEXP;
		}
		else
		{
			expSld.value = 0f;
		}
		// Hides the foreground sprite child while the slider sits at zero, matching the power
		// bar's alpha rule.
		Util.getChildBone(expSld.transform, "spr_foreground", 0).gameObject.SetActive(expSld.value > 0f);
		refreshVipInfo();
	}

	/// <summary>
	/// Rebuilds the name line, combat score and VIP label, and requests the head icon if none is
	/// loaded yet.
	/// </summary>
	private void refreshHeroInfo()
	{
		// NGUI colour tags give the name one colour and "Lv.N" another, each closed with [-].
		roleNameLab.text = $"[ff770d]{Util.gameMan.hero.roleName}[-] [fcdb42]Lv.{Util.gameMan.hero.level}[-]";
		refreshCombatScore();
		refreshVipInfo();
		// The icon is requested only while the sprite has no atlas or no sprite name, so once it
		// is set, later hero updates skip the load.
		if (headBtn.contentSpr.atlas == null || string.IsNullOrEmpty(headBtn.contentSpr.spriteName))
		{
			// The hero's class value indexes both roleIconFilenames and roleIconSpriteNames. The
			// file name without ".unity3d" is the resource name, and the user data pairs the head
			// sprite with the sprite name plus "1" for Util.onUISpriteLoaded.
			string loadAssetName = MOLHero.roleIconFilenames[(int)Util.gameMan.hero.clazz];
			Util.resMan.loadResource("prefabs/icons/" + loadAssetName, loadAssetName.Replace(".unity3d", string.Empty), typeof(UIAtlas), 0, Util.onUISpriteLoaded, new Util.UISpriteLoadedUserData(headBtn.contentSpr, MOLHero.roleIconSpriteNames[(int)Util.gameMan.hero.clazz] + "1"), "MainPanel");
		}
	}

	/// <summary>
	/// The score is recomputed from MOLStorage on each call rather than cached.
	/// </summary>
	private void refreshCombatScore()
	{
		csLab.text = MOLStorage.calcPetTotalCombatScore().ToString();
	}

	private void refreshVipInfo()
	{
		int vipLevel = Util.gameMan.tokens.getVipLevel();
		vipBtn.setText(vipLevel.ToString());
	}

	/// <summary>
	/// Opens the alchemy panel when unlock id 32 is open; otherwise it shows a notice with the
	/// level from GameMan.getFuncUnlockLevel for the same id.
	/// </summary>
	private void onAddSilverBtnClicked(NGUIExtraControl sender)
	{
		if (GameMan.isFuncUnlock(32))
		{
			Util.nguiExtraMan.showWidgetWithLoading("UI/panel_alchemy", "panel_alchemy");
		}
		else
		{
			Util.nguiExtraMan.uiNotice.showNotice(string.Format(Util._("Unlock {0} require role lv.{1}"), Util._("Alchemy"), GameMan.getFuncUnlockLevel(32)));
		}
	}

	private void onAddGoldBtnClicked(NGUIExtraControl sender)
	{
		Util.gameMan.tokens.gotoRecharge();
	}

	/// <summary>
	/// Follows the same pattern for id 39, which MainIconSubPanel's fight button also checks before
	/// opening the same panel.
	/// </summary>
	private void onBtnIncreaseCSClicked(NGUIExtraControl sender)
	{
		if (GameMan.isFuncUnlock(39))
		{
			Util.nguiExtraMan.showWidgetWithLoading("UI/panel_upgrade_fight", "panel_upgrade_fight");
		}
		else
		{
			Util.nguiExtraMan.uiNotice.showNotice(string.Format(Util._("Unlock {0} require role lv.{1}"), Util._("Gem Up CS"), GameMan.getFuncUnlockLevel(39)));
		}
	}

	private void onBtnIncreasePhysicalPowerClsicked(NGUIExtraControl sender)
	{
		Util.gameMan.tokens.onNoMorePhysicalPower();
	}

	private void onBtnHeadClicked(NGUIExtraControl sender)
	{
		Util.nguiExtraMan.showWidgetWithLoading("UI/panel_summoner_info", "panel_summoner_info");
	}

	/// <summary>
	/// The panel is opened with showWidget rather than the loading variant and cast to VipPanel.
	/// The call after it tells the panel it was not opened from recharge.
	/// </summary>
	private void onBtnVipClicked(NGUIExtraControl sender)
	{
		VipPanel vipPanel = Util.nguiExtraMan.showWidget("UI/panel_vip", "panel_vip") as VipPanel;
		vipPanel.isFromRechargePanel(isFrom: false);
	}

	/// <summary>
	/// Callbacks are registered here and removed in terminate, so they are attached for the span
	/// between those two calls.
	/// </summary>
	protected override void initialize()
	{
		base.initialize();
		registerNetworkMessage();
	}

	/// <summary>
	/// Callbacks are detached before base.terminate, reversing the order used in initialize.
	/// </summary>
	protected override void terminate()
	{
		unregisterNetworkMessage();
		base.terminate();
	}

	/// <summary>
	/// Each entry binds a major/minor message id to a handler and a Thrift deserializer for its
	/// message type; unregisterNetworkMessage passes the same four values for each.
	/// </summary>
	private void registerNetworkMessage()
	{
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_NTF, this.onTokenNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<TokenNotify>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_NTF, this.onQuestNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<QuestNotify>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.HERO_INFO_NTF, this.onHeroInfoNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<HeroInfoNotify>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_NTF, this.onInventoryNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<InventoryNotify>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FIGHT_CHANGE_FORMATION_RES, this.onFightChangeFormationResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<FightChangeFormationResponse>().deserialize);
	}

	/// <summary>
	/// Returns early when the game manager or its message manager no longer exists, leaving nothing
	/// to detach.
	/// </summary>
	private void unregisterNetworkMessage()
	{
		if (Util.gameMan == null || Util.gameMan.msgMan == null)
		{
			return;
		}
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_NTF, this.onTokenNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<TokenNotify>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_NTF, this.onQuestNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<QuestNotify>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.HERO_INFO_NTF, this.onHeroInfoNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<HeroInfoNotify>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_NTF, this.onInventoryNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<InventoryNotify>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FIGHT_CHANGE_FORMATION_RES, this.onFightChangeFormationResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<FightChangeFormationResponse>().deserialize, true);
	}

	/// <summary>
	/// Ignores the message contents and rereads all token state. A payload of the wrong type is
	/// only logged, and the method still returns true.
	/// </summary>
	private bool onTokenNotify(byte majorId, int minorId, object msg)
	{
		TokenNotify tokenNotify = msg as TokenNotify;
		if (tokenNotify != null)
		{
			refreshTokens();
		}
		else
		{
			UnityEngine.Debug.LogError("Receive corrupted TokenNotify.");
		}
		return true;
	}

	/// <summary>
	/// Re-evaluates the add-silver button's enabled state from unlock id 32. Unlike the other
	/// handlers here, it returns false when the payload is not a QuestNotify.
	/// </summary>
	private bool onQuestNotify(byte majorId, int minorId, object msg)
	{
		QuestNotify questNotify = msg as QuestNotify;
		if (questNotify != null)
		{
			addSilverBtn.Enable = GameMan.isFuncUnlock(32);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Updates the add-silver button's enabled state, then rebuilds the whole hero block from
	/// shared state.
	/// </summary>
	internal bool onHeroInfoNotify(byte majorId, int minorId, object msg)
	{
		HeroInfoNotify heroInfoNotify = msg as HeroInfoNotify;
		if (heroInfoNotify != null)
		{
			addSilverBtn.Enable = GameMan.isFuncUnlock(32);
			refreshHeroInfo();
		}
		else
		{
			UnityEngine.Debug.LogError("Receive an interrupted onHeroInfoNotify message.");
		}
		return true;
	}

	/// <summary>
	/// Recomputes the combat score once if any changed entry's SlotType lies in 0..15 or is 20 or
	/// above. For slot types [17, 3], the 17 is skipped and the 3 triggers the refresh and ends the
	/// loop. Types 16 to 19 and negative types never trigger it.
	/// </summary>
	internal bool onInventoryNotify(byte majorId, int minorId, object msg)
	{
		InventoryNotify inventoryNotify = msg as InventoryNotify;
		if (inventoryNotify != null)
		{
			int i = 0;
			for (int count = inventoryNotify.Inventories.Count; i < count; i++)
			{
				if (0 <= inventoryNotify.Inventories[i].SlotType && inventoryNotify.Inventories[i].SlotType <= 15)
				{
					refreshCombatScore();
					break;
				}
				if (inventoryNotify.Inventories[i].SlotType >= 20)
				{
					refreshCombatScore();
					break;
				}
			}
		}
		else
		{
			UnityEngine.Debug.LogError("Receive an interrupted InventoryNotify message.");
		}
		return true;
	}

	/// <summary>
	/// Only a formation change reported with the OK error code refreshes the combat score; any
	/// other code leaves it unchanged.
	/// </summary>
	internal bool onFightChangeFormationResponse(byte majorId, int minorId, object msg)
	{
		FightChangeFormationResponse fightChangeFormationResponse = msg as FightChangeFormationResponse;
		if (fightChangeFormationResponse != null)
		{
			if (fightChangeFormationResponse.ErrorCode == FightChangeFormationErrorCode.OK)
			{
				refreshCombatScore();
			}
		}
		else
		{
			UnityEngine.Debug.LogError("Receive an interrupted FightChangeFormationResponse message.");
		}
		return true;
	}
}
