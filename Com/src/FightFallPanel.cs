/*
 * Runs the defeat screen shown at the end of a fight. initialize finds the buttons by child name
 * when the inspector left them unset, wires their clicks, hides the close button and loads the
 * defeat effect into the center anchor. 1.25 s after the effect has fully loaded, onFXFinished
 * shows the close button and reports the loss to the foreground fight scene. For world boss fights
 * it then destroys the panel; otherwise it fills the tips from the mob party config and shows
 * detailGo. starting greys out the shortcut buttons whose functions are locked, and each click
 * handler re-checks the same unlock id before it opens a panel through showWidgetWithLoading.
 */
using System;
using UnityEngine;
using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

public sealed class FightFallPanel : NGUIExtraWidget
{
	/*
	** Fields
	*/
	public GameObject detailGo;

	public NGUIExtraIconButton battleUpBtn;

	public NGUIExtraIconButton skillBtn;

	public NGUIExtraIconButton synthesisBtn;

	public NGUIExtraIconButton drawPetBtn;

	public NGUIExtraButton closeBtn;

	public UILabel tipsLab;

	/*
	** Methods
	*/
	public void onDetailShown()
	{
		// Each button is tied to one function id (39 battle upgrade, 7 skill, 12 synthesis, 17
		// draw pet). The click handlers re-check the same ids, so an id changed here must also be
		// changed there. The unlock state is read again on every call, so the colors match the
		// state at the moment starting runs.
		this.battleUpBtn.contentSpr.color = ((!GameMan.isFuncUnlock(39)) ? Color.gray : Color.white);
		this.skillBtn.contentSpr.color = ((!GameMan.isFuncUnlock(7)) ? Color.gray : Color.white);
		this.synthesisBtn.contentSpr.color = ((!GameMan.isFuncUnlock(12)) ? Color.gray : Color.white);
		this.drawPetBtn.contentSpr.color = ((!GameMan.isFuncUnlock(17)) ? Color.gray : Color.white);
		this.battleUpBtn.textLab.color = ((!GameMan.isFuncUnlock(39)) ? Color.gray : Color.white);
		this.skillBtn.textLab.color = ((!GameMan.isFuncUnlock(7)) ? Color.gray : Color.white);
		this.synthesisBtn.textLab.color = ((!GameMan.isFuncUnlock(12)) ? Color.gray : Color.white);
		this.drawPetBtn.textLab.color = ((!GameMan.isFuncUnlock(17)) ? Color.gray : Color.white);
		// A locked button also swaps to the alternate background sprite, so the sprite, the text
		// color and the content color change together.
		this.battleUpBtn.backgroundSpr.spriteName = ((!GameMan.isFuncUnlock(39)) ? "ui_sprscale_anniu4" : "ui_sprscale_anniu2");
		this.skillBtn.backgroundSpr.spriteName = ((!GameMan.isFuncUnlock(7)) ? "ui_sprscale_anniu4" : "ui_sprscale_anniu2");
		this.synthesisBtn.backgroundSpr.spriteName = ((!GameMan.isFuncUnlock(12)) ? "ui_sprscale_anniu4" : "ui_sprscale_anniu2");
		this.drawPetBtn.backgroundSpr.spriteName = ((!GameMan.isFuncUnlock(17)) ? "ui_sprscale_anniu4" : "ui_sprscale_anniu2");
	}

