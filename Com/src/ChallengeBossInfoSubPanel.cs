/*
 * Shows one challenge boss entry: combat score, cost, level, name, unlock state, up to three rare
 * loot rewards and whether mop-up is offered. It also sends challenge or mop-up requests for that
 * entry. refresh must run before any button click, since the handlers read the stored team and
 * party info. Challenge and mop-up share the same token checks and the same busy flag, so either
 * one blocks the other while the flag is set.
 */
using System;
using System.Collections.Generic;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using UnityEngine;

public sealed class ChallengeBossInfoSubPanel : NGUIExtraSubWidget
{
	public NGUIExtraButton challengeBtn;

	public NGUIExtraButton mopUpBtn;

	public UILabel csLab;

	public UILabel costLab;

	public UILabel levelLab;

	public UILabel nameLab;

	public UILabel unlockTipLab;

	public NGUIExtraIconButton[] rewardBtns;

	private ChallengeTeamConf.Info challengeTeamInfo;

	private MobPartyConf.Info mobPartyInfo;

	public void refresh (ChallengeTeamConf.Info challengeTeamInfo, MobPartyConf.Info mobPartyInfo)
	{
		this.challengeTeamInfo = challengeTeamInfo;
		this.mobPartyInfo = mobPartyInfo;
		// Only the nine first-wave slots are scored, and an id of 0 or below counts as empty. For
		// example, slots 101, 0, 205 and the rest 0 sum only the scores for 101 and 205.
		Int32[] array = new Int32[] {
			mobPartyInfo.wave1Slot0HeroId,
			mobPartyInfo.wave1Slot1HeroId,
			mobPartyInfo.wave1Slot2HeroId,
			mobPartyInfo.wave1Slot3HeroId,
			mobPartyInfo.wave1Slot4HeroId,
			mobPartyInfo.wave1Slot5HeroId,
			mobPartyInfo.wave1Slot6HeroId,
			mobPartyInfo.wave1Slot7HeroId,
			mobPartyInfo.wave1Slot8HeroId
		};
		Int32 num = 0;
		for (Int32 i = 0; i < array.Length; i++) {
			if (array [i] > 0) {
				num += MOLStorage.calcMobHeroCombatScore (array [i]);
			}
		}
		this.csLab.text = num.ToString ();
		this.costLab.text = challengeTeamInfo.price.ToString ();
		this.levelLab.text = String.Format ("Lv.{0}", mobPartyInfo.level);
		this.nameLab.text = mobPartyInfo.name;
		// The entry is unlocked when the hero's level is at least the required level. Otherwise
		// the challenge button is hidden and the tip shows the required level.
		if (challengeTeamInfo.requireLevel <= MoeOfLegends.Util.gameMan.hero.level) {
			this.unlockTipLab.cachedGameObject.SetActive (false);
			this.challengeBtn.CachedGo.SetActive (true);
		} else {
			this.unlockTipLab.cachedGameObject.SetActive (true);
			this.unlockTipLab.text = String.Format (MoeOfLegends.Util.@_ ("Require Role Level: {0}"), challengeTeamInfo.requireLevel);
			this.challengeBtn.CachedGo.SetActive (false);
		}
		// With no rare loot id every reward button is cleared.
		Int32 shown = 0;
		if (mobPartyInfo.rareLootId > 0) {
			List<InvLootConf.Info> infoById = MoeOfLegends.Util.confMan.invLootConf.getInfoById (mobPartyInfo.rareLootId);
			// At most as many buttons as exist are filled; with five loot entries and three
			// buttons, only the first three show.
			for (Int32 j = 0; j < Mathf.Min (infoById.Count, this.rewardBtns.Length); j++) {
				InvLootConf.Info info = infoById [j];
				InvBaseConf.Info infoById2 = MoeOfLegends.Util.confMan.invBaseConf.getInfoById (info.invId);
				this.rewardBtns [j].setText ((info.count <= 1L) ? String.Empty : info.count.ToString ());
				this.rewardBtns [j].showFrame (true);
				this.rewardBtns [j].frameSpr.color = MOLStorage.getQualityColor ((MOLStorage.Quality)infoById2.quality);
				// The item's base info is stored in UserData for onBtnRewardClicked.
				this.rewardBtns [j].UserData = infoById2;
				MoeOfLegends.Util.resMan.loadResource ("prefabs/icons/" + infoById2.iconFileName, infoById2.iconFileName.Replace (".unity3d", String.Empty), typeof(UIAtlas), 0, new ResourceMan.LoadingCallback (MoeOfLegends.Util.onUISpriteLoaded), new MoeOfLegends.Util.UISpriteLoadedUserData (this.rewardBtns [j].contentSpr, infoById2.iconSpriteName), "Icon", false, false);
			}
			shown = Mathf.Min (infoById.Count, this.rewardBtns.Length);
		}
		// Buttons past the last filled one lose their text, frame color, data and sprite, so
		// rewards from an earlier refresh do not remain.
		for (Int32 k = shown; k < this.rewardBtns.Length; k++) {
			this.rewardBtns [k].setText (String.Empty);
			this.rewardBtns [k].showFrame (false);
			this.rewardBtns [k].frameSpr.color = Color.white;
			this.rewardBtns [k].UserData = null;
			this.rewardBtns [k].contentSpr.atlas = null;
			this.rewardBtns [k].contentSpr.spriteName = null;
		}
		// Mop-up appears only when the player's challengeExploits has an entry for this party id.
		if (MoeOfLegends.Util.gameMan.player.challengeExploits.ContainsKey (challengeTeamInfo.partyId)) {
			this.mopUpBtn.CachedGo.SetActive (true);
		} else {
			this.mopUpBtn.CachedGo.SetActive (false);
		}
		return;
	}

