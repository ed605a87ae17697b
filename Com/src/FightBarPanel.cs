/*
 * Drives the battle HUD: wave and round labels, up to five skill buttons bound to the local
 * player's units, the auto-fight and fast-forward toggles, the continue button, a boss HP bar and
 * two log lists. The fight scene fills the slots through setSelfUnits and then calls the refresh
 * methods as MP, buffs and skill casting change. showSkills switches between the in-round layout
 * and the paused layout, which shows the continue button. A skill click flags a unit to cast its
 * special skill and moves it to the head of the round queue. fixedUpdate repeats those clicks when
 * auto-fight is on and counts down to an automatic continue while the scene is paused, and several
 * methods set Time.timeScale to 1 or the fast-forward scale.
 */
using UnityEngine;
using System;
using Fenbemex.ExMethod.IOSSafeLinq;
using MoeOfLegends;

public sealed class FightBarPanel : NGUIExtraWidget
{
	#region Field
	/// <summary>
	/// Time scale applied while fast-forward is on; the button label is formatted from it, so 2
	/// shows as X2.
	/// </summary>
	public const float FAST_FORWARD_TIME_SCALE = 2f;
	/// <summary>
	/// Number of skill button slots; selfUnits, tweenMPs and fightUnitBtns are indexed in parallel
	/// by slot.
	/// </summary>
	private const int NUM_OF_UNITS = 5;
	
	/// <summary>
	/// Per-slot button state serialized with the panel; prepareSkillCode is non-zero from a click
	/// until the cast is cleared or the skills are hidden, and while it is non-zero the MP refresh
	/// keeps the button disabled.
	/// </summary>
	[Serializable]
	public sealed class FightUnitButton
	{
		public NGUIExtraIconButton skillBtn;
		public GameObject skillFXGo;
		public int prepareSkillCode = 0;
	}
	
	public UILabel waveLab;
	
	public UILabel roundLab;
	
	public FightUnitButton[] fightUnitBtns;
	
	public NGUIExtraButton autoFightBtn;
	
	public UIToggle autoFightTog;
	
	public NGUIExtraButton fastForwardBtn;
	
	public NGUIExtraButton continueBtn;
	
	public NGUIExtraButton restrictionBtn;
	
	public UIToggle fastForwardTog;
	
	public UILabel bossHPLab;
	
	public UISprite bossIconSpr;
	
	public UILabel bossNameLab;
	
	public UISlider bossHPSld;
	
	public UILabel petTxtTemplate;

	public AudioClip[] killAudios;
	
	public AudioClip wave2KillAudio;
	
	public AudioClip wave3KillAudio;
	
	/// <summary>
	/// Index into killAudios for the next ordinary kill sound; it stops at the last clip and is set
	/// back to 0 when the panel is shown.
	/// </summary>
	private int numOfKills = 0;
	
	private UITweener[] showLeftTweens;
	
	private UITweener[] showRightTweens;
	
	private UITweener[] showTopTweens;
	
	private UITweener[] logShowTweens;
	
	private UITweener bossShowTween;
	
	private UITweener continueTween;
	
	private UITweener skillsTween;

	private bool isShow = false;
	
	private bool isFighting = false;
	
	private FightBarLogItem petLogItem;

	private FightBarLogItem equipLogItem;

	/// <summary>
	/// Real-time moment at which fixedUpdate presses continue by itself; float.MaxValue means no
	/// countdown is pending.
	/// </summary>
	private float autoContinueTime = float.MaxValue;

	/// <summary>
	/// Slot-to-unit map filled by setSelfUnits; null slots have their buttons hidden and are
	/// skipped by the refresh loops.
	/// </summary>
	public readonly FightUnit2[] selfUnits = new FightUnit2[FightBarPanel.NUM_OF_UNITS];

	/// <summary>
	/// Running fill tween per slot, completed and destroyed before a new one starts so two tweens
	/// never drive the same fill at once.
	/// </summary>
	public readonly GoTween[] tweenMPs = new GoTween[FightBarPanel.NUM_OF_UNITS];
	#endregion