	/// <summary>
	/// Inspector references take priority. A child is looked up by name only when its field is
	/// still null.
	/// </summary>
	protected override void initialize()
	{
		base.initialize();

		// Import root game object.
		UIAnchor ancherCenter = getChildControl<UIAnchor>("ancher_center");

		// Setup start panel
		{
			// Get items.
			if (battleUpBtn == null)
			{
				battleUpBtn = getChildControl<NGUIExtraIconButton>("btn_fight_upgrade");
			}
			if (skillBtn == null)
			{
				skillBtn = getChildControl<NGUIExtraIconButton>("btn_skill");
			}
			if (synthesisBtn == null)
			{
				synthesisBtn = getChildControl<NGUIExtraIconButton>("btn_synthesis");
			}
			if (drawPetBtn == null)
			{
				drawPetBtn = getChildControl<NGUIExtraIconButton>("btn_lottery_hero");
			}
			if (closeBtn == null)
			{
				closeBtn = getChildControl<NGUIExtraButton>("btn_finish");
			}
			if (tipsLab == null)
			{
				tipsLab = getChildControl<UILabel>("lab_tips");
			}

			// Add callbacks.
			battleUpBtn.clickCallbacks.Add(onBtnBattleUpClicked);
			// The callbacks are added once per initialize. Running it again on the same instance
			// would add each handler a second time.
			skillBtn.clickCallbacks.Add(onBtnSkillClicked);
			synthesisBtn.clickCallbacks.Add(onBtnSynthesisClicked);
			drawPetBtn.clickCallbacks.Add(onBtnDrawPetClicked);
			closeBtn.clickCallbacks.Add(onBtnCloseClicked);

			// The close button stays hidden until onFXFinished, so the player cannot leave before
			// the end request has been sent.
			closeBtn.CachedGo.SetActive(false);
		}

		// Load fx.
		Util.resMan.loadResource("prefabs/fx/ui_fight_fx.unity3d", "fx_zhandoushibai", typeof(GameObject), 0, (homingUrl, asset, url, objectName, type, version, userData, resGroup, progress, error) => {
			// The load callback can fire with partial progress. The effect is built only once the
			// asset exists and progress has reached 1.
			if (asset != null && progress >= 1.0f)
			{
				GameObject go = UnityEngine.Object.Instantiate(asset) as GameObject;
				// The effect is parented to the center anchor with a zero local position and unit
				// scale, so it appears centered at the anchor's scale whatever transform the
				// prefab has.
				go.transform.parent = ancherCenter.transform;
				go.transform.localPosition = Vector3.zero;
				go.transform.localScale = Vector3.one;

				ChangeRenderQueue crq = go.AddComponent<ChangeRenderQueue>();
				crq.renderQueue = 2900;

				// Invoke finds the method by its name string, so renaming onFXFinished would
				// silently stop the panel from finishing. If the asset never loads, this is never
				// scheduled and neither the close button nor detailGo appears.
				Invoke("onFXFinished", 1.25f);
			}
		});
	}

	protected override void starting()
	{
		base.starting();

		// The button states are refreshed every time the panel starts, not only on the first show.
		onDetailShown();
	}

	internal override void closing()
	{
		// The scene-changing object of the loading panel is turned on before the base closing
		// runs, so it is already visible during the transition out.
		Util.gameMan.loadingPanel.sceneChangingGo.SetActive(true);

		base.closing();
	}

	protected override void terminate()
	{
		// The scene stack is popped before the base teardown, which leaves the fight scene when
		// the panel goes away.
		Util.sceneMan.pop();

		base.terminate();
	}

	/*
	** Private Methods
	*/
	private void onFXFinished()
	{
		closeBtn.CachedGo.SetActive(true);

		MobPartyConf.Info mobPartyInfo = null;

		// Foregroud is a fight scene.
		if (Util.sceneMan.CurrentScenes[0].SceneType == SceneMan.SceneType.Fight2)
		{
			FightScene2 scene = Util.sceneMan.CurrentScenes[0].scene as FightScene2;
			// Passing false reports the fight as not won; FightWinPanel passes true.
			scene.sendEndRequest(false);

			// The ContainsKey guard leaves mobPartyInfo null for an unknown mob party code, and
			// the else branch below then clears both texts.
			if (Util.confMan.mobPartyConf.getUniqueIdMap().ContainsKey(scene.FightBeginNotify.Info.MobPartyCode))
			{
				mobPartyInfo = Util.confMan.mobPartyConf.getInfoById(scene.FightBeginNotify.Info.MobPartyCode);
			}

			// World Boss doesn't need to display the content of this panel.
			if (scene != null && scene.FightBeginNotify.Info.FightReason == FightReason2.WORLD_BOSS)
			{
				// A world boss fight ends here right after the end request, so detailGo and the
				// tips are never shown.
				Util.nguiExtraMan.destroyWidget(this);
				return;
			}
		}

		// Next level notice.
		if (mobPartyInfo != null && !string.IsNullOrEmpty(mobPartyInfo.desc))
		{
			tipsLab.text = mobPartyInfo.desc;
			// The localized format string is fetched first and the current total combat score is
			// then inserted into it.
			battleUpBtn.txtLayers[0].text = string.Format(Util._("Curr CS: {0}"), MOLStorage.calcPetTotalCombatScore(0));
		}
		else
		{
			// Both texts are cleared so no text left in the prefab shows up when there is no
			// description.
			tipsLab.text = string.Empty;
			battleUpBtn.txtLayers[0].text = string.Empty;
		}

		// detailGo is shown only after the texts have been set.
		detailGo.SetActive(true);
	}