	protected override void initialize ()
	{
		base.initialize ();
		if (this.challengeBtn == null) {
			this.challengeBtn = this.getChildControl<NGUIExtraButton> ("btn_challenge", 0, null, false);
		}
		this.challengeBtn.clickCallbacks.Add (new NGUIExtraControl.ClickCallback (this.onBtnChallengeClicked));
		if (this.mopUpBtn == null) {
			this.mopUpBtn = this.getChildControl<NGUIExtraButton> ("btn_mop_up", 0, null, false);
		}
		this.mopUpBtn.clickCallbacks.Add (new NGUIExtraControl.ClickCallback (this.onBtnMopUpClicked));
		if (this.csLab == null) {
			this.csLab = this.getChildControl<UILabel> ("lab_cs", 0, null, false);
		}
		if (this.costLab == null) {
			this.costLab = this.getChildControl<UILabel> ("lab_cost", 0, null, false);
		}
		if (this.levelLab == null) {
			this.levelLab = this.getChildControl<UILabel> ("lab_level", 0, null, false);
		}
		if (this.nameLab == null) {
			this.nameLab = this.getChildControl<UILabel> ("lab_name", 0, null, false);
		}
		if (this.unlockTipLab == null) {
			this.unlockTipLab = this.getChildControl<UILabel> ("lab_unlock_tip", 0, null, false);
		}
		// When fewer than three buttons are assigned, all three are looked up by name, have their
		// frames hidden and are wired to the reward click handler. An assigned array of three or
		// more is used as given.
		if (this.rewardBtns == null || this.rewardBtns.Length < 3) {
			this.rewardBtns = new NGUIExtraIconButton[] {
				this.getChildControl<NGUIExtraIconButton> ("btn_reward_0", 0, null, false),
				this.getChildControl<NGUIExtraIconButton> ("btn_reward_1", 0, null, false),
				this.getChildControl<NGUIExtraIconButton> ("btn_reward_2", 0, null, false)
			};
			Int32 i = 0;
			while (i < this.rewardBtns.Length) {
				this.rewardBtns [i].showFrame (false);
				this.rewardBtns [i].clickCallbacks.Add (new NGUIExtraControl.ClickCallback (this.onBtnRewardClicked));
				i++;
			}
		}
		return;
	}

	protected override void starting ()
	{
		base.starting ();
		return;
	}

