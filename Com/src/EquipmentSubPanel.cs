/*
 * Shows the equipment view for either the main hero or one pet identified by unitId: name, level,
 * class icon, combat score, avatar and a grid of equip slot buttons indexed by slot type and
 * per-type index. initialize finds the child controls by name and registers an inventory-notify
 * handler, which terminate removes; setup then stores the role kind and id, refreshes name, score
 * and slots, clears slot toggles and optionally loads the avatar. Clicking an empty slot reports
 * its coordinates, dragging an item onto nothing takes it off, and the take-off button queues one
 * take-off per shown item after a bag-space check. Incoming notifications refresh only the
 * affected slots, refresh the score once invNtfRefreshCounter runs out, and refresh the name and
 * avatar when the pet's level rises or its quality changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

public sealed class EquipmentSubPanel : NGUIExtraSubWidget {
  public RecommendedEquipSubPanel recommendedEquipSubPanel;

  public UILabel lvLab;

  public UILabel nameLab;
  public UILabel csLab;

  public UISprite heroTypeSpr;
  public UILabel heroTypeLab;
  public Transform avatarTr;

  public GameObject infoGroupGO;
  public GameObject csGroupGO;
  public Transform roleSlotsTr;

  public NGUIExtraAnimNumLabel csAnimNumLab;

  /// <summary>
  /// Outer index is the slot type (cast to MOLStorage.SlotType when searching storage), inner index
  /// the position within that type: 17 types with two buttons each. Entries stay null when
  /// initialize finds no matching child, so most loops skip nulls.
  /// </summary>
  [HideInInspector]
  public NGUIExtraIconButton[][] slotBtns = new NGUIExtraIconButton[][] {
    new NGUIExtraIconButton[2],
    new NGUIExtraIconButton[2],
    new NGUIExtraIconButton[2],
    new NGUIExtraIconButton[2],
    new NGUIExtraIconButton[2],
    new NGUIExtraIconButton[2],
    new NGUIExtraIconButton[2],
    new NGUIExtraIconButton[2],
    new NGUIExtraIconButton[2],
    new NGUIExtraIconButton[2],
    new NGUIExtraIconButton[2],
    new NGUIExtraIconButton[2],
    new NGUIExtraIconButton[2],  
    new NGUIExtraIconButton[2],
    new NGUIExtraIconButton[2],
    new NGUIExtraIconButton[2],
    new NGUIExtraIconButton[2] };

  public QuickEquipSubPanel quickEquipSubPanel;

  public bool canDrag = true;
  public Action onEquipIconBtnDropCallback;
  /// <summary>
  /// Invoked when a filled slot is clicked; when null, MOLStorage.onBtnInventoryClicked handles the
  /// click instead.
  /// </summary>
  public NGUIExtraControl.ClickCallback onEquipIconBtnClickCallback;
  /// <summary>
  /// Receives the slot type and index of an empty slot that was clicked.
  /// </summary>
  public Action<int, int> onEmptyEquipIconBtnClickCallback;

  public NGUIExtraButton takeOffBtn;
  /// <summary>
  /// Receives the number of take-off actions just queued.
  /// </summary>
  public Action<int> onTakeOffAct;

  public PID unitId {
    get;
    set;
  }
  public bool displayRecommendGetBtn {
    get {
      var sp = recommendedEquipSubPanel; 
      return sp.displayGetBtn; 
    }
    set {
      var sp = recommendedEquipSubPanel; 
      sp.displayGetBtn = value; 
    }
  }

  public void setupRecommendedEquipSubPanel(
      NGUIExtraWidget parent, params GameObject[] otherHidePanel) {
    recommendedEquipSubPanel.setup(this, parent, otherHidePanel);
  }

  /// <summary>
  /// unitId may be null; the main-role path never reads it, while the pet path matches pets against
  /// it. The animated score label is set straight to the current score here, so the following
  /// refreshCombatScore finds no rise and plays no sound.
  /// </summary>
  public void setup(bool isMainRole, PID unitId, bool isLoadAvatar = true) {
    
    this.isMainRole = isMainRole;
    this.unitId = unitId;  // Could be null.

    refreshName();

    // The score group is hidden for the main role and shown for a pet.
    if(isMainRole) {
      csAnimNumLab.setValue(
          MoeOfLegends.Util.gameMan.hero.getCombatScore());
      csGroupGO.SetActive(false);
    } else {
      csGroupGO.SetActive(true);
      var pet = MoeOfLegends.Util.gameMan.storage.findInventory(
          MOLStorage.SlotType.PET,
          delegate(InventoryInfo inv) {
            return inv.Id.Compare(unitId);
          }
      );
      csAnimNumLab.setValue(
          MOLStorage.calcPetCombatScore(pet));
    }

    quickEquipSubPanel.reset();

    refreshCombatScore();
    refreshEquippedInventorySlots();

    // Off toggle.
    foreach(var slotGroup in slotBtns) {
      if(slotGroup == null) {
        continue;
      }

      foreach(var invBtn in slotGroup) {
        if(invBtn == null) {
          continue;
        }
        
        invBtn.GetComponent<UIToggle>().SetValueEx(false);
      }
    }

    // Passing false keeps the current avatar model instead of reloading it.
    if(isLoadAvatar) {
      loadAvatar();
    }
  }

  /// <summary>
  /// Slot buttons and the take-off button share one switch. refreshName also sets roleSlotsTr
  /// active, so a later refreshName overrides bottomSlotToggle.
  /// </summary>
  public void setIconBtnsActive(
      bool equipSlotToggle, bool bottomSlotToggle = false,
      bool lvInfoToggle = true) {

    for(var slotType = 0; slotType < slotBtns.Length; ++slotType) {
      for(var slotIdx = 0; slotIdx < slotBtns[slotType].Length; ++slotIdx) {
        if(slotBtns[slotType][slotIdx] == null) {
          continue;
        }
        slotBtns[slotType][slotIdx].gameObject.SetActive(equipSlotToggle);
      }
    }

    takeOffBtn.CachedGo.SetActive(equipSlotToggle);

    infoGroupGO.SetActive(lvInfoToggle);
    roleSlotsTr.gameObject.SetActive(bottomSlotToggle);
  }

  public void toggleLight(bool openOrClose) {
    // The light is looked up by child name on every call.
    var light = getChildControl<Light>("avatar_light", 0, this.cachedTr);
    light.gameObject.SetActive(openOrClose);
  }

  /// <summary>
  /// Network registration happens first; fields already assigned in the inspector are kept, the
  /// rest are found by child name.
  /// </summary>
  override protected void initialize() {
    base.initialize();
    registerNetworkMessage();
    if(recommendedEquipSubPanel == null) {
      recommendedEquipSubPanel = getChildControl<RecommendedEquipSubPanel>("commend_equip");
    }

    if(lvLab == null) {
      lvLab = getChildControl<UILabel>("lab_lv");
    }

    // Buttons are always re-found by name, e.g. child btn_slot_3_1 fills slotBtns[3][1]; a missing
    // child leaves a null entry, and found buttons are reset before use.
    for(var slotType = 0; slotType < slotBtns.Length; ++slotType) {
      for(var slotIdx = 0; slotIdx < slotBtns[slotType].Length; ++slotIdx) {
        slotBtns[slotType][slotIdx] = getChildControl<NGUIExtraIconButton>(
            string.Format("btn_slot_{0}_{1}", slotType, slotIdx), 0, null, true);
        if(slotBtns[slotType][slotIdx] != null) {
          MOLStorage.resetInventoryButton(slotBtns[slotType][slotIdx]);
        }
      }
    }

    if(nameLab == null) {
      nameLab = getChildControl<UILabel>("lab_name");
    }
    
    if(csGroupGO == null) {
      csGroupGO = transform.FindAllChild("cs");
    }
    if(csLab == null) {
      csLab = getChildControl<UILabel>("lab_cs");
    }

    if(infoGroupGO == null) {
      infoGroupGO = MoeOfLegends.Util.getChildBone(CachedTr, "info_group", 0).gameObject;
    }

    if(csAnimNumLab == null) {
      csAnimNumLab = getChildControl<NGUIExtraAnimNumLabel>("cs");
    }

    if(avatarTr == null) {
      avatarTr = MoeOfLegends.Util.getChildBone(CachedTr, "avatar_mob", 0);
    }

    if(roleSlotsTr == null) {
      roleSlotsTr = MoeOfLegends.Util.getChildBone(CachedTr, "role_slots", 0);
    }

    if(heroTypeSpr == null) {
      heroTypeSpr = getChildControl<UISprite>("spr_hero_type_icon");
    }

    if(heroTypeLab == null) {
      heroTypeLab = getChildControl<UILabel>("lab_hero_type");
    }

    if(quickEquipSubPanel == null) {
      quickEquipSubPanel = getChildControl<QuickEquipSubPanel>("quick_equip");
    }

    if(takeOffBtn == null) {
      takeOffBtn = getChildControl<NGUIExtraButton>("btn_take_off");
    }
    // The take-off handler is added once per initialize.
    takeOffBtn.clickCallbacks.Add(onBtnTakeOffClicked);
  }

  /// <summary>
  /// Waits until the end of the current frame, then runs a full slot refresh.
  /// </summary>
  System.Collections.IEnumerator delayRefreshEquippedInventorySlots() {
    yield return new WaitForEndOfFrame();
    refreshEquippedInventorySlots();
  }

  /// <summary>
  /// Each enable restarts the idle animation and re-runs quickEquipSubPanel.setup with this panel.
  /// </summary>
  void OnEnable() {
    resetAniPlay();
    quickEquipSubPanel.setup(this);
  }

  void resetAniPlay() {
    // Only children carrying an Animation are touched; PlayMode.StopAll stops any other clip
    // playing on them.
    transform.ChildForEach(delegate(Transform m) {
      if(m.animation != null) {
        m.animation.Play("idle1", PlayMode.StopAll);
      }
    });
  }

  // ------------------------------------------------------------------
  // Private members.
  // ------------------------------------------------------------------

  /// Refresh name label and other something about the role.
  void refreshName() {
    // Level and quality are stored in fields so onInventoryNotify can later detect a level rise or
    // a quality change.
    if (isMainRole) {
      heroTypeSpr.spriteName = MOLHero.classIconSpriteNames[
          (int)MoeOfLegends.Util.gameMan.hero.clazz];
      this.level = MoeOfLegends.Util.gameMan.hero.level;
      this.quality = MoeOfLegends.Util.gameMan.hero.getRoleQuality();
      nameLab.text = MoeOfLegends.Util.gameMan.hero.
          getNameWithQualityColor();
      lvLab.text = level.ToString();

      roleSlotsTr.gameObject.SetActive(true);
    } else {
      // The pet is matched on the Time and ClockSeqAndNode parts of unitId, the same pair the
      // other lookups in this class compare.
      var pet = MoeOfLegends.Util.gameMan.storage.findInventory(
          MOLStorage.SlotType.PET,
          delegate(InventoryInfo inv) {
            return inv.Id.Time == unitId.Time &&
                inv.Id.ClockSeqAndNode == unitId.ClockSeqAndNode;
          }
      );
      var petInfo = MoeOfLegends.Util.confMan.invBaseConf.getInfoById(
          pet.InvCode);
      this.level = MOLStorage.getPetLevel(pet.InvCode);
      this.quality = (MOLStorage.Quality)MOLStorage.getPetQuality(pet.InvCode);
      long currExp;
      var subLv = MoeOfLegends.Util.gameMan.storage.getPetExpSegementInfo(
          pet, out currExp);
      // A sub-level of 2 appends "+2" to the name; a sub-level of 0 appends nothing.
      nameLab.text = petInfo.getNameWithQualityColor(true, subLv == 0 ? string.Empty :
          string.Format("+{0}", subLv));
      lvLab.text = level.ToString();

      // The pet's class icon comes from mobHeroConf, looked up with the pet item's config id.
      var mobHeroInfo = MoeOfLegends.Util.confMan.mobHeroConf.
          getInfoById(petInfo.id);
      var heroType = mobHeroInfo.clazz;
      heroTypeSpr.spriteName = MOLHero.classIconSpriteNames[heroType];

      // Role slots are shown only for the main role.
      roleSlotsTr.gameObject.SetActive(false);
    }
  }

  void refreshCombatScore() {
    // For the main role csLab is cleared and hidden; the score shown is the one set on
    // csAnimNumLab in setup.
    if (isMainRole) {
      csLab.text = string.Empty;
      csLab.cachedGameObject.SetActive(false);
    } else {
      var pet = MoeOfLegends.Util.gameMan.storage.findInventory(
          MOLStorage.SlotType.PET,
          delegate(InventoryInfo inv) {
            return inv.Id.Time == unitId.Time &&
                inv.Id.ClockSeqAndNode == unitId.ClockSeqAndNode;
          }
      );

      // A sound plays only when the score rises, e.g. currValue 1200 and new score 1350 plays it,
      // then the label counts up to 1350 over 2 seconds.
      if (csAnimNumLab.currValue < MOLStorage.calcPetCombatScore(pet)) {
        csAnimNumLab.audio.Play();
      }

      var combatScore = MOLStorage.calcPetCombatScore(pet);
      csLab.text = combatScore.ToString();
      csLab.cachedGameObject.SetActive(true);

      csAnimNumLab.setAnimTargetValue(combatScore, 2.0f);
    }
  }

  /// <summary>
  /// With no changeEquipId, every button is rebuilt. With an id, buttons showing a different item
  /// are skipped, but empty buttons are still rebuilt, so a newly equipped item can land in a free
  /// slot.
  /// </summary>
  void refreshEquippedInventorySlots(
      PID changeEquipId = null) {
    for (var slotType = 0; slotType < slotBtns.Length; ++slotType) {
      for (var slotIdx = 0; slotIdx < slotBtns[slotType].Length; ++slotIdx) {
        if (slotBtns[slotType][slotIdx] == null) {
          continue;
        }

        if (changeEquipId != null) {
          if (slotBtns[slotType][slotIdx].UserData != null &&
              !(slotBtns[slotType][slotIdx].UserData
              as InventoryInfo).Id.Compare(changeEquipId)) {
            continue;
          }
        }

        // The require-level badge is found before the reset so it can be shown or hidden below.
        var reqLv = slotBtns[slotType][slotIdx].transform.
            FindAllChild("require_lv");
        var reqLvLab = reqLv.transform.FindAllChild<UILabel>("lab_require_lv");
 
        MOLStorage.resetInventoryButton(slotBtns[slotType][slotIdx]);

        // Looked up by slot type, skipping items already shown by the other indices of that type.
        var inv = MoeOfLegends.Util.gameMan.storage.findInventory(
            (MOLStorage.SlotType)slotType, 
            delegate(InventoryInfo findInv) {
              // With a null unitId nothing matches, so every slot ends up empty.
              if (!(unitId != null && findInv.EquippedId.Time == unitId.Time
                  && findInv.EquippedId.ClockSeqAndNode ==
                  unitId.ClockSeqAndNode)) {
                return false;
              }
              // Items already shown by sibling buttons of the same type are excluded, e.g. with
              // rings A and B equipped and index 0 showing A, the search for index 1 skips A and
              // returns B.
              for (var k = 0; k < slotBtns[slotType].Length; ++k) {
                if (k == slotIdx || slotBtns[slotType][k] == null) {
                  continue;
                }
                var shown = slotBtns[slotType][k].UserData as InventoryInfo;
                if (shown != null && shown.Id.Compare(findInv.Id)) {
                  return false;
                }
              }
              return true;
            }
        );
        
        if (inv != null) {
          var itemInfo = MoeOfLegends.Util.confMan.invBaseConf.getInfoById(
              inv.InvCode);
          MOLStorage.setupEquippedInvButton(slotBtns[slotType][slotIdx], inv,
              itemInfo, onBtnEquippedInvBtnDrag);

          // For filled slots the click handlers are cleared here, so the one added below is the
          // only one left.
          slotBtns[slotType][slotIdx].clickCallbacks.Clear();

          // The old icon is blanked while the atlas loads asynchronously; onUISpriteLoaded later
          // assigns the sprite from the user data.
          slotBtns[slotType][slotIdx].contentSpr.atlas = null;
          slotBtns[slotType][slotIdx].contentSpr.spriteName = null;
          // The asset name is the bundle file name with ".unity3d" removed, e.g. "sword.unity3d"
          // loads asset "sword".
          MoeOfLegends.Util.resMan.loadResource("prefabs/icons/" +
              itemInfo.iconFileName,
              itemInfo.iconFileName.Replace(".unity3d", string.Empty),
              typeof(UIAtlas), 0,
              MoeOfLegends.Util.onUISpriteLoaded,
              new MoeOfLegends.Util.UISpriteLoadedUserData(
                  slotBtns[slotType][slotIdx].contentSpr,
                  itemInfo.iconSpriteName), "Icon",
              false, false);
          slotBtns[slotType][slotIdx].showContent(true);

          // The require-level badge is shown only on filled slots.
          reqLvLab.text = itemInfo.requireLevel.ToString();
          reqLv.SetActive(true);
        } else {
          slotBtns[slotType][slotIdx].contentSpr.atlas = null;
          slotBtns[slotType][slotIdx].contentSpr.spriteName = null;
          slotBtns[slotType][slotIdx].showContent(false);

          reqLv.SetActive(false);
        }

        // Click and drop handlers are added on every refresh of the button.
        slotBtns[slotType][slotIdx].clickCallbacks.Add(
            onBtnEquippedInvBtnClick);
        slotBtns[slotType][slotIdx].dropCallbacks.Add(
            onBtnEquippedInvBtnDrop);
      }
    }
  }

  /// <summary>
  /// Returns -1 when the button is not in the grid.
  /// </summary>
  int getSlotType(NGUIExtraIconButton invBtn) {
    for (var i = 0; i < slotBtns.Length; ++i) {
      for (var j = 0; j < slotBtns[i].Length; ++j) {
        if (invBtn.Equals(slotBtns[i][j])) {
          return i;
        }
      }
    }

    return -1;
  }

  /// <summary>
  /// Returns 0 when the button is not found, the same value as the first index.
  /// </summary>
  int getSlotIndex(int slotType, NGUIExtraIconButton invBtn) {
    for (var j = 0; j < slotBtns[slotType].Length; ++j) {
      if (invBtn.Equals(slotBtns[slotType][j])) {
        return j;
      }
    }

    return 0;
  }

  /// <summary>
  /// Returns the first existing button with no item, or 0 when every button of the type is filled
  /// or missing.
  /// </summary>
  int getEmptySlotIndex(int slotType) {
    for (var j = 0; j < slotBtns[slotType].Length; ++j) {
      if (slotBtns[slotType][j] != null &&
          slotBtns[slotType][j].UserData == null) {
        return j;
      }
    }

    return 0;
  }

  /// <summary>
  /// Starts at Clazz.MAX; for a pet, the item config's requireClazzMask is cast directly to Clazz.
  /// </summary>
  MOLHero.Clazz getSelectedTargetClazz() {
    var clazz = MOLHero.Clazz.MAX;
    if (isMainRole) {
      clazz = MoeOfLegends.Util.gameMan.hero.clazz;
    } else {
      var pet = MoeOfLegends.Util.gameMan.storage.findInventory(
          MOLStorage.SlotType.PET,
          delegate(InventoryInfo inv) {
            return inv.Id.Time == unitId.Time &&
                inv.Id.ClockSeqAndNode == unitId.ClockSeqAndNode;
          }
      );
      var petInfo = MoeOfLegends.Util.confMan.invBaseConf.getInfoById(
          pet.InvCode);
      clazz = (MOLHero.Clazz)petInfo.requireClazzMask;
    }
    return clazz;
  }

  void loadAvatar() {
    // The avatar stays hidden until the loaded callbacks act on it; an unknown pet returns early
    // and leaves it hidden.
    avatarTr.gameObject.SetActive(false);
    MobResourceConf.Info mobResourceInfo = null;
    if (isMainRole) {
      mobResourceInfo = MoeOfLegends.Util.confMan.mobResourceConf.getInfoById(
          MoeOfLegends.Util.gameMan.hero.getBodyResId());
    } else {
      var pet = MoeOfLegends.Util.gameMan.storage.findInventory(
          MOLStorage.SlotType.PET,
          delegate(InventoryInfo findInv) {
            return findInv.Id.Time == unitId.Time &&
                findInv.Id.ClockSeqAndNode == unitId.ClockSeqAndNode;
          }
      );
      if (pet == null) {
        UnityEngine.Debug.Log("Can't load avatar for invalid pet.");
        return;
      }
      mobResourceInfo = MoeOfLegends.Util.confMan.mobResourceConf.getInfoById(
        MoeOfLegends.Util.gameMan.storage.getBodyResIdFromPet(pet));
    }

    // Model, idle animation and audio load separately, each handed avatarTr as user data and the
    // same "Small" tag.
    MoeOfLegends.Util.resMan.loadResource("prefabs/characters/" +
        mobResourceInfo.filename, mobResourceInfo.objectName,
        typeof(MOLMob), 0,
        MoeOfLegends.Util.onUIAvatarLoaded, avatarTr, "Small",
        false, false);

    MoeOfLegends.Util.resMan.loadResource("prefabs/animations/" +
        mobResourceInfo.animFilename, "idle1",
        typeof(AnimationClip), 0,
        MoeOfLegends.Util.onUIAvatarAnimationLoaded, avatarTr, "Small",
        false, false);

    // Audio comes from prefabs/audios using the animation file name, with ".unity3d" removed for
    // the asset name.
    MoeOfLegends.Util.resMan.loadResource("prefabs/audios/" +
        mobResourceInfo.animFilename, mobResourceInfo.animFilename.
            Replace(".unity3d", string.Empty),
        typeof(AudioClip), 0,
        MoeOfLegends.Util.onUIAvatarAudioLoaded, avatarTr, "Small",
        false, false);
  }

  // ------------------------------------------------------------------
  // Callbacks.
  // ------------------------------------------------------------------
  void onBtnEquippedInvBtnClick(NGUIExtraControl sender) {
    // Clicks are ignored while no unit is assigned.
    if (unitId == null) {
      return;  // This panel are currently not used to switch equip.
    }

    var iconBtn = sender as NGUIExtraIconButton;
    if (iconBtn.UserData != null) {  // A equiped item.
      if (onEquipIconBtnClickCallback != null) {
        onEquipIconBtnClickCallback(sender);
      } else {
        MOLStorage.onBtnInventoryClicked(sender);
      }
    } else {  // A empty slot.
      // The search stops at the first match, reports its type and index, and toggles the
      // recommended panel according to whether the quick-equip panel is open.
      var slotFound = false;
      for (var i = 0; i < slotBtns.Length && !slotFound; ++i) {
        for (var j = 0; j < slotBtns[i].Length && !slotFound; ++j) {
          if (slotBtns[i][j] == iconBtn) {
            if(onEmptyEquipIconBtnClickCallback != null) {
              onEmptyEquipIconBtnClickCallback(i, j);
            }
            recommendedEquipSubPanel.toggleCommendedEquips(
                quickEquipSubPanel.panelIsOpened);
            slotFound = true;
          }
        }
      }

      // The empty slot's toggle is cleared later through DelayInvoke, so an empty slot does not
      // remain selected.
      this.DelayInvoke(delegate() {
        var toggle = iconBtn.gameObject.GetComponent<UIToggle>();
        toggle.SetValueEx(false);
      });
    }
  }

  void onBtnEquippedInvBtnDrag(NGUIExtraControl sender, Vector2 delta) {
    var iconBtn = sender as NGUIExtraIconButton;
    if (iconBtn != null) {
      // The cursor is set up only when it carries no data yet, so repeated drag events in one drag
      // do not reset it.
      if (MoeOfLegends.Util.nguiExtraMan.uiTooltip.cursor.UserData == null) {
        MoeOfLegends.Util.nguiExtraMan.uiTooltip.cursor.setup(
            iconBtn.contentSpr.atlas,
            iconBtn.contentSpr.spriteName,
            iconBtn.UserData, true,
            delegate(object userData) {
              // Dropping the dragged item on no slot passes the carried item on to be taken off.
              onBtnEquippedInvBtnDropEmpty(iconBtn, userData);
            }
        );
      }
    }
  }

  void onBtnEquippedInvBtnDrop(NGUIExtraControl sender, GameObject gameObject) {
    // Dropping onto a slot just releases the drag cursor.
    MoeOfLegends.Util.nguiExtraMan.uiTooltip.cursor.clear();
  }

  void onBtnEquippedInvBtnDropEmpty(NGUIExtraIconButton btn, object userData) {
    // Ignored while an inventory move is in progress.
    if (MoeOfLegends.Util.gameMan.isDoing(GameMan.DoingThing.INVENTORY_MOVE)) {
      return;
    }

    var inv = userData as InventoryInfo;
    if (inv != null) {
      // A single take-off passes true, while the take-off-all path passes false.
      MOLStorage.takeOffInventory(inv, true);
    } else {
      Debug.LogError("The source inventory is null.");
    }

    var toggle = btn.GetComponent<UIToggle>();
    toggle.SetValueEx(false);
  }

  void onBtnTakeOffClicked(NGUIExtraControl sender) {
    // Ignored while an inventory move is in progress.
    if (MoeOfLegends.Util.gameMan.isDoing(GameMan.DoingThing.INVENTORY_MOVE)) {
      return;
    }

    List<Action> acts = new List<Action>();

    for (var slotType = 0; slotType < slotBtns.Length; ++slotType) {
      for (var slotIdx = 0; slotIdx < slotBtns[slotType].Length; ++slotIdx) {
        if (slotBtns[slotType][slotIdx] != null) {
          var inv = slotBtns[slotType][slotIdx].UserData as InventoryInfo;
          if (inv != null) {
            // inv is declared inside the loop body, so each closure takes off its own item.
            acts.Add(delegate() {
              MOLStorage.takeOffInventory(inv, false);
            });
          }
        }
      }
    }
    
    if (acts.Count == 0) {
      return;
    }

    var bagInvs = MoeOfLegends.Util.gameMan.storage.getInventories(
        MOLStorage.SlotType.BAG);
    // Free bag space must cover every take-off, e.g. capacity 40 with 38 bag items and 3 equipped
    // gives 2 < 3, so nothing is taken off.
    var emptyCount = MoeOfLegends.Util.gameMan.storage.capacities[0x11] -
        bagInvs.Count;
    if (emptyCount < acts.Count) {
      MoeOfLegends.Util.gameMan.storage.onNoMoreBagCapacity();
      return;
    }

    // onInventoryNotify holds the score refresh until this many slot-refreshing notifications have
    // arrived.
    invNtfRefreshCounter = acts.Count;
    // The queue is given a predicate that is true only while no inventory move is in progress.
    MoeOfLegends.Util.gameMan.loadingPanel.uiQueueDoing.start(acts,
        delegate() {
          return !MoeOfLegends.Util.gameMan.isDoing(
              GameMan.DoingThing.INVENTORY_MOVE);
        }
    );
    if (onTakeOffAct != null) {
      onTakeOffAct(invNtfRefreshCounter);
    }
  }

  public bool isMainRole = false;
  /// <summary>
  /// level and quality hold the values read by refreshName, for comparison in onInventoryNotify.
  /// </summary>
  int level = 0;
  MOLStorage.Quality quality = MOLStorage.Quality.WHITE;
  int invNtfRefreshCounter = 0;

  protected override void terminate() {
    // The message callback is removed before the base teardown.
    unregisterNetworkMessage();
    base.terminate();
  }

  private void registerNetworkMessage() {
    // Inventory notifications are deserialized as InventoryNotify; unregister passes the same
    // callback and deserializer.
    MoeOfLegends.Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_NTF, this.onInventoryNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<InventoryNotify>().deserialize);
  }

  private void unregisterNetworkMessage() {
    // Skips removal when the game manager or message manager no longer exists.
    if (MoeOfLegends.Util.gameMan == null || MoeOfLegends.Util.gameMan.msgMan == null) {
      return;
    }
    MoeOfLegends.Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_NTF, this.onInventoryNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<InventoryNotify>().deserialize, true);
  }

  /// <summary>
  /// First pass: each item of a valid slot type that is equipped by unitId refreshes only its own
  /// slot.
  /// </summary>
  internal bool onInventoryNotify(byte majorId, int minorId, object msg) {
    var invNtf = msg as InventoryNotify;
    if (invNtf != null && invNtf.Inventories != null &&
        invNtf.Inventories.Count > 0) {
      var refreshed = false;
      for (int i = 0, iend = invNtf.Inventories.Count; i < iend; ++i) {
        if (invNtf.Inventories[i].SlotType >= 0 &&
            invNtf.Inventories[i].SlotType < (int)MOLStorage.SlotType.MAX) {
          var inv = invNtf.Inventories[i];
          if (inv.EquippedId != null && inv.EquippedId.Compare(unitId)) {
            refreshEquippedInventorySlots(inv.Id);
            refreshed = true;
          }
        }
      }
      // The counter drops once per message, not per item; e.g. from 3 the score refreshes on the
      // third refreshing message, and once at or below zero every refreshing message refreshes it.
      if (refreshed) {
        invNtfRefreshCounter -= 1;
        if(invNtfRefreshCounter <= 0) {
          refreshCombatScore();
        }
      }

      // Second pass: a matching pet refreshes its name and score when its level rises or its
      // quality differs, reloads the avatar only on a quality change, and stops at the first
      // match.
      for (int i = 0, iend = invNtf.Inventories.Count; i < iend; ++i) {
        if (invNtf.Inventories[i].SlotType == (int)MOLStorage.SlotType.PET) {
          var inv = invNtf.Inventories[i];
          if (inv.Id.Compare(unitId)) {
            var qualityChanged =
                MOLStorage.getPetQuality(inv.InvCode) != (int)this.quality;
            if (MOLStorage.getPetLevel(inv.InvCode) > this.level ||
                qualityChanged) {
              refreshName();
              refreshCombatScore();
              if(qualityChanged) {
                loadAvatar();
              }
            }
            break;
          }
        }
      }
    } else {
      // Logged when the message is null or has no inventories.
      Debug.LogError("Receive an interrupted InventoryNotify" +
          " message.");
    }

    // Returns true in every case, including a malformed message.
    return true;
  }
}