	#region Method
	/// <summary>
	/// Hiding rewinds the boss, skill and continue tweens and restores normal speed even if the
	/// panel was already hidden, while the side panel tweens only replay when the visible state
	/// actually flips. On a real show the kill sound sequence and both logs restart.
	/// </summary>
	public void show(bool isShow)
	{
		if (!isShow)
		{
			bossShowTween.Play(false);
			skillsTween.PlayReverse();
			continueTween.PlayReverse();
			Time.timeScale = 1f;
		}
			
		if (this.isShow != isShow)
		{
			if (showRightTweens != null)
			{
				for (int i = 0; i < showRightTweens.Length; i++)
					showRightTweens[i].Play(isShow);
			}
			
			if (showTopTweens != null)
			{
				for (int i = 0; i < showTopTweens.Length; i++)
					showTopTweens[i].Play(isShow);
			}
			
			if (logShowTweens != null)
			{
				for (int i = 0; i < logShowTweens.Length; i++)
					logShowTweens[i].Play(isShow);
			}
			
			this.isShow = isShow;
			
			if (this.isShow)
			{
				numOfKills = 0;
				petLogItem.start();
				equipLogItem.start();
				
				autoFightBtn.CachedGo.SetActive(true);
				fastForwardBtn.CachedGo.SetActive(true);
				
				// Puts each skill button's overlay sprite at index 3 back at its local origin
				// before the round starts.
				for (int i = 0; i < fightUnitBtns.Length; i++)
					fightUnitBtns[i].skillBtn.overLayers[3].spr.cachedTransform.localPosition = Vector3.zero;
			}
		}
			
		showChildren(isShow, 0.6f);

		if (isShow)
		{
			// The toggles are set from settingMan every time the panel is shown, so the saved auto
			// and fast-forward choices are restored at each fight.
			fastForwardTog.value = Util.settingMan.enableFightForward;
			autoFightTog.value = Util.settingMan.enableFightAuto;
		}
	}
	
	/// <summary>
	/// Activates or deactivates every direct child to match isShow.
	/// </summary>
	private void onShowChanged()
	{
		for (int i = 0, endI = CachedTr.childCount; i < endI; i++)
			CachedTr.GetChild(i).gameObject.SetActive(isShow);
	}

	/// <summary>
	/// Only reveals logs, gated by hero level: the pet log from level 8 and the equip log from
	/// level 20; passing false changes nothing.
	/// </summary>
	public void showLogs(bool isShow)
	{
		if (isShow)
		{
			petLogItem.gameObject.SetActive(Util.gameMan.hero.level >= 8);
			equipLogItem.gameObject.SetActive(Util.gameMan.hero.level >= 20);
		}
	}
	
	public bool IsShow
	{
		get
		{
			return isShow;
		}
	}
	
	public bool IsFighting
	{
		get
		{
			return isFighting;
		}
		set
		{
			isFighting = value;
		}
	}

	/// <summary>
	/// Clears per-fight state; float.MaxValue cancels any pending auto-continue. initialize also
	/// ends by calling this.
	/// </summary>
	public void reset()
	{
		waveLab.text = string.Empty;
		roundLab.text = string.Empty;
		
		equipLogItem.reset();
		petLogItem.reset();
		
		autoContinueTime = float.MaxValue;
		Time.timeScale = 1f;
	}
	