	private void onBtnBattleUpClicked(NGUIExtraControl sender)
	{
		// A locked function shows a notice and returns without opening anything, which matches the
		// grey state set in onDetailShown.
		if (GameMan.isFuncUnlock(39) == false)
		{
			Util.nguiExtraMan.uiNotice.showNotice(Util._("The function is unlocked"), Color.clear, Color.clear);
			return;
		}

		// Hide tips.
		if (battleUpBtn.frameSpr != null)
		{
			// The frame is hidden only when the button has a frame sprite.
			battleUpBtn.showFrame(false);
		}

		// Show widget.
		Util.nguiExtraMan.showWidgetWithLoading("UI/panel_upgrade_fight", "panel_upgrade_fight", w =>
		{
			(w as UpgradeFightPanel).isHideJump = true;	// jump is disable.
		});
	}

	private void onBtnSkillClicked(NGUIExtraControl sender)
	{
		if (GameMan.isFuncUnlock(7) == false)
		{
			Util.nguiExtraMan.uiNotice.showNotice(Util._("The function is unlocked"), Color.clear, Color.clear);
			return;
		}

		// The pet panel is set up with 3, the same value the synthesis shortcut passes to its
		// smithy panel.
		Util.nguiExtraMan.showWidgetWithLoading("UI/panel_pet2", "panel_pet2", w => (w as PetPanel2).setup(3));
	}

	private void onBtnSynthesisClicked(NGUIExtraControl sender)
	{
		if (GameMan.isFuncUnlock(12) == false)
		{
			Util.nguiExtraMan.uiNotice.showNotice(Util._("The function is unlocked"), Color.clear, Color.clear);
			return;
		}

		Util.nguiExtraMan.showWidgetWithLoading("UI/panel_smithy2", "panel_smithy2", w =>
		{
			// The smithy panel is set up and then cut down: its tip-get buttons are turned off,
			// the common sub-panel is hidden and tab gestures are disabled.
			SmithyPanel2 panel = w as SmithyPanel2;
			panel.setup(3);
			panel.displayTipGetBtn = false;
			panel.synthesisPanel.Instance.GetComponent<SmithySynthesisSubPanel2>().synthesisFormula.displayTipGetBtn = false;
			panel.synthesisPanel.Instance.GetComponent<SmithySynthesisSubPanel2>().smithy.displayTipGetBtn = false;
			// The synthesis sub-panel's setup runs only after both of its displayTipGetBtn flags
			// have been cleared.
			panel.synthesisPanel.Instance.GetComponent<SmithySynthesisSubPanel2>().setup();
			panel.commonSubPanelGObj.SetActive(false);
			panel.funcTab.toggleGesture = false;
		});
	}

	private void onBtnDrawPetClicked(NGUIExtraControl sender)
	{
		if (GameMan.isFuncUnlock(17) == false)
		{
			Util.nguiExtraMan.uiNotice.showNotice(Util._("The function is unlocked"), Color.clear, Color.clear);
			return;
		}

		Util.nguiExtraMan.showWidgetWithLoading("UI/panel_lottery_hero2", "panel_lottery_hero2", w =>
		{
			LotteryHeroPanel2 panel = w as LotteryHeroPanel2;
			// The score and gold top-up buttons and the tab gesture are turned off while the
			// lottery is opened from the defeat screen.
			panel.addScoreBtn.CachedGo.SetActive(false);
			panel.addGoldBtn.CachedGo.SetActive(false);
			panel.funcTab.toggleGesture = false;
			panel.isHideJump = true;	// jump is disable.
		});
	}

	private void onBtnCloseClicked(NGUIExtraControl sender)
	{
		Util.nguiExtraMan.destroyWidget(this);
	}
}