	protected override void terminate ()
	{
		base.terminate ();
		return;
	}

	private void onBtnChallengeClicked (NGUIExtraControl sender)
	{
		// Token slot 3 must cover the price. For example, price 6 with 5 left calls the
		// physical-power handler and sends nothing.
		if (MoeOfLegends.Util.gameMan.tokens.values [3] < this.challengeTeamInfo.price) {
			MoeOfLegends.Util.gameMan.tokens.onNoMorePhysicalPower ();
			return;
		}
		// With token slot 7 at zero or below, the no-more-count handler runs instead of sending.
		if (MoeOfLegends.Util.gameMan.tokens.values [7] <= 0L) {
			MoeOfLegends.Util.gameMan.tokens.onNoMoreChallengeBossCount ();
		} else {
			if (MoeOfLegends.Util.gameMan.isDoing (GameMan.DoingThing.CHALLENGE_TEAM)) {
				return;
			}
			ChallengeTeamRequest challengeTeamRequest = new ChallengeTeamRequest ();
			challengeTeamRequest.Chapter = this.challengeTeamInfo.chapterId;
			challengeTeamRequest.MobPartyCode = this.mobPartyInfo.id;
			MoeOfLegends.Util.gameMan.msgMan.send<ChallengeTeamRequest> ((Byte)challengeTeamRequest.MajorId, (Int32)challengeTeamRequest.MinorId, challengeTeamRequest, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance ().getSerializer<ChallengeTeamRequest> (null));
			// The busy flag with 5f stops a second challenge or mop-up from being sent until it
			// clears.
			MoeOfLegends.Util.gameMan.setDoing (GameMan.DoingThing.CHALLENGE_TEAM, 5f);
		}
		return;
	}

	private void onBtnMopUpClicked (NGUIExtraControl sender)
	{
		if (MoeOfLegends.Util.gameMan.tokens.values [3] < this.challengeTeamInfo.price) {
			MoeOfLegends.Util.gameMan.tokens.onNoMorePhysicalPower ();
			return;
		}
		if (MoeOfLegends.Util.gameMan.tokens.values [7] <= 0L) {
			MoeOfLegends.Util.gameMan.tokens.onNoMoreChallengeBossCount ();
		} else {
			if (MoeOfLegends.Util.gameMan.isDoing (GameMan.DoingThing.CHALLENGE_TEAM)) {
				return;
			}
			ChallengeMopUpRequest challengeMopUpRequest = new ChallengeMopUpRequest ();
			challengeMopUpRequest.Chapter = this.challengeTeamInfo.chapterId;
			challengeMopUpRequest.MobPartyCode = this.mobPartyInfo.id;
			MoeOfLegends.Util.gameMan.msgMan.send<ChallengeMopUpRequest> ((Byte)challengeMopUpRequest.MajorId, (Int32)challengeMopUpRequest.MinorId, challengeMopUpRequest, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance ().getSerializer<ChallengeMopUpRequest> (null));
			MoeOfLegends.Util.gameMan.setDoing (GameMan.DoingThing.CHALLENGE_TEAM, 5f);
		}
		return;
	}

	private void onBtnRewardClicked (NGUIExtraControl sender)
	{
		// The tip opens only while tooltip 0 is hidden. Cleared buttons hold null UserData, so
		// clicking them opens nothing.
		if (!MoeOfLegends.Util.nguiExtraMan.uiTooltip.tooltips [0].CachedGo.activeSelf) {
			NGUIExtraIconButton nguiextraIconButton = sender as NGUIExtraIconButton;
			if (nguiextraIconButton != null) {
				InvBaseConf.Info info = nguiextraIconButton.UserData as InvBaseConf.Info;
				if (info != null) {
					MOLStorage.setupInventoryTip (0, nguiextraIconButton.contentSpr.atlas, nguiextraIconButton.contentSpr.spriteName, info, null, null, null, null, null, null);
					MoeOfLegends.Util.nguiExtraMan.uiTooltip.tooltips [0].showWithMouse (Vector2.zero, Vector2.zero, false);
				}
			}
		}
		return;
	}
}