	/// <summary>
	/// True enters the round: skill bar in, continue button out, speed taken from the fast-forward
	/// toggle. False enters the pause between rounds: every filled slot has its queued skill
	/// cancelled, the continue button appears, speed drops to 1 and fast-forward is hidden.
	/// </summary>
	public void showSkills(bool isShow)
	{
		if (isShow)
		{
			skillsTween.PlayForward();
			continueTween.PlayReverse();
			
			if (fastForwardTog.value)
				Time.timeScale = FAST_FORWARD_TIME_SCALE;
			else
				Time.timeScale = 1f;
			
			fastForwardBtn.CachedGo.SetActive(true);
		}
		else
		{
			for (int i = 0; i < selfUnits.Length; i++)
			{
				FightUnit2 selfUnit = selfUnits[i];
				if (selfUnit != null)
				{
					fightUnitBtns[i].prepareSkillCode = 0;
					fightUnitBtns[i].skillBtn.showOverlayer(NGUIExtraControl.OverLayer.CD_PIC, false);
					UITweener[] tweens = fightUnitBtns[i].skillBtn.overLayers[3].spr.GetComponents<UITweener>();
					for (int j = 0; j < tweens.Length; j++)
						tweens[j].PlayReverse();
					selfUnit.IsNeedCastSpecialSkill = false;
				}
			}
			skillsTween.PlayReverse();
			continueTween.PlayForward();
			
			Time.timeScale = 1f;
			fastForwardBtn.CachedGo.SetActive(false);
			
			// realtimeSinceStartup is unaffected by timeScale, so the countdown is ten seconds of
			// wall time.
			if (Util.settingMan.enableFightAuto)
				autoContinueTime = Time.realtimeSinceStartup + 10f;
			// The restriction help button is shown from hero level 6.
			restrictionBtn.CachedGo.SetActive(Util.gameMan.hero.level >= 6);
		}
	}
	
	/// <summary>
	/// Each left panel tween is rewound before playing, so it runs its full animation in the
	/// requested direction even if it was interrupted.
	/// </summary>
	public void showController(bool isShow)
	{
		if (showLeftTweens != null)
		{
			for (int i = 0; i < showLeftTweens.Length; i++)
			{
				showLeftTweens[i].ResetToBeginning();
				showLeftTweens[i].Play(isShow);
			}
		}
	}
	
	public void showBossBar(MobHeroConf.Info mobHeroInfo, long HP, long maxHP)
	{
		bossNameLab.text = mobHeroInfo.name;
		// The icon atlas is loaded by bundle path, with the asset name being the file name minus
		// .unity3d; the user data hands bossIconSpr and the sprite name to Util.onUISpriteLoaded.
		Util.resMan.loadResource("prefabs/icons/" + mobHeroInfo.iconFilename,
		                         mobHeroInfo.iconFilename.Replace(".unity3d", string.Empty),
		                         typeof(UIAtlas),
		                         0,
		                         new ResourceMan.LoadingCallback(Util.onUISpriteLoaded),
		                         new Util.UISpriteLoadedUserData(bossIconSpr, mobHeroInfo.iconSpriteName),
		                         "Icon");

		updateBossHP(HP, maxHP);
		
		bossShowTween.Play(true);
	}
	
	/// <summary>
	/// The label shows the raw numbers and the slider gets the ratio; for example 750 of 1000 gives
	/// 0.75.
	/// </summary>
	public void updateBossHP(long HP, long maxHP)
	{
		bossHPLab.text = string.Format("{0}/{1}", HP, maxHP);
		bossHPSld.value = (float)HP / (float)maxHP;
	}

	/// <summary>
	/// The second and third waves (BlueTeamWaveIndex 1 or 2) have their own clip; otherwise kills
	/// step through killAudios, so with three clips the fourth and later kills keep replaying the
	/// third until show resets the counter.
	/// </summary>
	public void playKillAudio()
	{
		FightScene2 fightScene = Util.sceneMan.CurrentScenes[0].scene as FightScene2;
		if (fightScene != null && fightScene.BlueTeamWaveIndex == 1)
		{
			NGUITools.PlaySound(this.wave2KillAudio);
			return;
		}
		else if (fightScene != null && fightScene.BlueTeamWaveIndex == 2)
		{
			NGUITools.PlaySound(this.wave3KillAudio);
			return;
		}
		else
		{
			NGUITools.PlaySound(this.killAudios[this.numOfKills]);
			if (this.numOfKills < this.killAudios.Length - 1)
				this.numOfKills++;
			return;
		}
	}

	public void addEquipInfoLogs(string[] logArr)
	{
		equipLogItem.addInfoLog(logArr);
	}
	
	public void addEquipInfoLog(string log)
	{
		equipLogItem.addInfoLog(log);
	}
		
	public void addPetInfoLog(string log)
	{
		petLogItem.addInfoLog(log);
	}

	public void addPetInfoLogs(string[] logArr)
	{
		petLogItem.addInfoLog(logArr);
	}

