/*
 * Hosts the hero panel: a pet icon list, an attribute display and an equipment display, with five
 * tabbed sub-panels for level-up, upgrade, formation, skill and map. `initialize` builds the slide
 * animator (`ferry`), the `SingleSelection` that shows one sub-panel at a time, the upgrade-effect
 * `EventFlow` and the tab handler. `setup`, `setupFormationType`, `selectionHeroIcon` and
 * `addToHideList` store state that `starting` reads. Tab changes load a sub-panel on demand if
 * needed, then slide it in, and `fixedUpdate` drives both the slide and the effect sequence. While
 * the panel is open, the parent widget and the listed objects are hidden, and `closing` restores
 * them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using MoeOfLegends;
using Org.ValvoLix.Roc;
using Fenbemex.ExMethod;
using Fenbemex.ExMethod.Collection;
using Fenbemex.ExMethod.IOSSafeLinq;

/// <summary>
/// 英雄面板
/// </summary>
public sealed class PetPanel2 : NGUIExtraWidget
{
  /// <summary>
  /// Blocks input during a tab slide: the ferry's fade step turns it on and its show-over step
  /// turns it off again.
  /// </summary>
  public GameObject disablePanelGO;
  public GameObject upgradeFxGobj;
  public GameObject upLevelSmallFxGobj;
  public GameObject upLevelFxGobj;
  public NGUIExtraButton closeBtn;
  public NGUIExtraTab funcTab;
  public GameObject midSelectedGobj;
  public AttributeDisplaySubPanel attrDisplaySubPanel;
  public GameObject equipmentSubPanelCreatePoint;
  public EquipmentSubPanel equipmentSubPanelTempalate;
  [HideInInspector]
  public EquipmentSubPanel equipmentSubPanel;
  public GameObject groupSubPanelGobj;
  public PetIconChoosePanel iconChoosePanel;
  /// <summary>
  /// Created in `initialize` and advanced only from `fixedUpdate`; while it is not idle, tab
  /// changes are ignored.
  /// </summary>
  private HovSliderFerry ferry;
  public DynamicLoaderWidget petLevelupSubPanel;
  public DynamicLoaderWidget petUpgradeSubPanel;
  public DynamicLoaderWidget formationPanel;
  public DynamicLoaderWidget skillPanel;
  public DynamicLoaderWidget petMapSubPanel;

  /// <summary>
  /// Holds the five sub-panel roots added in `initialize`; `choose` shows one and runs the prepared
  /// and fade callbacks registered for them.
  /// </summary>
  private SingleSelection singleSelection;
  /// <summary>
  /// Lets `onIconChooseBtnClicked` skip the refresh when the pet clicked is the one already shown.
  /// </summary>
  private PID lastSelectedPID;
  /// <summary>
  /// Each entry pairs an object with its `activeSelf` at the time it was added; `starting` hides
  /// them all and `closing` puts each back to that state.
  /// </summary>
  private List<Tuple<GameObject, bool>> hideList = new List<Tuple<GameObject, bool>>();
  private NGUIExtraWidget parentWidget = null;
  private EventFlow upEventFlow;
  /// <summary>
  /// Set by the level-up and upgrade callbacks, read by `playUpgradeFx`, then cleared by the fourth
  /// step of `upEventFlow`.
  /// </summary>
  private bool isUpComplete = false;
  private bool uplevelOrUpgrade = false; // false upgrade, true uplevel
  private Action onCloseCallback;
  /// <summary>
  /// Set only by `setup`. When true, `starting` does not pick the level-up panel, and only the tab
  /// `specialSetupInx` is acted on; it is placed directly with no slide.
  /// </summary>
  private bool specialSetup = false;
  private bool isInited = false;
  private int specialSetupInx;
  private PID defaultSelectHero = null;
  /// <summary>
  /// Passed to `iconChoosePanel.init` in `starting` and to `FormationPanel.setup` when the
  /// formation tab is prepared.
  /// </summary>
  private int formationType;

  /// <summary>
  /// Tab indices follow the switch in `onBtnFunctionTabChanged`: 0 level-up, 1 upgrade, 2
  /// formation, 3 skill, 4 map. `SelectedIndex` is set last, so `specialSetup` and
  /// `specialSetupInx` are already in place when the tab handler sees the change.
  /// </summary>
  public void setup(int tabInx, bool hideOther = true, NGUIExtraWidget parent = null)
  {
    specialSetup = true;
    specialSetupInx = tabInx;
    disablePanelGO.gameObject.SetActive(false);

    // With `hideOther`, only the chosen tab stays visible in the tab bar.
    if (hideOther) {
      funcTab.soloDisplay(tabInx);
    }

    // For the skill tab, the equipment display's light is turned off.
    if (tabInx == 3)
    {
      equipmentSubPanel.toggleLight(false);
    }

    funcTab.SelectedIndex = tabInx;
    this.parentWidget = parent;
  }

  public void setupFormationType(int formationType)
  {
    this.formationType = formationType;
  }

  /// <summary>
  /// Shows the mark sprite on the level-up tab (0) and the skill tab (3) according to the stored
  /// tip flags; it runs each time `starting` runs.
  /// </summary>
  public void detectionTabTips()
  {
    UISprite spr = funcTab.tabs[0].transform.FindAllChild<UISprite>("spr_mark");
    spr.cachedGameObject.SetActive(MOLStorage.isShowPetLevelupTip());
    spr = funcTab.tabs[3].transform.FindAllChild<UISprite>("spr_mark");
    spr.cachedGameObject.SetActive(MOLStorage.isShowPetSkillTip());
  }

  /// <summary>
  /// A pet counts as unavailable when its HP is 0 or below; for example, HP 0 is included and HP 1
  /// is not. The formation panel gets the list at once, and the icons are marked after 0.1 seconds.
  /// `formationPanel.Instance` must already exist.
  /// </summary>
  public void setRuinPetInfo(List<RuinPetInfo> ruinPetInfo)
  {
    List<PID> unavailablePets = new List<PID>();
    for (int i = 0; i < ruinPetInfo.Count; ++i)
    {
      if (ruinPetInfo[i].HP <= 0)
      {
        unavailablePets.Add(ruinPetInfo[i].Id);
      }
    }

    this.DelayInvoke(() => { disableDragIcon(unavailablePets.ToArray()); }, .1f);
    this.formationPanel.Instance.GetComponent<FormationPanel>().setUnavailablePets(unavailablePets.ToArray());
  }

  /// <summary>
  /// Pets already placed in any mine formation are marked unavailable, both in the formation panel
  /// and in the icon list.
  /// </summary>
  public void openMineFormationMode(Action onClickStarWarAct)
  {
    PID[] pids = getMinePetInfo();
    this.formationPanel.Instance.GetComponent<FormationPanel>().setUnavailablePets(pids);
    this.formationPanel.Instance.GetComponent<FormationPanel>().openMineFormationMode(onClickStarWarAct);
    this.DelayInvoke(() => { disableDragIcon(pids); }, .1f);
  }

  public void setCloseCallback(Action callback)
  {
    onCloseCallback = callback;
  }

  /// <summary>
  /// Walks every mine the player holds and skips mines with no slot list, null slots and empty
  /// slots. A pet placed in two mines appears twice in the result.
  /// </summary>
  public PID[] getMinePetInfo()
  {
    List<PID> pids = new List<PID>();
    foreach (var minfo in Util.gameMan.player.mines)
    {
      if (minfo.Value.Detail.FormationSlots == null)
        continue;
      for (int i = 0, imax = minfo.Value.Detail.FormationSlots.Count; i < imax; ++i)
      {
        AreaMineFormationSlot slot = minfo.Value.Detail.FormationSlots[i];
        if (slot == null)
          continue;
        if (slot.UnitId != null)
          pids.Add(slot.UnitId);
      }
    }
    
    return pids.ToArray();
  }

  /// <summary>
  /// Call this before `starting` runs, so that the object is hidden while the panel is open and
  /// restored to its recorded state afterwards.
  /// </summary>
  public void addToHideList(GameObject go)
  {
    hideList.Add(new Tuple<GameObject, bool>(go, go.activeSelf));
  }

  /// <summary>
  /// Read in `starting`: with null, the icon panel's default selection is used; otherwise the
  /// matching pet is looked up in storage and selected.
  /// </summary>
  public void selectionHeroIcon(PID pid)
  {
    defaultSelectHero = pid;
  }

  /// <summary>
  /// Builds the slide config for one tab. The map panel slides with a 0.7 interval and the others
  /// with 0.5. `playShowAni` is false until `isInited` is set one delayed call after `starting`, so
  /// the first tab appears without its show animation. Fade disables input and tab gestures;
  /// show-over enables them again.
  /// </summary>
  private HovSliderFerryConfig ferryAniConfig<T>(T target, Transform[] tfmArr, int dir)
  {
    return new HovSliderFerryConfig
    {
      interval = target.Equals(petMapSubPanel) ? 0.7f : 0.5f,
      tfmArr = tfmArr,
      dir = dir,
      playShowAni = isInited,
      playFadeAni = true,
      target = target,
      fade = () => { disablePanelGO.SetActive(true); funcTab.toggleGesture = false; },
      onFadeOver = () => { if (ferry.newFerryHashCode == petMapSubPanel.GetHashCode()) petMapSubPanel.Instance.GetComponent<PetMapSubPanel>().setup(this); },
      onShowOver = () => { disablePanelGO.SetActive(false); funcTab.toggleGesture = true; },
      show = () => {
        // After choosing the target, the NGUI panels of the visible sub-panels are invalidated
        // after 0.18 seconds so their clipped content rebuilds at the new position. The icon
        // scroll panel is invalidated a further 0.05 seconds later.
        singleSelection.choose(target);
        this.DelayInvoke(() => {
          this.DelayInvoke(() => 
          {
            this.iconChoosePanel.scrollPanel.GetComponent<UIPanel>().Invalidate(true);
          }, .05f);
          this.attrDisplaySubPanel.transform.FindAllChild<UIPanel>("top_content").Invalidate(true);
          // Each sub-panel is touched only if it has been created, because `Instance` is read
          // inside.
          if (petUpgradeSubPanel.isCreated) this.petUpgradeSubPanel.Instance.GetComponent<PetUpgradeSubPanel2>().petScrollView.GetComponent<UIPanel>().Invalidate(true);
          if (petMapSubPanel.isCreated) { this.petMapSubPanel.Instance.GetComponent<PetMapSubPanel>().scrollView.GetComponent<UIPanel>().Invalidate(true);
                                          this.petMapSubPanel.Instance.transform.FindAllChild<UIPanel>("state_sub_panel").Invalidate(true); }
          if (formationPanel.isCreated) this.formationPanel.Instance.transform.FindAllChild<UIPanel>("scroll_view").Invalidate(true);
        }, 0.18f);
      }
    };
  }

  /// <summary>
  /// The large effect objects are turned off every time the panel becomes active, so they only play
  /// again when `playUpgradeFx` turns them on.
  /// </summary>
  private void OnEnable() 
  {
    upLevelFxGobj.SetActive(false);
    upgradeFxGobj.SetActive(false);
  }

  /// <summary>
  /// Hides the parent widget and every hide-list entry, sets up the icon list with `formationType`,
  /// and hooks click and drag handlers before selecting the first pet.
  /// </summary>
  protected override void starting()
  {
    base.starting();

    detectionTabTips();

    if (this.parentWidget != null)
    {
      this.parentWidget.CachedGo.SetActive(false);
    }

    hideList.ForEach(m => m.Item1.gameObject.SetActive(false));

    iconChoosePanel.init(formationType);

    iconChoosePanel.onClickBtnCallback += onIconChooseBtnClicked;
    iconChoosePanel.onDragBtnCallback += onSlotBtnDragged;

    // In a normal open the level-up panel is shown at once; a special setup has already chosen its
    // tab through `setup`.
    if (!specialSetup)
    {
      singleSelection.choose(petLevelupSubPanel);
      petLevelupSubPanel.Instance.gameObject.SetActive(true);
    }

    // select default pet *begin*
    if (defaultSelectHero == null)
      iconChoosePanel.resetToDefaultSelected(true, true);
    else
      iconChoosePanel.select(OtherExMethod.findPetFromPID(Util.gameMan.storage, defaultSelectHero), true);
    // select default pet *end*

    this.DelayInvoke(() => { this.isInited = true; });
  }

  /// <summary>
  /// Reverses `starting`: it shows the parent widget again and restores each hidden object to its
  /// recorded state. The list is then cleared so a later open starts empty.
  /// </summary>
  internal override void closing()
  {
    if (this.parentWidget != null)
    {
      this.parentWidget.CachedGo.SetActive(true);
    }
    hideList.ForEach(m => m.Item1.gameObject.SetActive(m.Item2));
    this.hideList.Clear();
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
  /// The ferry and the effect flow advance only here, so slides and effects move at the fixed
  /// update rate.
  /// </summary>
  internal override void fixedUpdate()
  {
    base.fixedUpdate();

    this.upEventFlow.update();
    this.ferry.update();
  }

  /// <summary>
  /// First hides the death tip on every icon, then shows it and disables the button on icons whose
  /// `InventoryInfo` Id matches an unavailable PID. Icons whose user data is not an `InventoryInfo`
  /// fall back to false and stay enabled.
  /// </summary>
  private void disableDragIcon(PID[] unavailablePets)
  {
    iconChoosePanel.iconBtnList.ForEach(m => {
      this.getChildControl<UISprite>("spr_death_tip", 0, m.CachedTr).cachedGameObject.SetActive(false);
    });
    var disablePets = iconChoosePanel.iconBtnList.Where(m => m.UserDataTryAs<InventoryInfo, bool>((c) => 
    {
      return unavailablePets.Any(m2 => OtherExMethod.Compare(m2, c.Id));
    }, () => false));
    foreach (var btn in disablePets)
    {
      var spr = this.getChildControl<UISprite>("spr_death_tip", 0, btn.CachedTr);
      spr.cachedGameObject.SetActive(true);
      btn.Enable = false;
    }
  }

  private void onBtnFunctionTabChanged(NGUIExtraControl oldTab, NGUIExtraControl newTab) {
    // Tab clicks during a slide are dropped, so the tab bar and the visible panel can differ until
    // the next change.
    if (ferry == null || !ferry.isIdle)
      return;

    int oldTabInx = funcTab.getTabIndex(oldTab);
    int newTabInx = funcTab.getTabIndex(newTab);
    // Moving to a higher index slides with dir -1 and to a lower or equal one with +1; for
    // example, 0→2 gives -1 and 3→1 gives +1.
    int dir = newTabInx - oldTabInx > 0 ? -1 : 1;
    // Stops any running upgrade-effect sequence before the view moves.
    upEventFlow.reset();
    HovSliderFerryConfig config = new HovSliderFerryConfig();
    // In special mode only the tab set by `setup` is handled; all others return here.
    if (specialSetup && specialSetupInx != newTabInx)
      return;


    // The switch is keyed on the tab being entered.
    switch (newTabInx) {
    case 0:
      // Special mode places the panel at local x 4 and shows it directly instead of sliding.
      if (specialSetup) {
        petLevelupSubPanel.Instance.transform.localPosition = new Vector3(4, 0, 0);
        singleSelection.choose(petLevelupSubPanel);
      } else {
        // The icon list, the attribute panel and the new sub-panel all slide together.
        config = ferryAniConfig<DynamicLoaderWidget>(petLevelupSubPanel, new Transform[] {
          this.iconChoosePanel.transform,
          this.attrDisplaySubPanel.transform,
          petLevelupSubPanel.Instance.transform
        }, dir);
        ferry.start(config);
      }
      break;
    case 1:
      if (specialSetup) {
        petUpgradeSubPanel.Instance.transform.localPosition = new Vector3(4, 0, 0);
        singleSelection.choose(petUpgradeSubPanel);
      } else {
        // For panels loaded on demand, the load callback starts the slide once loading ends. If
        // the panel is already loaded, the slide starts at once, and `tryLoad` is still called
        // afterwards.
        petUpgradeSubPanel.onLoadedCallback = () => 
        { 
          config = ferryAniConfig<DynamicLoaderWidget>(petUpgradeSubPanel, new Transform[] {
            this.iconChoosePanel.transform,
            this.attrDisplaySubPanel.transform,
            petUpgradeSubPanel.Instance.transform
          }, dir);
          ferry.start(config);
        };
        if (petUpgradeSubPanel.isLoaded)
        {
          config = ferryAniConfig<DynamicLoaderWidget>(petUpgradeSubPanel, new Transform[] {
            this.iconChoosePanel.transform,
            this.attrDisplaySubPanel.transform,
            petUpgradeSubPanel.Instance.transform
          }, dir);
          ferry.start(config);
        }
        petUpgradeSubPanel.tryLoad();
      }
      break;
    case 2:
      if (specialSetup) {
        formationPanel.Instance.transform.localPosition = new Vector3(4, 0, 0);
        singleSelection.choose(formationPanel);
      } else {
        this.formationPanel.onLoadedCallback = () =>
        { 
          config = ferryAniConfig<DynamicLoaderWidget>(formationPanel, new Transform[] {
            this.iconChoosePanel.transform,
            this.attrDisplaySubPanel.transform,
            formationPanel.Instance.transform
          }, dir);
          ferry.start(config);
        };

        if (this.formationPanel.isLoaded)
        {
          config = ferryAniConfig<DynamicLoaderWidget>(formationPanel, new Transform[] {
            this.iconChoosePanel.transform,
            this.attrDisplaySubPanel.transform,
            formationPanel.Instance.transform
          }, dir);
          ferry.start(config);
        }

        this.formationPanel.tryLoad();
      }
      break;
    case 3:
      if (specialSetup) {
        skillPanel.Instance.transform.localPosition = new Vector3(4, 0, 0);
        singleSelection.choose(skillPanel);
      } else {
        this.skillPanel.onLoadedCallback = () => 
        { 
          config = ferryAniConfig<DynamicLoaderWidget>(skillPanel, new Transform[] {
            this.iconChoosePanel.transform,
            this.attrDisplaySubPanel.transform,
            skillPanel.Instance.transform
          }, dir);
          ferry.start(config);
        };

        if (this.skillPanel.isLoaded)
        {
          config = ferryAniConfig<DynamicLoaderWidget>(skillPanel, new Transform[] {
            this.iconChoosePanel.transform,
            this.attrDisplaySubPanel.transform,
            skillPanel.Instance.transform
          }, dir);
          ferry.start(config);
        } 
        this.skillPanel.tryLoad();
      }
      break;
    case 4:
      if (specialSetup) {
        petMapSubPanel.Instance.transform.localPosition = new Vector3(4, 0, 0);
        singleSelection.choose(petMapSubPanel);
      } else {
        // The map slide moves only its own transform. When it finishes loading,
        // `PetMapSubPanel.setup` is run before the slide starts.
        this.petMapSubPanel.onLoadedCallback = () => 
        { 
          petMapSubPanel.Instance.GetComponent<PetMapSubPanel>().setup(this);
          config = ferryAniConfig<DynamicLoaderWidget>(petMapSubPanel, new Transform[] {
            petMapSubPanel.Instance.transform
          }, dir); 
          ferry.start(config);
        };
        if (petMapSubPanel.isLoaded)
        {
          config = ferryAniConfig<DynamicLoaderWidget>(petMapSubPanel, new Transform[] {
            petMapSubPanel.Instance.transform
          }, dir);
          ferry.start(config);
        }
        // The map tab activates its instance directly instead of calling `tryLoad`.
        petMapSubPanel.Instance.gameObject.SetActive(true);
      }
      break;
    }

    // A sound plays only when there was a previous tab, so the first selection is silent.
    if (oldTab != null)
    {
      AudioClip ac = Resources.Load("Audio/paging", typeof(AudioClip)) as AudioClip;
      NGUITools.PlaySound(ac);
    }
  }

  private void onBtnCloseClicked(NGUIExtraControl sender)
  {
    Util.nguiExtraMan.destroyWidget(this);
  }

  /// <summary>
  /// Starts a cursor drag of the icon's sprite and user data only on the formation tab, and only
  /// when the cursor is not already carrying data. `onSlotBtnEmptyDrop` runs when the icon is
  /// dropped on empty space.
  /// </summary>
  public void onSlotBtnDragged(NGUIExtraControl sender, Vector2 delta)
  {
    // 技能页面不能编队
    if (funcTab.SelectedIndex != 2)
      return;

    NGUIExtraIconButton btn = sender as NGUIExtraIconButton;
    if (btn != null && Util.nguiExtraMan.uiTooltip.cursor.UserData == null)
      Util.nguiExtraMan.uiTooltip.cursor.setup(btn.contentSpr.atlas, btn.contentSpr.spriteName, btn.UserData, true, onSlotBtnEmptyDrop);

  }

  public void onSlotBtnEmptyDrop(object userData)
  {
    // Acts only while the selected tab index is 3.
    if (funcTab.SelectedIndex != 3)
      return;

    // 退出编队
    FightFormationSlot slot = Util.nguiExtraMan.uiTooltip.cursor.UserData as FightFormationSlot;
    // The cursor is cleared before the busy check, so the drag ends even when no request is sent.
    Util.nguiExtraMan.uiTooltip.cursor.clear();

    if (Util.gameMan.isDoing(GameMan.DoingThing.FORMATION_CHANGE))
      return;

    if (slot != null)
    {
      // A null `UnitId` clears the slot in the arena formation. The 5-second `FORMATION_CHANGE`
      // busy flag stops further requests until it ends.
      FightChangeFormationRequest2 req = new FightChangeFormationRequest2();
      req.SlotIndex = slot.SlotIndex;
      req.UnitId = null;
      req.FormationType = (int)MOLPlayer.FormationType.ARENA;

      Util.gameMan.msgMan.send(req.MajorId, req.MinorId, req, ThriftSerializerPool.getInstance().getSerializer<FightChangeFormationRequest2>());
      Util.gameMan.setDoing(GameMan.DoingThing.FORMATION_CHANGE, 5f);
    }
  }

  /// <summary>
  /// Ignores clicks when nothing is selected or the same pet is clicked again. Otherwise it
  /// refreshes the displays for the current tab and records the pet; tab 4 refreshes nothing but
  /// still records it.
  /// </summary>
  private void onIconChooseBtnClicked(NGUIExtraControl sender) {
    if (this.iconChoosePanel == null)
      return;

    if (iconChoosePanel.currSelectedInv == null)
      return;

    if (iconChoosePanel.currSelectedInv.Id == lastSelectedPID)
      return;

    switch (funcTab.SelectedIndex) {
    case 0:
      // The level-up tab also rebuilds the equipment display for the newly selected pet.
      petLevelupSubPanel.Instance.GetComponent<PetLevelupSubPanel2>().refresh(false, true);
      petLevelupSubPanel.Instance.gameObject.SetActive(true);
      attrDisplaySubPanel.setup(false, () => {
        return iconChoosePanel.currSelectedInv;
      });
      attrDisplaySubPanel.refreshCurrAttribute();
      equipmentSubPanel.setup(false, iconChoosePanel.currSelectedInv.Id, true);
      equipmentSubPanel.setIconBtnsActive(false, false);
      break;
    case 1:
      petUpgradeSubPanel.Instance.GetComponent<PetUpgradeSubPanel2>().refresh(null, false, true, false, true);
      attrDisplaySubPanel.setup(false, () => {
        return iconChoosePanel.currSelectedInv;
      });
      attrDisplaySubPanel.refreshCurrAttribute();
      equipmentSubPanel.setIconBtnsActive(false, false);
      break;
    case 2:
      equipmentSubPanel.setup(false, iconChoosePanel.currSelectedInv.Id, true);
      attrDisplaySubPanel.setup(false, () => {
        return iconChoosePanel.currSelectedInv;
      });
      equipmentSubPanel.setIconBtnsActive(false, false);
      break;
    case 3:
      // setup right equipment display
      equipmentSubPanel.setup(false, iconChoosePanel.currSelectedInv.Id, true);
      attrDisplaySubPanel.setup(false, () => {
        return iconChoosePanel.currSelectedInv;
      });
      equipmentSubPanel.setIconBtnsActive(false, false);
      break;
    case 4:
      break;
    }

    lastSelectedPID = iconChoosePanel.currSelectedInv.Id;
  }

  /// <summary>
  /// Runs before `starting`. It clones the equipment panel from its template under the create point
  /// and registers the sub-panels in tab order.
  /// </summary>
  protected override void initialize()
  {
    base.initialize();
    registerNetworkMessage();
    equipmentSubPanel = (Instantiate(equipmentSubPanelTempalate.gameObject) as GameObject).GetComponent<EquipmentSubPanel>();
    equipmentSubPanel.transform.parent = equipmentSubPanelCreatePoint.transform;
    equipmentSubPanel.transform.localPosition = Vector3.zero;
    ferry = new HovSliderFerry();
    singleSelection = new SingleSelection();
    // Registration order matches the tab indices used by `onBtnFunctionTabChanged`.
    singleSelection.add(petLevelupSubPanel.gameObject, PET_LV_UP_PREPARED_CALLBACK, PET_LV_UP_FADE_CALLBACK);
    singleSelection.add(petUpgradeSubPanel.gameObject, PET_UP_PREPARED_CALLBACK, PET_UP_FADE_CALLBACK);
    singleSelection.add(formationPanel.gameObject, FORMATIONTAB_PREPARED_CALLBACK, FORMATIONTAB_FADE_CALLBACK);
    singleSelection.add(skillPanel.gameObject, PET_SKILL_PREPARED_CALLBACK, PET_SKILL_FADE_CALLBACK);
    singleSelection.add(petMapSubPanel.gameObject, PET_MAP_PREPARED_CALLBACK, PET_MAP_FADE_CALLBACK);
    petLevelupSubPanel.onCreatedCallback = LOADED_PET_LV_UP_CALLBACK;
    petUpgradeSubPanel.onCreatedCallback = LOADED_PET_UP_CALLBACK;
    formationPanel.onCreatedCallback = LOADED_FORMATION_CALLBACK;
    skillPanel.onCreatedCallback = LOADED_SKILL_CALLBACK;
    // The effect sequence collapses the open panels, then waits in a step with no action gated on
    // `aniNotPlaying`, then plays the effect and clears both flags.
    upEventFlow = new EventFlow();
    upEventFlow.addEvent(iconChoosePanelTweenToEnd);
    upEventFlow.addEvent(null, aniNotPlaying);
    upEventFlow.addEvent(playUpgradeFx);
    upEventFlow.addEvent(resetIsUpComplete);
    upEventFlow.addEvent(resetUplevelOrUp);
    // Hooked last, after the ferry exists, because the handler returns early while `ferry` is
    // null.
    funcTab.onTabChangeE += onBtnFunctionTabChanged;
  }

  protected override void terminate()
  {
    unregisterNetworkMessage();
    base.terminate();
  }

  private void registerNetworkMessage()
  {
    // Paired with `unregisterNetworkMessage` in `terminate`, using the same ids, handler and
    // deserializer.
    Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.AREA_MINE_ATTACK_RES, this.onAreaMineAttackResponse, ThriftSerializerPool.getInstance().getSerializer<AreaMineAttackResponse>().deserialize);
  }

  private void unregisterNetworkMessage()
  {
    // Skips removal when the game manager or message manager no longer exists.
    if (Util.gameMan == null || Util.gameMan.msgMan == null)
    {
      return;
    }
    Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.AREA_MINE_ATTACK_RES, this.onAreaMineAttackResponse, ThriftSerializerPool.getInstance().getSerializer<AreaMineAttackResponse>().deserialize, true);
  }

  /// <summary>
  /// Closes this panel when an area mine attack succeeds. It returns true whether or not the
  /// message parsed.
  /// </summary>
  private bool onAreaMineAttackResponse(byte majorId, int minorId, object msg)
  {
    AreaMineAttackResponse res = msg as AreaMineAttackResponse;
    if (res != null)
    {
      if (res.ErrorCode == AreaMineAttackErrorCode.OK)
      {
        Util.nguiExtraMan.destroyWidget(this);
      }
    }
    else
    {
      Debug.LogError("Receive corrupted AreaMineLIstResponse.");
    }

    return true;
  }

  /// <summary>
  /// Collapses the icon list and the attribute detail panel so the effect plays over the folded
  /// layout.
  /// </summary>
  private void iconChoosePanelTweenToEnd()
  {
    if (iconChoosePanel.isUnFoldState)
      iconChoosePanel.unfold(false);

    if (attrDisplaySubPanel.isOpenAttrDetailPanel)
      attrDisplaySubPanel.unfold(false);
  }

  /// <summary>
  /// True only when both panels are folded and neither is animating; the flow waits on this.
  /// </summary>
  private bool aniNotPlaying()
  {
    return !iconChoosePanel.isUnFoldState &&
      !iconChoosePanel.isAniPlaying &&
      !attrDisplaySubPanel.isOpenAttrDetailPanel &&
      !attrDisplaySubPanel.isAniPlaying;
  }

  /// <summary>
  /// Turning an effect object off and then on restarts it. A completed level-up or upgrade plays
  /// its large effect, and anything else plays the small level effect.
  /// </summary>
  private void playUpgradeFx()
  {

    if (isUpComplete) {
      if (uplevelOrUpgrade) {
        upLevelFxGobj.SetActive(false);
        upLevelFxGobj.SetActive(true);
      } else {
        upgradeFxGobj.SetActive(false);
        upgradeFxGobj.SetActive(true);
      }
    } else {
      upLevelSmallFxGobj.SetActive(false);
      upLevelSmallFxGobj.SetActive(true);
    }
  }

  private void resetIsUpComplete()
  {
    isUpComplete = false;
  }

  private void resetUplevelOrUp()
  {
    uplevelOrUpgrade = false;
  }

  /// <summary>
  /// Runs once the upgrade panel is created. Each upgrade result records whether it completed,
  /// marks it as an upgrade and restarts the effect sequence.
  /// </summary>
  private void LOADED_PET_UP_CALLBACK(Component c)
  {
    c.GetComponent<PetUpgradeSubPanel2>().onPetUpgrade = c2 =>
      {
        isUpComplete = c2;
        uplevelOrUpgrade = false;
        upEventFlow.resetAndStart();
      };
  }

  private void LOADED_FORMATION_CALLBACK(Component c)
  {
    // Refreshes the icon list whenever the formation panel reports a formation change.
    c.GetComponent<FormationPanel>().onFightFormationNotifyCallback += () => { this.iconChoosePanel.refreshIcons(); };
  }

  private void LOADED_SKILL_CALLBACK(Component c)
  {
    // Passes this panel to the skill panel when it is created.
    c.GetComponent<PetSkillPanel>().init(this);
  }

  private void PET_LV_UP_PREPARED_CALLBACK()
  {
    petLevelupSubPanel.Instance.gameObject.SetActive(true);
  }

  private void PET_LV_UP_FADE_CALLBACK()
  {
    if (petLevelupSubPanel.isCreated) {
      petLevelupSubPanel.Instance.gameObject.SetActive(false);
    }
  }

  private void PET_UP_PREPARED_CALLBACK()
  {
    // Each time the upgrade tab is prepared, the panel is initialized with this panel and
    // refreshed.
    petUpgradeSubPanel.Instance.gameObject.SetActive(true);
    petUpgradeSubPanel.Instance.GetComponent<PetUpgradeSubPanel2>().init(this);
    petUpgradeSubPanel.Instance.GetComponent<PetUpgradeSubPanel2>().refresh(null, false, true, false, true);
  }

  private void PET_UP_FADE_CALLBACK()
  {
    if (petUpgradeSubPanel.isCreated) {
      petUpgradeSubPanel.Instance.gameObject.SetActive(false);
    }
  }

  private void PET_SKILL_PREPARED_CALLBACK()
  {
    skillPanel.Instance.gameObject.SetActive(true);
  }

  private void PET_SKILL_FADE_CALLBACK()
  {
    if (skillPanel.isCreated) {
      skillPanel.Instance.gameObject.SetActive(false);
    }
  }

  private void PET_MAP_PREPARED_CALLBACK()
  {
    // The map tab hides the middle marker and the icon list; `PET_MAP_FADE_CALLBACK` shows them
    // again.
    midSelectedGobj.SetActive(false);
    iconChoosePanel.CachedGo.SetActive(false);
  }

  private void PET_MAP_FADE_CALLBACK()
  {
    // Fade callbacks touch `Instance` only if the panel was created, because a lazy panel may
    // never have loaded.
    if (petMapSubPanel.isCreated) {
      if (!midSelectedGobj.gameObject.activeSelf)
      {
        midSelectedGobj.SetActive(true);
      }
      if (!iconChoosePanel.CachedGo.activeSelf)
      {
        iconChoosePanel.CachedGo.SetActive(true);
      }
      petMapSubPanel.Instance.gameObject.SetActive(false);
    }
  }

  private void FORMATIONTAB_PREPARED_CALLBACK()
  {
    formationPanel.Instance.gameObject.SetActive(true);
    // `FormationPanel.setup` runs one delayed call after the panel is activated.
    this.DelayInvoke(() => {
      formationPanel.Instance.GetComponent<FormationPanel>().setup(this, formationType);
    });
  }

  private void FORMATIONTAB_FADE_CALLBACK()
  {
    if (formationPanel.isCreated) {
      formationPanel.Instance.gameObject.SetActive(false);
    }
  }

  private static GameObject getCachedGo(NGUIExtraControl m)
  {
    return m.CachedGo;
  }

  /// <summary>
  /// Runs once the level-up panel is created. Each level-up result marks it as a level-up, so
  /// `playUpgradeFx` picks the level effect, and restarts the sequence.
  /// </summary>
  private void LOADED_PET_LV_UP_CALLBACK(Component c)
  {
    c.GetComponent<PetLevelupSubPanel2>().init(this);
    c.GetComponent<PetLevelupSubPanel2>().onPetUpLevel = c2 =>
      {
        isUpComplete = c2;
        uplevelOrUpgrade = true;
        upEventFlow.resetAndStart();
      };
  }
}