	/// <summary>
	/// Puts a placeholder line into whichever log received no entries, so neither list is left
	/// blank.
	/// </summary>
	public void detectionLogs()
	{
		if (equipLogItem.isEmpty)
			equipLogItem.addInfoLog(Util._("Did not package effect"));

		if (petLogItem.isEmpty)
			petLogItem.addInfoLog(Util._("Did not combo effect"));
	}

	/// <summary>
	/// Copies up to five units from row selfTeamWaveIndex of the team grid, skipping empty cells,
	/// summoned units and units owned by another player, and packs them from slot 0. Each filled
	/// slot gets its unit icon, special skill icon, quality colour and the MP and skill overlays;
	/// unfilled buttons are hidden.
	/// </summary>
	public void setSelfUnits(int selfTeamWaveIndex, FightUnit2[,] selfTeam)
	{
		// Clearing first keeps units from an earlier wave out of slots the new row does not fill.
		Array.Clear(selfUnits, 0, selfUnits.Length);
		// Stops at the end of the row or once five units are taken; a row of six with one summon
		// fills slots 0 to 4.
		for (int i = 0, unitArrIdx = 0; i < selfTeam.GetLength(1) && unitArrIdx < NUM_OF_UNITS; i++)
		{
			FightUnit2 playerUnit = selfTeam[selfTeamWaveIndex, i];
			if (playerUnit != null && !playerUnit.IsSummoned
				&& OtherExMethod.Compare(Util.gameMan.player.id, playerUnit.FighterInfo.PlayerId))
			{
				selfUnits[unitArrIdx++] = playerUnit;
			}
		}
					
		for (int i = 0; i < selfUnits.Length; i++)
		{
			FightUnit2 selfUnit = selfUnits[i];
			NGUIExtraIconButton btn = fightUnitBtns[i].skillBtn;
			if (selfUnit != null)
			{
				btn.CachedGo.SetActive(true);
				Util.resMan.loadResource("prefabs/icons/" + selfUnit.InvBaseInfo.iconFileName,
				                         selfUnit.InvBaseInfo.iconFileName.Replace(".unity3d", string.Empty),
				                         typeof(UIAtlas),
				                         0,
				                         new ResourceMan.LoadingCallback(Util.onUISpriteLoaded),
				                         new Util.UISpriteLoadedUserData(btn.contentSpr, selfUnit.InvBaseInfo.iconSpriteName),
				                         "Icon");
				
				Util.resMan.loadResource("prefabs/icons/" + selfUnit.SpecialSkillActInfo.iconFileName,
				                         selfUnit.SpecialSkillActInfo.iconFileName.Replace(".unity3d", string.Empty),
				                         typeof(UIAtlas),
				                         0,
				                         new ResourceMan.LoadingCallback(Util.onUISpriteLoaded),
				                         new Util.UISpriteLoadedUserData(btn.overLayers[3].spr, selfUnit.SpecialSkillActInfo.iconSpriteName),
				                         "Icon");

				btn.backgroundSpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)selfUnit.InvBaseInfo.quality);
				btn.showOverlayer(NGUIExtraControl.OverLayer.MP_BAR, true);
				btn.showOverlayer(NGUIExtraControl.OverLayer.SKILL_PIC, true);
			}
			else
			{
				btn.CachedGo.SetActive(false);
			}
		}
		
		// Calling both refreshes with no argument updates every filled slot.
		refreshSelfUnitMPBars();
		refreshSelfUnitBuffIcons();
	}
	
	/// <summary>
	/// A null argument refreshes all slots, otherwise only the matching unit. Besides animating the
	/// MP fill, it marks dead units and decides whether the skill button is enabled.
	/// </summary>
	public void refreshSelfUnitMPBars(FightUnit2 specifiedUnit = null)
	{
		for (int i = 0; i < selfUnits.Length; i++)
		{
			FightUnit2 selfUnit = selfUnits[i];
			if (selfUnit != null)
			{
				if (specifiedUnit == null || selfUnit == specifiedUnit)
				{
					NGUIExtraIconButton btn = fightUnitBtns[i].skillBtn;
					float newMP = (float)selfUnit.MP / (float)selfUnit.MaxMP;
					// A new tween starts only when the fill actually differs, so repeated calls
					// with unchanged MP do not restart the animation.
					if (Mathf.Abs(btn.overLayers[1].spr.fillAmount - newMP) > float.Epsilon)
					{
						if (tweenMPs[i] != null)
						{
							tweenMPs[i].complete();
							tweenMPs[i].destroy();
						}
						
						// 0.2-second QuadOut tween of fillAmount; MP 30 of 120 moves the bar to
						// 0.25.
						tweenMPs[i] = Go.to(btn.overLayers[1].spr, 0.2f, new GoTweenConfig()
						                    .floatProp("fillAmount", newMP)
						                    .setEaseType(GoEaseType.QuadOut)
						                    .setIterations(1)
						                    );
					}
					
					if (selfUnit.HP <= 0)
					{
						// A dead unit's icon is swapped for a sprite from the background's atlas,
						// and the background turns grey.
						btn.contentSpr.atlas = btn.backgroundSpr.atlas;
						btn.contentSpr.spriteName = "ui_sprscale_siwang";
						btn.backgroundSpr.color = Color.gray;
					}
					
					bool canCastSpecialSkill = true;
					// The comparison negates changeMP, treating it as a negative cost: with
					// changeMP -50 the unit needs at least 50 MP. Stun, silence or an already
					// queued cast also disable the button and its effect.
					if (selfUnit.MP < -selfUnit.SpecialSkillActInfo.changeMP
					    || selfUnit.BuffMan.hasBuffByType(FightEffect.BuffType.SELF_STUN)
					    || selfUnit.BuffMan.hasBuffByType(FightEffect.BuffType.SELF_SILENCE)
					    || fightUnitBtns[i].prepareSkillCode != 0
					    )
					{
						canCastSpecialSkill = false;
					}
					btn.Enable = canCastSpecialSkill;
					fightUnitBtns[i].skillFXGo.SetActive(canCastSpecialSkill);
					// Below hero level 6 the CD overlay is shown whenever the skill is ready.
					if (Util.gameMan.hero.level < 6)
						btn.showOverlayer(NGUIExtraControl.OverLayer.CD_PIC, canCastSpecialSkill);
				}
			}
		}
	}

	/// <summary>
	/// Stun wins over silence when a unit has both; the status icon lives in overlay 0.
	/// </summary>
	public void refreshSelfUnitBuffIcons(FightUnit2 specifiedUnit = null)
	{
		for (int i = 0; i < selfUnits.Length; i++)
		{
			FightUnit2 selfUnit = selfUnits[i];
			if (selfUnit != null)
			{
				if (specifiedUnit == null || selfUnit == specifiedUnit)
				{
					NGUIExtraIconButton btn = fightUnitBtns[i].skillBtn;
					if (selfUnit.BuffMan.hasBuffByType(FightEffect.BuffType.SELF_STUN))
					{
						btn.showOverlayer(NGUIExtraControl.OverLayer.ICON, true);
						btn.overLayers[0].spr.spriteName = "ui_spr_xuanyun";
					}
					else if (selfUnit.BuffMan.hasBuffByType(FightEffect.BuffType.SELF_SILENCE))
					{
						btn.showOverlayer(NGUIExtraControl.OverLayer.ICON, true);
						btn.overLayers[0].spr.spriteName = "ui_spr_xuruo";
					}
					else
					{
						btn.showOverlayer(NGUIExtraControl.OverLayer.ICON, false);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// skillCode 0 clears any queued skill for the unit, otherwise only a matching queued code is
	/// cleared, so an unrelated skill leaves the queued one alone. The time scale is then restored
	/// from the fast-forward toggle.
	/// </summary>
	public void refreshSelfUnitSkillCasting(FightUnit2 specifiedUnit, int skillCode)
	{
		for (int i = 0; i < selfUnits.Length; i++)
		{
			FightUnit2 selfUnit = selfUnits[i];
			if (selfUnit != null)
			{
				if (specifiedUnit != null && selfUnit == specifiedUnit)
				{
					if (skillCode == 0 || fightUnitBtns[i].prepareSkillCode == skillCode)
					{
						fightUnitBtns[i].prepareSkillCode = 0;
						UITweener[] tweens = fightUnitBtns[i].skillBtn.overLayers[3].spr.GetComponents<UITweener>();
						for (int j = 0; j < tweens.Length; j++)
							tweens[j].PlayReverse();
						selfUnit.IsNeedCastSpecialSkill = false;
					}
				}
			}
		}
		
		if (fastForwardTog.value)
			Time.timeScale = FAST_FORWARD_TIME_SCALE;
		else
			Time.timeScale = 1f;
	}
	#endregion

	#region Override
	/// <summary>
	/// Registers this as the single global fight bar and throws if one is already registered.
	/// References set in the inspector are kept, and any left null are found by child name.
	/// Callbacks are then attached to every button and toggle.
	/// </summary>
	protected override void initialize()
	{
		base.initialize();
		
		if (Util.gameMan.fightBarPanel != null)
			throw new InvalidOperationException("At the same time there is only one fight bar panel.");
		Util.gameMan.fightBarPanel = this;
		
		Transform tempTr = getChildControl<Transform>("panel_left");
		if (tempTr != null)
			showLeftTweens = tempTr.GetComponents<UITweener>();
		
		tempTr = getChildControl<Transform>("panel_right");
		if (tempTr != null)
			showRightTweens = tempTr.GetComponents<UITweener>();
		
		tempTr = getChildControl<Transform>("panel_top");
		if (tempTr != null)
			showTopTweens = tempTr.GetComponents<UITweener>();

		tempTr = getChildControl<Transform>("log_panel");
		if (tempTr != null)
			logShowTweens = tempTr.GetComponents<UITweener>();
		
		if (waveLab == null)
			waveLab = getChildControl<UILabel>("lab_wave");
		
		if (roundLab == null)
			roundLab = getChildControl<UILabel>("lab_round");
		
		// A missing or short array is rebuilt with empty entries, which the next loop fills from
		// children btn_skill_0 to btn_skill_4.
		if (fightUnitBtns == null || fightUnitBtns.Length < NUM_OF_UNITS)
		{
			fightUnitBtns = new FightUnitButton[NUM_OF_UNITS];
			for (int i = 0; i < fightUnitBtns.Length; i++)
				fightUnitBtns[i] = new FightUnitButton();
		}
		
		for (int i = 0; i < fightUnitBtns.Length; i++)
		{
			if (fightUnitBtns[i].skillBtn == null)
				fightUnitBtns[i].skillBtn = getChildControl<NGUIExtraIconButton>(string.Format("btn_skill_{0}", i));

			fightUnitBtns[i].skillBtn.clickCallbacks.Add(onBtnSkillClicked);

			if (fightUnitBtns[i].skillFXGo == null)
				fightUnitBtns[i].skillFXGo = Util.getChildBone(fightUnitBtns[i].skillBtn.CachedTr, "fx_ui_anniu_0").gameObject;
		}
		
		// The skill bar tween is taken from the parent of the first skill button.
		skillsTween = fightUnitBtns[0].skillBtn.transform.parent.GetComponent<UITweener>();
		
		if (autoFightBtn == null)
			autoFightBtn = getChildControl<NGUIExtraButton>("tog_auto");
		autoFightBtn.stateChangeCallbacks.Add(onBtnAutoFightStateChanged);
		// Both toggles are always read from their button objects, replacing any inspector
		// assignment.
		autoFightTog = autoFightBtn.GetComponent<UIToggle>();
		
		if (fastForwardBtn == null)
			fastForwardBtn = getChildControl<NGUIExtraButton>("tog_fast_forward");
		fastForwardBtn.stateChangeCallbacks.Add(onBtnFastForwardStateChanged);
		fastForwardTog = fastForwardBtn.GetComponent<UIToggle>();
		
		if (continueBtn == null)
			continueBtn = getChildControl<NGUIExtraButton>("btn_continue");
		continueBtn.clickCallbacks.Add(onBtnContinueClicked);
		continueTween = continueBtn.transform.parent.GetComponent<UITweener>();
		
		if (restrictionBtn == null)
			restrictionBtn = getChildControl<NGUIExtraButton>("btn_restriction");
		restrictionBtn.clickCallbacks.Add(onBtnRestrictionClicked);

		if (equipLogItem == null)
			equipLogItem = getChildControl<FightBarLogItem>("equip_log");

		if (petLogItem == null)
			petLogItem = getChildControl<FightBarLogItem>("pet_log");

		// Boss bar parts are searched for only under boss_bar; without it they stay as assigned.
		tempTr = getChildControl<Transform>("boss_bar");
		if (tempTr != null)
		{
			bossShowTween = tempTr.GetComponent<UITweener>();

			if (bossHPLab == null)
				bossHPLab = getChildControl<UILabel>("lab_hp", 0, tempTr);
			
			if (bossIconSpr == null)
				bossIconSpr = getChildControl<UISprite>("spr_icon", 0, tempTr);
			
			if (bossNameLab == null)
				bossNameLab = getChildControl<UILabel>("lab_name", 0, tempTr);

			if (bossHPSld == null)
				bossHPSld = getChildControl<UISlider>("sld_hp", 0, tempTr);
		}

		reset();
	}
	
	/// <summary>
	/// Starts with the children hidden, passing 0.1 instead of the 0.6 used by show.
	/// </summary>
	protected override void starting()
	{
		base.starting();
		showChildren(false, 0.1f);
	}

	/// <summary>
	/// Runs only with auto-fight on: presses each ready skill button whose unit's scene is not
	/// paused, then handles the automatic continue while the first slot's scene is paused.
	/// </summary>
	internal override void fixedUpdate()
	{
		base.fixedUpdate();

		if (Util.settingMan.enableFightAuto)
		{
			{
				// Set when any unit is formatting; that stops the countdown and resets the
				// continue label.
				bool isAnyUnitRequireFormat = false;
				for (int i = 0, endI = fightUnitBtns.Length; i < endI; i++)
				{
					if (selfUnits[i] != null && selfUnits[i].IsFormatting)
						isAnyUnitRequireFormat = true;
					if (selfUnits[i] != null && selfUnits[i].FightScene.State != FightScene2.FightState.PAUSING)
					{
						FightBarPanel.FightUnitButton fightUnitBtn = fightUnitBtns[i];
						// Only idle, enabled buttons are pressed, so a skill already queued is not
						// queued again.
						if (fightUnitBtn.prepareSkillCode == 0 && fightUnitBtn.skillBtn.Enable)
							onBtnSkillClicked(fightUnitBtn.skillBtn);
					}
				}
				
				// Only selfUnits[0] is read for the pause state; an empty slot 0 means no units are
				// assigned yet, since setSelfUnits fills slots from index 0 upward.
				if (selfUnits[0] != null && selfUnits[0].FightScene.State == FightScene2.FightState.PAUSING)
				{
					if (isAnyUnitRequireFormat)
					{
						autoContinueTime = float.MaxValue;
						continueBtn.textLab.text = Util._("Challenge");
					}
					else
					{
						if (autoContinueTime < Time.realtimeSinceStartup)
						{
							Util.gameMan.guide.completePlayerGuide(MOLGuide.CompletionType.UI_CLICK,
							                                       0, 0,
							                                       continueBtn.name,
							                                       "N/A",
							                                       false);
							onBtnContinueClicked(continueBtn);
							autoContinueTime = float.MaxValue;
						}
						
						// While a scene dialogue is open the deadline is pushed back by each
						// tick's deltaTime, roughly holding the countdown.
						if (SceneDialoguePanel.current != null)
							autoContinueTime += Time.deltaTime;

						float restTime = autoContinueTime - Time.realtimeSinceStartup;
						// The label shows remaining seconds only inside the ten-second window; 3.6
						// seconds left is formatted as (4s).
						if (restTime > float.Epsilon && restTime < 10f)
						{
							continueBtn.textLab.text = string.Format("{0}({1:0}s)", Util._("Challenge"), restTime);
							autoFightBtn.textLab.text = Util._("Suspended Countdown");
						}
					}
				}
			}
		}
	}
	#endregion

	#region Callback
	/// <summary>
	/// Finds the slot that sent the click, flags its unit to cast the special skill, moves it to
	/// the head of the round order, records the skill id as queued and plays the overlay tweens
	/// from the start. The MP refresh that follows disables the button because prepareSkillCode is
	/// now non-zero.
	/// </summary>
	private void onBtnSkillClicked(NGUIExtraControl sender)
	{
		for (int i = 0; i < fightUnitBtns.Length; i++)
		{
			if (sender.Equals(fightUnitBtns[i].skillBtn))
			{
				selfUnits[i].IsNeedCastSpecialSkill = true;
				selfUnits[i].FightScene.RoundMan.addToHead(selfUnits[i]);
				fightUnitBtns[i].prepareSkillCode = selfUnits[i].SpecialSkillActInfo.id;
				UITweener[] tweens = fightUnitBtns[i].skillBtn.overLayers[3].spr.GetComponents<UITweener>();
				for (int j = 0; j < tweens.Length; j++)
				{
					tweens[j].ResetToBeginning();
					tweens[j].PlayForward();
				}
				refreshSelfUnitMPBars(selfUnits[i]);
			}
		}
	}
	
	/// <summary>
	/// Does nothing while any unit is formatting. Otherwise it resumes a paused fight scene and
	/// restores the auto or manual label, which fixedUpdate may have replaced with countdown text.
	/// </summary>
	private void onBtnContinueClicked(NGUIExtraControl sender)
	{
		bool isAnyUnitRequireFormat = SafeLinq.Any(selfUnits, selfUnit =>
		                               {
											return selfUnit != null && selfUnit.IsFormatting;
		                               });
		if (isAnyUnitRequireFormat)
			return;
		
		FightScene2 fightScene = Util.sceneMan.CurrentScenes[0].scene as FightScene2;
		if (fightScene != null && fightScene.State == FightScene2.FightState.PAUSING)
			fightScene.beginFight();

		if (autoFightTog.value)
			autoFightBtn.textLab.text = Util._("Auto");
		else
			autoFightBtn.textLab.text = Util._("Manual");
	}
	
	private void onBtnRestrictionClicked(NGUIExtraControl sender)
	{
		Util.nguiExtraMan.showWidget("UI/panel_help", "panel_help", null);
	}

	/// <summary>
	/// Switching auto-fight on below level 10 shows a notice and turns the toggle back off without
	/// changing the setting.
	/// </summary>
	private void onBtnAutoFightStateChanged(NGUIExtraControl sender, bool state)
	{
		if (Util.gameMan.hero.level < 10 && state == true)
		{
			Util.nguiExtraMan.uiNotice.showNotice(string.Format(Util._("Require Role Level: {0}"), 10),
			                                      Color.clear, Color.clear);
			this.autoFightTog.value = false;
			return;
		}
		else
		{
			Util.settingMan.enableFightAuto = state;

			if (state)
				autoFightBtn.textLab.text = Util._("Auto");
			else
			{
				autoFightBtn.textLab.text = Util._("Manual");
				continueBtn.textLab.text = Util._("Challenge");
			}
		}
	}
	
	/// <summary>
	/// Fast-forward needs level 5. The setting is saved even outside a fight, but speed and label
	/// change only while IsFighting is true.
	/// </summary>
	private void onBtnFastForwardStateChanged(NGUIExtraControl sender, bool state)
	{
		if (Util.gameMan.hero.level < 5 && state == true)
		{
			Util.nguiExtraMan.uiNotice.showNotice(string.Format(Util._("Require Role Level: {0}"), 5),
			                                      Color.clear, Color.clear);
			this.fastForwardTog.value = false;
			return;
		}
		Util.settingMan.enableFightForward = state;

		if (!IsFighting)
			return;
		
		if (state)
		{
			fastForwardBtn.textLab.text = string.Format("X{0:0}", FAST_FORWARD_TIME_SCALE);
			Time.timeScale = FAST_FORWARD_TIME_SCALE;
		}
		else
		{
			fastForwardBtn.textLab.text = "X1";
			Time.timeScale = 1f;
		}
	}
	#endregion
}
