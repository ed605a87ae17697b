/*
 * Drives the pet upgrade screen: it shows the selected pet's progress toward its next grade, lists
 * other pets that can be fed to it as materials, and sends the upgrade request to the game server.
 * The selected pet is not stored here but read through the owning PetPanel2's icon chooser, so
 * init must run before refresh does anything. Clicking material buttons adds their star value into
 * selectedStar, which feeds the experience slider preview and is capped by
 * getToMaxUpgradeTotalStar. The upgrade button packs the selected materials into a
 * PetUpgradeRequest; the server's inventory notice then replaces the selected pet, animates the
 * slider and re-runs refresh, while the upgrade response only unlocks the hero toggle. From
 * quality 3 up, progress toward the next step is split into four equal segments, each drawn as its
 * own 0–1 slider span.
 */
using System;
using System.Collections.Generic;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Fenbemex.ExMethod.Collection;
using Fenbemex.ExMethod.IOSSafeLinq;
using MoeOfLegends;
using Org.ValvoLix.Roc;
using UnityEngine;

/// <summary>
/// Lifecycle: initialize wires controls and network callbacks, starting runs startMessageCallback,
/// and terminate removes the callbacks again.
/// </summary>
public sealed class PetUpgradeSubPanel2 : NGUIExtraSubWidget, IDynamicLoadMessage
{
    // ---------------- Inspector Variables ----------------
    public UISprite nextLvIconSpr;
    public UILabel nextLvNameLab;
    /// <summary>
    /// Rebuilt in initialize with seven labels whatever the inspector holds; slot i shows the gain
    /// for attribute displayIdxMap[i].
    /// </summary>
    public UILabel[] attrAddLabArr;
    public NGUIExtraButton toMatSubPanelBtn;
    public GameObject petMatSubPanelGobj;
    public UISprite tipArrowSpr;
    /// <summary>
    /// Also rebuilt in initialize with seven labels; each gets only the attribute name for its
    /// display slot.
    /// </summary>
    public UILabel[] nextAttrLabArr;
    /// <summary>
    /// Parent for the loaded avatar model; refreshAvatar destroys its children before loading a new
    /// one.
    /// </summary>
    public GameObject nextLvModelPoint;
    public GameObject attributeSubPanelGobj;
    public UILabel expLab;
    public NGUIExtraSlider expSld;
    public UILabel selectedStarLab;
    /// <summary>
    /// Shows the next-grade item; its UserData holds that item code, or null when no next-grade
    /// code exists.
    /// </summary>
    public NGUIExtraIconButton petMainBtn;
    public NGUIExtraIconButton matTemplate;
    /// <summary>
    /// Pool of material buttons cloned from matTemplate; refreshMaterialButtons refills it between
    /// BeginCreateBlock and EndCreateBlock, and the upgrade request reads the isSelected flag of
    /// every button in it.
    /// </summary>
    public InstantiateList<NGUIExtraIconButton> matBtnList;
    public NGUIExtraButton upgradeBtn;
    public NGUIExtraTab filtersTab;
    public UILabel tipsLab;
    public UIScrollView petScrollView;

    // ---------------- Member Variables ----------------
    public Action<bool> onPetUpgrade;
    /// <summary>
    /// Run from starting when set.
    /// </summary>
    public Action startMessageCallback { get ;set ;}
    PetPanel2 petPanel;
    /// <summary>
    /// Total star value of the chosen materials; raised and lowered by onMaterialButtonsClicked and
    /// reset to zero by refreshMainDisplayPetIcon and onInventoryNotify.
    /// </summary>
    int selectedStar;
    /// <summary>
    /// Set by refresh from petHasNextUpgrade; while true the tab handler leaves the tip arrow
    /// hidden and material clicks cannot enable the upgrade button.
    /// </summary>
    bool currPetIsMaxUpgrade;
    /// <summary>
    /// Quality last seen for the selected pet, -1 until first read; compared with the next
    /// inventory notice to tell whether an upgrade raised quality.
    /// </summary>
    int lastPetUpgrade;
    /// <summary>
    /// Seven localized attribute names; refreshUpgradeAttributes reads them through displayIdxMap
    /// so the last name is shown first.
    /// </summary>
    readonly string[] ATTRIBUTE_NODE_NAMES = new string[] { Util._("PhyAtk"), Util._("PhyDef"), Util._("MagAtk"), Util._("MagDef"), Util._("Crit"), Util._("Parry"), Util._("HP") };

    // ---------------- Inner Class ----------------
    private class MaterialBtnUserData
    {
        /// <summary>
        /// Per-button payload: the pet inventory the button stands for and whether it is currently
        /// chosen as material.
        /// </summary>
        public InventoryInfo inv;
        public bool isSelected;

        public MaterialBtnUserData(InventoryInfo inv, bool isSelected)
        {
            this.inv = inv;
            this.isSelected = isSelected;
        }

    }
    // ---------------- Properties ----------------
    InventoryInfo currPet
    {
        // Reads the selection from the owning panel's icon chooser instead of storing it, so it is
        // null before init and whenever nothing is chosen; onInventoryNotify changes it by writing
        // that chooser.
        get
        {
            if (petPanel == null) return null;
            return petPanel.iconChoosePanel.currSelectedInv;
        }
    }

    /// <summary>
    /// Must run before refresh or any handler that reads currPet; until then currPet is null and
    /// refresh returns at once.
    /// </summary>
    public void init(PetPanel2 petPanel)
    {
        this.petPanel = petPanel;
    }

    /// <summary>
    /// Redraws the whole panel. inv, defaulting to the selected pet, drives the exp label, avatar
    /// choice, next-grade name and the current attribute panel, while the slider and upgrade
    /// attributes read the selected pet. With selectChange, lastPetUpgrade is reloaded from the
    /// selected pet's quality. refreshSld false leaves the slider untouched on the in-progress
    /// path; isRefreshAvatar false keeps the current model and is passed on to the equipment panel.
    /// </summary>
    public void refresh(InventoryInfo inv = null, bool forceRefrshIcon = false, bool refreshSld = true, bool selectChange = false, bool isRefreshAvatar = true)
    {
        if (currPet == null) return;
        if (inv == null) inv = currPet;
        if (selectChange)
        {
            lastPetUpgrade = Util.confMan.invBaseConf.getInfoById(currPet.InvCode).quality;
        }
        // Written with the current selection total, but refreshMainDisplayPetIcon near the end
        // zeroes selectedStar and rewrites this label.
        selectedStarLab.text = string.Format("{0} [f6e53a]{1}[-]", Util._("Will receive exp:"), selectedStar);

        PetUpgradeConf.Info petConf = null;
        // Key for the pet's current type and quality; a missing entry is only logged, leaving
        // petConf null so the grade block below is skipped.
        PetUpgradeConf.JoinKey petUpKey = new PetUpgradeConf.JoinKey(MOLStorage.getPetType(currPet.InvCode), MOLStorage.getPetQuality(currPet.InvCode));
        if (Util.confMan.petUpgradeConf.getJoinMap().ContainsKey(petUpKey))
        {
            petConf = Util.confMan.petUpgradeConf.getInfoByJoin(petUpKey);
        }
        else
        {
            Debug.LogError("Not find key: " + petUpKey.petType + " qua: " + petUpKey.quality + " currPet: " + currPet.InvCode);
        }

        if (petConf != null)
        {
            // petHasNextUpgrade chooses between the in-progress branch and the max-grade branch.
            if (petHasNextUpgrade(inv.InvCode))
            {
                PetUpgradeConf.Info nextLvUpgrade;
                getPetNextUpgrade(inv.InvCode, out nextLvUpgrade);
                if (nextLvUpgrade != null)
                {
                    // Shows stars inside the current segment over the segment size, e.g. 50/100
                    // for 250 stars when a 400-star step is split into four.
                    expLab.text = string.Format("{0}/{1}", (float)getPetStarDisplayValue(inv), getExpSegementInfo(inv));
                }

                if (refreshSld && nextLvUpgrade.costStars > 0)
                {
                    // value is the progress in the current segment and previewValue adds the
                    // chosen material stars: with 50 of 100 and selectedStar 30 they are 0.5 and
                    // 0.8.
                    expSld.value = (float)getPetStarDisplayValue(currPet) / getExpSegementInfo(currPet);
                    expSld.previewValue = (selectedStar + getPetStarDisplayValue(currPet)) / (float)getExpSegementInfo(currPet);
                }

                // Compares base attributes of the current code with the code one quality higher,
                // as produced by MOLStorage.addPetInvCodeQuality.
                refreshUpgradeAttributes(currPet, MOLStorage.addPetInvCodeQuality(currPet.InvCode, 1), false);
                if (isRefreshAvatar)
                {
                    // When the next step raises quality, the next-grade model (code plus 1000000)
                    // is shown, otherwise the current one.
                    if (toNextLvIsUpQuality(inv))
                    {
                        refreshAvatar(currPet.InvCode + 1000000);
                    }
                    else
                    {
                        refreshAvatar(currPet.InvCode);
                    }
                }
                // A grade is still reachable: arrow visible and both buttons usable.
                tipArrowSpr.alpha = 1f;
                upgradeBtn.Enable = true;
                toMatSubPanelBtn.Enable = true;
                currPetIsMaxUpgrade = false;
            }
            else
            {
                refreshUpgradeAttributes(currPet, currPet.InvCode, true);
                if (isRefreshAvatar) refreshAvatar(currPet.InvCode);
                expLab.text = Util._("Pet has reached the maximum grade");
                upgradeBtn.Enable = false;
                toMatSubPanelBtn.Enable = false;
                tipArrowSpr.alpha = 0f;
                currPetIsMaxUpgrade = true;
                // Stops any slider animation before pinning value and preview to full.
                expSld.StopAnimValue();
                expSld.value = 1f;
                expSld.previewValue = 1f;
            }
        }

        if (petConf == null || hasNextUpgrade(currPet.InvCode))
        {
            upgradeBtn.Enable = false;
        }
        // The material list is rebuilt here only while the material tab is shown; switching to
        // that tab rebuilds it otherwise.
        if (filtersTab.SelectedIndex == 1)
        {
            refreshMaterialButtons();
        }

        // Runs after refreshMaterialButtons, so the freshly unselected buttons and the zeroed
        // selectedStar agree.
        refreshMainDisplayPetIcon();
        refreshNextLvNameInfo(inv);
        // The shared attribute and equipment panels of the owning PetPanel2 are refreshed as well.
        petPanel.attrDisplaySubPanel.refreshCurrAttribute(inv);
        petPanel.equipmentSubPanel.setup(false, petPanel.iconChoosePanel.currSelectedInv.Id, isRefreshAvatar);

    } 

    /// <summary>
    /// True when getPetNextUpgrade finds a next step and either that step's quality is below 6 or
    /// the pet is not at segment index 3 or more with quality 5 or more. The segment index comes
    /// from getExpSegementInfo(), which always reads the selected pet, not invCode. Example:
    /// quality 5, next step quality 6 and segment index 3 give false.
    /// </summary>
    bool petHasNextUpgrade(int invCode)
    {
        PetUpgradeConf.Info nextLvUpgrade = null;
        bool b = getPetNextUpgrade(invCode, out nextLvUpgrade);
        bool isUpQuality = nextLvUpgrade == null ? false : nextLvUpgrade.quality < 6;
        bool isMaxSection = true;
        if ((getExpSegementInfo() >= 3 && MOLStorage.getPetQuality(invCode) >= 5))
        {
            isMaxSection = false;
        }
        return b && (isUpQuality || isMaxSection);
    }

    /// <summary>
    /// Each inspector field left empty is looked up by child name; the two attribute label arrays
    /// are always rebuilt with seven entries.
    /// </summary>
    protected override void initialize()
    {
        base.initialize();
        registerNetworkMessage();

        attrAddLabArr = new UILabel[7];
        for (int i = 0; i < attrAddLabArr.Length; i++)
        {
            attrAddLabArr[i] = this.getChildControl<UILabel>("lab_attr_add_" + i.ToString(F.Char26));
        }
        if (nextLvNameLab == null) nextLvNameLab = transform.FindAllChild<UILabel>("lab_next_lv_name");
        if (nextLvIconSpr == null) nextLvIconSpr = transform.FindAllChild<UISprite>("spr_hero_type_icon");
        if (toMatSubPanelBtn == null) toMatSubPanelBtn = this.getChildControl<NGUIExtraButton>("btn_mat");
        toMatSubPanelBtn.clickCallbacks.Add(onToMatSubPanelBtnClicked);

        if (petMatSubPanelGobj == null) petMatSubPanelGobj = CachedTr.getChildBone("pet_mat_sub_panel").gameObject;
        if (tipArrowSpr == null) tipArrowSpr = this.getChildControl<UISprite>("spr_arrow");
        nextAttrLabArr = new UILabel[7];
        for (int i = 0; i < nextAttrLabArr.Length; i++)
        {
            nextAttrLabArr[i] = this.getChildControl<UILabel>("lab_attr_" + i.ToString());
        }
        if (nextLvModelPoint == null) nextLvModelPoint = CachedTr.getChildBone("model_point").gameObject;
        if (attributeSubPanelGobj == null) attributeSubPanelGobj = CachedTr.getChildBone("attribute_sub_panel").gameObject;
        if (petMainBtn == null) petMainBtn = this.getChildControl<NGUIExtraIconButton>("btn_pet");
        if (matTemplate == null) matTemplate = this.getChildControl<NGUIExtraIconButton>("btn_material_template");
        // The template carries the material click handler; the handler ignores any button whose
        // UserData is not MaterialBtnUserData.
        matTemplate.clickCallbacks.Add(onMaterialButtonsClicked);

        if (expLab == null) expLab = this.getChildControl<UILabel>("lab_exp");
        if (expSld == null) expSld = this.getChildControl<NGUIExtraSlider>("sld_exp");
        if (selectedStarLab == null) selectedStarLab = this.getChildControl<UILabel>("lab_cost_star_desc");
        if (upgradeBtn == null) upgradeBtn = this.getChildControl<NGUIExtraButton>("btn_upgrade");
        upgradeBtn.clickCallbacks.Add(onBtnUpgradeClicked);
        if (filtersTab == null) filtersTab = this.getChildControl<NGUIExtraTab>("tab_filters");
        filtersTab.onTabChangeE += onTabFiltersChanged;

        if (petScrollView == null) petScrollView = this.getChildControl<UIScrollView>("scroll_view_materials");
        if (tipsLab == null) tipsLab = this.getChildControl<UILabel>("lab_tips_label");
        matBtnList = new InstantiateList<NGUIExtraIconButton>(matTemplate, -1);
        // Hidden right after the pool is built, so only created clones show in the list.
        matTemplate.gameObject.SetActive(false);
        // -1 means no quality is recorded yet; onInventoryNotify seeds it lazily.
        lastPetUpgrade = -1;

    }

    protected override void starting()
    {
        base.starting();

        if (startMessageCallback != null)
        {
            startMessageCallback();
        }
    }
    
    /// <summary>
    /// Shows the next-grade item on petMainBtn with the combat-score gain, or a max-quality tip
    /// when no next-grade code exists, then clears the material selection total.
    /// </summary>
    void refreshMainDisplayPetIcon()
    {

        if (currPet == null) return;

        // Next-grade codes sit 1000000 above the current code, the same step getPetNextUpgrade
        // checks.
        int uniqueIdInvCode = currPet.InvCode + 1000000;
        if (Util.confMan.invBaseConf.getUniqueIdMap().ContainsKey(uniqueIdInvCode))
        {
            InvBaseConf.Info nextLvInvBaseInfo = Util.confMan.invBaseConf.getInfoById(uniqueIdInvCode);
            InvBaseConf.Info currInvBaseInfo = Util.confMan.invBaseConf.getInfoById(currPet.InvCode);
            float nextCombatScore = MOLStorage.calcInventoryCombatScore(nextLvInvBaseInfo);
            float currCombatScore = MOLStorage.calcInventoryCombatScore(currInvBaseInfo);
            // The gain is taken relative to the next grade's score: scores 1000 and 1200 give
            // 200/1200*100 ≈ 16.7, shown as 17% by the f0 format.
            tipsLab.text = string.Format(Util._("[924a27]Level up combat increase:[1f991c]{0:f0}%[-][-]"), (nextCombatScore - currCombatScore) / nextCombatScore * 100);
            petMainBtn.UserData = uniqueIdInvCode;
            refreshMaterialButton(petMainBtn, uniqueIdInvCode);
        }
        else
        {
            petMainBtn.UserData = null;
            tipsLab.text = Util._("Already max quality");
        }

        // Zeroing here resets the selection total on every panel or tab refresh; the buttons'
        // flags are reset separately in refreshMaterialButtons.
        selectedStar = 0;
        selectedStarLab.text = string.Format("{0} [43ff3e]{1}[-]", Util._("Will receive exp:"), selectedStar);
        // The preview is only recomputed while a next step exists, since
        // getExpSegementInfo(InventoryInfo) reads that step's cost.
        if (hasNextUpgrade(currPet.InvCode)) expSld.previewValue = (selectedStar + getPetStarDisplayValue(currPet)) / (float)getExpSegementInfo(currPet);
    }
   
    /// <summary>
    /// Shows the per-attribute gain of the next step. Passing -1 only fills the name labels with a
    /// placeholder and stops.
    /// </summary>
    void refreshUpgradeAttributes(InventoryInfo currUpgradeInv, int nextLvInvCode = -1, bool isMaxLv = false)
    {
        if (nextLvInvCode == -1)
        {
            for (int i = 0; i < nextAttrLabArr.Length; i++)
            {
                nextAttrLabArr[i].text = "[43ff3e]--[-]";
            }
            return;
        }
        // Thirty-slot buffers filled by MOLStorage; only the seven slots reached through
        // displayIdxMap are shown.
        int[] nextAttrValues = new int[30];
        int[] upgradeAddAttrValues = new int[30];
        int[] currAttrValues = new int[30];
        int[] currLvAttrValues = new int[30];
        MOLStorage.fetchPetAttributes(currUpgradeInv, ref currAttrValues);
        MOLStorage.fetchPetBaseAttributes(currUpgradeInv.InvCode, ref currLvAttrValues);
        MOLStorage.fetchPetBaseAttributes(nextLvInvCode, ref nextAttrValues);
        for (int i = 0; i < currAttrValues.Length; i++)
        {
            // The gain is a quarter of the base difference between the two codes, with integer
            // division: 200 and 100 give 25, 103 and 100 give 0.
            upgradeAddAttrValues[i] = (nextAttrValues[i] - currLvAttrValues[i]) / 4;
        }
        // Label slot 0 shows attribute 6 (HP in ATTRIBUTE_NODE_NAMES); slots 1 to 6 show
        // attributes 0 to 5.
        int[] displayIdxMap = new int[] { 6, 0, 1, 2, 3, 4, 5 };
        for (int i = 0; i < nextAttrLabArr.Length; i++)
        {
            if (isMaxLv)
            {
                // At max grade every gain reads MAX and its arrow is hidden.
                attrAddLabArr[i].text = string.Format("[43ff3e]MAX[-]");
                nextAttrLabArr[i].text = string.Format("{0}: ", ATTRIBUTE_NODE_NAMES[displayIdxMap[i]]);
                attrAddLabArr[i].transform.FindAllChild<UISprite>("arrow").cachedGameObject.SetActive(false);
            }
            else
            {
                // Gains that are not positive are shown as 0 rather than negative.
                bool isAdded = upgradeAddAttrValues[displayIdxMap[i]] > 0;
                attrAddLabArr[i].transform.FindAllChild<UISprite>("arrow").cachedGameObject.SetActive(true);
                attrAddLabArr[i].text = string.Format("[43ff3e]{0}[-]", isAdded ? upgradeAddAttrValues[displayIdxMap[i]].ToString() : "0");
                nextAttrLabArr[i].text = string.Format("{0}: ", ATTRIBUTE_NODE_NAMES[displayIdxMap[i]]);
            }
           
         }
    }

    /// <summary>
    /// Replaces the model under nextLvModelPoint: old children are destroyed first (Unity removes
    /// them at the end of the frame), then the model prefab and its idle1 clip load asynchronously
    /// into the same point. -1 just clears it; a code missing from either the hero or the resource
    /// table is logged and leaves the point empty.
    /// </summary>
    void refreshAvatar(int invCode = -1)
    {

        nextLvModelPoint.transform.ChildForEach(m =>
        {
            GameObject.Destroy(m.gameObject);
        });

        if (invCode == -1) return;

        if (!Util.confMan.mobHeroConf.getUniqueIdMap().ContainsKey(invCode))
        {
            Debug.LogError("Not find mob hero table conf : " + invCode);
            return;
        }
        MobHeroConf.Info mobHeroConfInfo = Util.confMan.mobHeroConf.getInfoById(invCode);
        if (!Util.confMan.mobResourceConf.getUniqueIdMap().ContainsKey(mobHeroConfInfo.resId))
        {
            Debug.LogError("Not find mob resource table conf : " + mobHeroConfInfo.resId);
            return;
        }
        MobResourceConf.Info mobRescourceConfInfo = Util.confMan.mobResourceConf.getInfoById(mobHeroConfInfo.resId);
        Util.resMan.loadResource("prefabs/characters/" + mobRescourceConfInfo.filename, mobRescourceConfInfo.objectName,
            typeof(MOLMob), 0, MoeOfLegends.Util.onUIAvatarLoaded, nextLvModelPoint.transform, "Small", false, false);
        Util.resMan.loadResource("prefabs/animations/" + mobRescourceConfInfo.animFilename, "idle1",
            typeof(AnimationClip), 0, MoeOfLegends.Util.onUIAvatarAnimationLoaded, nextLvModelPoint.transform, "Small", false, false);
    }

    /// <summary>
    /// Rebuilds the material list from every pet inventory, dropping the selected pet and any pet
    /// in formation 0 or 1, in the mine formation, holding equipment, or listed by getMinePetInfo.
    /// </summary>
    void refreshMaterialButtons()
    {
        if (currPet == null) return;

        List<InventoryInfo> invs = Util.gameMan.storage.getInventoriesByFilter(MOLStorage.SlotType.PET, inv =>
        {
            return true;
        });

        invs = invs.SkipWhere(m => currPet.Id.Compare(m.Id))
            .SkipWhere(m => Util.gameMan.player.isPetInFormation(m.Id, 0))
            .SkipWhere(m => Util.gameMan.player.isPetInFormation(m.Id, 1))
            .SkipWhere(m => Util.gameMan.player.isPetInMineFormation(m.Id))
            .SkipWhere(m => Util.gameMan.storage.isPetHasEquipment(m.Id))
            .ToList();


        PID[] minePetInfo = Util.gameMan.player.getMinePetInfo();
        if (minePetInfo != null)
        {
            invs = invs.SkipWhere(m => minePetInfo.Any(m2 => m2.Compare(m.Id))).ToList();
        }

        // Quality ascending first; List.Sort is not stable, so pets of equal quality keep no set
        // order.
        invs.Sort((invL, invR) =>
        {
            InvBaseConf.Info infoL = Util.confMan.invBaseConf.getInfoById(invL.InvCode);
            InvBaseConf.Info infoR = Util.confMan.invBaseConf.getInfoById(invR.InvCode);
            return infoL.quality - infoR.quality;
        });

        // Pets of the selected pet's type are pulled out and ordered by material star value
        // ascending.
        List<InventoryInfo> sameTypeInvs = invs.Where(m => MOLStorage.getPetType(m.InvCode) == MOLStorage.getPetType(currPet.InvCode)).ToList();
        sameTypeInvs.Sort((l, r) =>
        {
            return (int)getPetMatStar(l) - (int)getPetMatStar(r);
        });

        // Other types keep the quality order, same-type pets are appended, then the list is
        // reversed: same-type pets come first from highest star value, followed by other types
        // from highest quality down.
        invs = invs.Where(m => !(MOLStorage.getPetType(m.InvCode) == MOLStorage.getPetType(currPet.InvCode))).ToList();
        invs.AddRange(sameTypeInvs);
        invs.Reverse();

        matBtnList.BeginCreateBlock();
        for (int i = 0; i < invs.Count; i++)
        {
            NGUIExtraIconButton newBtn = matBtnList.Create();
            refreshMaterialButton(newBtn, invs[i]);
            newBtn.UserData = new MaterialBtnUserData(invs[i], false);
            // Clearing first keeps exactly one material handler on a reused button.
            newBtn.clickCallbacks.Clear();
            newBtn.clickCallbacks.Add(onMaterialButtonsClicked);
            newBtn.showOverlayer(0, false);
        }
        matBtnList.EndCreateBlock();

        // Every pooled button is marked unselected, matching the zero selectedStar set afterwards
        // by refreshMainDisplayPetIcon.
        matBtnList.ForEach(m =>
        {
            (m.UserData as MaterialBtnUserData).isSelected = false;
        });

        matBtnList.PositionGridVSort<NGUIExtraIconButton>(Vector2.zero, 208f, -90f, 2);
        petScrollView.ResetPositionEx();

    }

    /// <summary>
    /// Fills a button for an owned pet: name, level, material star value including that pet's own
    /// stars, quality-colored frame, and an icon loaded asynchronously from its atlas bundle, whose
    /// asset name is the file name without .unity3d.
    /// </summary>
    void refreshMaterialButton(NGUIExtraIconButton btn, InventoryInfo inv)
    {
        InvBaseConf.Info invInfo = Util.confMan.invBaseConf.getInfoById(inv.InvCode);
        btn.setText(invInfo.name);
        if (btn.txtLayers.Length > 0)
        {
            btn.txtLayers[0].text = string.Format("Lv.{0}", MOLStorage.getPetLevel(inv.InvCode));
            btn.txtLayers[1].text = string.Format("EXP {0}", getPetMatStar(inv));
        }
        btn.frameSpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)invInfo.quality);
        btn.showFrame(true);
        Util.resMan.loadResource("prefabs/icons/" + invInfo.iconFileName, invInfo.iconFileName.Replace(".unity3d", string.Empty), typeof(UIAtlas), 0, MoeOfLegends.Util.onUISpriteLoaded,
            new MoeOfLegends.Util.UISpriteLoadedUserData(btn.contentSpr, invInfo.iconSpriteName), "Icon", false, false);
        btn.showContent(true);
    }

    /// <summary>
    /// Same as the inventory overload but for a bare item code, so the star value comes from config
    /// alone through getPetMatStar(int); refreshMainDisplayPetIcon uses it for the next-grade
    /// preview.
    /// </summary>
    void refreshMaterialButton(NGUIExtraIconButton btn, int invCode)
    {
        InvBaseConf.Info invInfo = Util.confMan.invBaseConf.getInfoById(invCode);
        btn.setText(invInfo.name);
        if (btn.txtLayers.Length > 0)
        {
            btn.txtLayers[0].text = string.Format("Lv.{0}", MOLStorage.getPetLevel(invCode));
            btn.txtLayers[1].text = string.Format("EXP {0}", getPetMatStar(invCode));
        }
        btn.frameSpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)invInfo.quality);
        btn.showFrame(true);
        Util.resMan.loadResource("prefabs/icons/" + invInfo.iconFileName, invInfo.iconFileName.Replace(".unity3d", string.Empty), typeof(UIAtlas), 0, MoeOfLegends.Util.onUISpriteLoaded,
            new MoeOfLegends.Util.UISpriteLoadedUserData(btn.contentSpr, invInfo.iconSpriteName), "Icon", false, false);
        btn.showContent(true);
    }

    /// <summary>
    /// The parameter hides the currPet property, so name and class icon follow the pet passed in;
    /// the icon index is the hero table's clazz for that item.
    /// </summary>
    void refreshNextLvNameInfo(InventoryInfo currPet)
    {
        nextLvNameLab.text = getNextLvNameDisplay(currPet);
        int clazz = Util.confMan.mobHeroConf.getInfoById(currPet.toInvBaseInfo().id).clazz;
        nextLvIconSpr.spriteName = MOLHero.classIconSpriteNames[clazz];
    }

    /// <summary>
    /// Clones template under the template's parent. Setting Transform.parent keeps the world
    /// position, so local position and scale are reset after reparenting; the clone is activated
    /// because the template is hidden.
    /// </summary>
    NGUIExtraIconButton createMatButton(NGUIExtraIconButton template, string name, NGUIExtraControl.ClickCallback clickCallback)
    {
        NGUIExtraIconButton btn = GameObject.Instantiate(template) as NGUIExtraIconButton;
        btn.name = name;
        btn.CachedTr.position = Vector3.zero;
        btn.CachedTr.localScale = Vector3.one;
        btn.CachedTr.parent = template.CachedTr.parent;
        btn.CachedTr.localPosition = Vector3.zero;
        btn.CachedTr.localScale = Vector3.one;
        btn.clickCallbacks.Add(clickCallback);
        btn.CachedGo.SetActive(true);
        return btn;
    }

    /// <summary>
    /// True when a next step exists, without the segment rule that petHasNextUpgrade adds.
    /// </summary>
    bool hasNextUpgrade(int invCode)
    {
        PetUpgradeConf.Info nextLvUpgrade = null;
        return getPetNextUpgrade(invCode, out nextLvUpgrade);
    }

    /// <summary>
    /// A next step needs both an upgrade config for the same type at quality+1 and an item entry at
    /// invCode+1000000; otherwise nextLvUpgrade stays null and false is returned.
    /// </summary>
    bool getPetNextUpgrade(int invCode, out PetUpgradeConf.Info nextLvUpgrade)
    {
        bool b = false;
        nextLvUpgrade = null;
        PetUpgradeConf.JoinKey petUpKey = new PetUpgradeConf.JoinKey(MOLStorage.getPetType(invCode), MOLStorage.getPetQuality(invCode) + 1);
        if (Util.confMan.petUpgradeConf.getJoinMap().ContainsKey(petUpKey) && Util.confMan.invBaseConf.getUniqueIdMap().ContainsKey(invCode + 1000000))
        {
            nextLvUpgrade = Util.confMan.petUpgradeConf.getInfoByJoin(petUpKey);
            b = true;
        }
        return b;
    }
    /// <summary>
    /// 获取当前宠物到满级所需的stars
    /// </summary>
    long getToMaxUpgradeTotalStar(int invCode, long currStar)
    {
        // Walks grades upward by 1000000 until getPetNextUpgrade fails. The first step's cost is
        // reduced by currStar, later steps add their full cost, then 100 is added. With costs 400
        // and 800 and currStar 150: 250 + 800 + 100 = 1150.
        long totalStar = 0;
        int currUpgradeInvCode = invCode;
        PetUpgradeConf.Info nextLvUpgrade = null;
        if (getPetNextUpgrade(currUpgradeInvCode, out nextLvUpgrade))
        {
            totalStar += nextLvUpgrade.costStars - currStar;
            currUpgradeInvCode += 1000000;
        }
        while (getPetNextUpgrade(currUpgradeInvCode, out nextLvUpgrade))
        {
            totalStar += nextLvUpgrade.costStars;
            currUpgradeInvCode += 1000000;
        }
        return totalStar + 100;
    }
    /// <summary>
    /// 获取当前升级到下一底进阶所需的最大星星数量
    /// </summary>
    long getToNextQualityRequireStar(int invCode)
    {
        // Cost of the next step; callers must make sure a next step exists, as nextLvUpgrade is
        // read without a check.
        PetUpgradeConf.Info nextLvUpgrade = null;
        getPetNextUpgrade(invCode, out nextLvUpgrade);
        return nextLvUpgrade.costStars;
    }

    /// <summary>
    /// Stars into the current segment: Star modulo the segment size, e.g. Star 250 with segment 100
    /// gives 50. Expects a positive segment size.
    /// </summary>
    long getPetStarDisplayValue(InventoryInfo currPet)
    {
        long lvSegment = getExpSegementInfo(currPet);
        return currPet.Star % lvSegment;
    }

    /// <summary>
    /// Star value a pet gives as material. The base comes from the star config for its quality; a
    /// pet of the selected pet's type gives ten times the base plus its own Star, another type
    /// gives the base plus Star/10 in integer division. Base 5 and Star 40: same type 90, other
    /// type 9.
    /// </summary>
    long getPetMatStar(InventoryInfo inv)
    {
        long petMatStar = -1;
        PetUpgradeStarConf.Info info = Util.confMan.petUpgradeStarConf.getInfoByQuality(MOLStorage.getPetQuality(inv.InvCode));
        petMatStar = info.star;
        if (MOLStorage.getPetType(currPet.InvCode) == MOLStorage.getPetType(inv.InvCode))
        {
            petMatStar *= 10;
            petMatStar += inv.Star;
        }
        else
        {
            petMatStar += inv.Star / 10;
        }
        return petMatStar;
    }

    /// <summary>
    /// Config-only value for an item code: the base, times ten when it shares the selected pet's
    /// type.
    /// </summary>
    long getPetMatStar(int invCode)
    {
        long petMatStar = -1;
        PetUpgradeStarConf.Info info = Util.confMan.petUpgradeStarConf.getInfoByQuality(MOLStorage.getPetQuality(invCode));
        petMatStar = info.star;
        if (MOLStorage.getPetType(currPet.InvCode) == MOLStorage.getPetType(invCode))
        {
            petMatStar *= 10;
        }
        return petMatStar;
    }

    /// <summary>
    /// Segment index from storage for the selected pet; the out cost is discarded.
    /// </summary>
    int getExpSegementInfo()
    {
        long maxUpgradeCost = 0;
        return Util.gameMan.storage.getPetExpSegementInfo(currPet, out maxUpgradeCost);
    }

    /// <summary>
    /// Below quality 3 the whole next-step cost counts as one segment and index 0 is returned;
    /// otherwise the star total and both costs go to the four-threshold overload.
    /// </summary>
    int getExpSegementInfo(InventoryInfo currPet, out float lvSegment)
    {
        if (MOLStorage.getPetQuality(currPet.InvCode) < 3)
        {
            lvSegment = getToNextQualityRequireStar(currPet.InvCode);
            return 0;
        }
        int nextLvValue = getUpgradeRequireStar(currPet.InvCode);
        long currLvValue = getToNextQualityRequireStar(currPet.InvCode);
        return getExpSegementInfo(currPet.Star, nextLvValue, currLvValue, out lvSegment);
    }
  
    /// <summary>
    /// Label for what the next step yields. Below quality 3 it is the next-quality item name. From
    /// quality 5 it is the current name with +n, n being segment index + 1 capped at 3. At quality
    /// 3 or 4 it is the current name with +(index + 1), or the next-quality name once the index
    /// reaches 3; e.g. quality 4 with index 1 gives +2.
    /// </summary>
    string getNextLvNameDisplay(InventoryInfo inv)
    {
        InvBaseConf.Info invInfo = inv.toInvBaseInfo();
        long upgradeRequireStar = 0;
        int currSegType = 0;
        if (invInfo.quality < 3)
        {
            return MOLStorage.addPetInvCodeQualityToInvBaseInfo(inv.toInvBaseInfo().id, 1).getNameWithQualityColor(true);
        }
        if (invInfo.quality >= 5)
        {
            currSegType = Util.gameMan.storage.getPetExpSegementInfo(inv, out upgradeRequireStar);
            if (currSegType >= 3)
            {
                return inv.toInvBaseInfo().getNameWithQualityColor(true, string.Format("+{0}", 3));
            }
            else
            {
                return inv.toInvBaseInfo().getNameWithQualityColor(true, string.Format("+{0}", currSegType + 1));
            }
        }
        currSegType = Util.gameMan.storage.getPetExpSegementInfo(inv, out upgradeRequireStar);
        if (currSegType >= 3)
        {
            return MOLStorage.addPetInvCodeQualityToInvBaseInfo(inv.toInvBaseInfo().id, 1).getNameWithQualityColor(true);
        }
        else
        {
            return inv.toInvBaseInfo().getNameWithQualityColor(true, string.Format("+{0}", currSegType + 1));
        }
    }

    /// <summary>
    /// True below quality 3 or when the segment index is 3 or more; the index always comes from the
    /// selected pet, not inv.
    /// </summary>
    bool toNextLvIsUpQuality(InventoryInfo inv)
    {
        InvBaseConf.Info invInfo = inv.toInvBaseInfo();
        if (invInfo.quality < 3)
        {
            return true;
        }
        int currSegType = getExpSegementInfo();
        if (currSegType >= 3)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Splits the range from currLvValue to nextLvValue into four equal thresholds and returns how
    /// many lie below currValue (0 to 4); expSegmentCount gets the highest such threshold, or the
    /// first when none. With 0 and 400 the thresholds are 100, 200, 300 and 400; currValue 250
    /// returns 2 with 200, currValue 50 returns 0 with 100.
    /// </summary>
    int getExpSegementInfo(float currValue, float currLvValue, float nextLvValue, out float expSegmentCount)
    {
        expSegmentCount = -1;
        float[] all = new float[4];
        for (int i = 1, j = 0; i <= all.Length; i++, j++)
        {
            all[j] = currLvValue + (nextLvValue - currLvValue) / 4 * i;
        }
        int index = all.LastIndexOf(m => m < currValue);
        if (index != -1)
        {
            expSegmentCount = all.ElementAt(index);
        }
        else
        {
            expSegmentCount = all.FirstOrDefault();
        }
        return 1 + index;
    }

    /// <summary>
    /// Segment size: the next step's cost, whole below quality 3 and quartered in integer division
    /// from quality 3 up, e.g. 400 gives 100.
    /// </summary>
    long getExpSegementInfo(InventoryInfo currPet)
    {
        long currLvValue = getToNextQualityRequireStar(currPet.InvCode);
        if (currPet.toInvBaseInfo().quality < 3)
        {
            return currLvValue;
        }
        return currLvValue / 4;
    }

    /// <summary>
    /// Cost of the step at the pet's current quality, 0 when the key is missing; narrowed to int.
    /// </summary>
    int getUpgradeRequireStar(int invCode)
    {
        long costStars = 0;
        PetUpgradeConf.JoinKey petUpKey = new PetUpgradeConf.JoinKey(MOLStorage.getPetType(invCode), MOLStorage.getPetQuality(invCode));
        PetUpgradeConf.Info petUpInfo = Util.confMan.petUpgradeConf.getInfoByJoin(petUpKey);
        if (Util.confMan.petUpgradeConf.getJoinMap().ContainsKey(petUpKey))
        {
            petUpInfo = Util.confMan.petUpgradeConf.getInfoByJoin(petUpKey);
            costStars = petUpInfo.costStars;
        }
        return (int)costStars;
    }

    // ---------------- Message Callback ----------------
    void onToMatSubPanelBtnClicked(NGUIExtraControl sender)
    {
        // Switches the filter tab to the material tab.
        filtersTab.SelectedIndex = 1;
    }

    /// <summary>
    /// Tab 0 shows the attributes and replays idle1 on the avatar; tab 1 shows and rebuilds the
    /// material list. The arrow is only toggled while a grade is reachable, so the max-grade state
    /// keeps it hidden. Both end by zeroing selectedStar through refreshMainDisplayPetIcon.
    /// </summary>
    void onTabFiltersChanged(NGUIExtraControl oldTab, NGUIExtraControl newTab)
    {
        int tabIndex = filtersTab.getTabIndex(newTab);
        switch (tabIndex)
        {
            case 0:
                if (!currPetIsMaxUpgrade) tipArrowSpr.alpha = 1f;
                attributeSubPanelGobj.SetActive(true);
                petMatSubPanelGobj.SetActive(false);
                nextLvModelPoint.transform.ChildForEach(m =>
                {
                    if (m.animation != null)
                    {
                        m.animation.Play("idle1");
                    }
                });
                break;
            case 1:
                if (!currPetIsMaxUpgrade) tipArrowSpr.alpha = 0f;
                attributeSubPanelGobj.SetActive(false);
                petMatSubPanelGobj.SetActive(true);
                refreshMaterialButtons();
                break;
        }
        refreshMainDisplayPetIcon();
    }

    void onMaterialButtonsClicked(NGUIExtraControl sender)
    {
        MaterialBtnUserData userData = sender.UserData as MaterialBtnUserData;
        NGUIExtraIconButton btn = (NGUIExtraIconButton)sender;
        if (userData != null)
        {
            userData.isSelected = !userData.isSelected;
            // With no next step any click is undone and the max-grade notice is shown.
            if (!hasNextUpgrade(currPet.InvCode))
            {
                userData.isSelected = false;
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Pet has reached the maximum grade"), Color.clear, Color.clear);
                return;
            }
            int matPetStar = (int)getPetMatStar(userData.inv);

            if (userData.isSelected)
            {

                // Selection is refused when it would push the total beyond
                // getToMaxUpgradeTotalStar; with limit 1150, selectedStar 1100 plus a material
                // worth 90 is rejected, while 1000 plus 90 is kept.
                if (selectedStar + matPetStar > getToMaxUpgradeTotalStar(currPet.InvCode, currPet.Star))
                {
                    userData.isSelected = false;
                    if (currPetIsMaxUpgrade || petHasNextUpgrade(currPet.InvCode))
                    {
                        Util.nguiExtraMan.uiNotice.showNotice(Util._("Already max quality"), Color.clear, Color.clear);
                    }
                    else
                    {
                        Util.nguiExtraMan.uiNotice.showNotice(Util._("Already more than enough, the hero quality to burst!"), Color.clear, Color.clear);
                    }
                }
                else
                {
                    selectedStar += matPetStar;
                }
            }
            else
            {
                // Deselecting subtracts the same value, so each button's contribution is added and
                // removed as a pair.
                selectedStar -= matPetStar;
            }


            // The upgrade button needs at least one star chosen and a grade still reachable.
            if (selectedStar > 0 && !currPetIsMaxUpgrade)
            {
                upgradeBtn.Enable = true;
            }
            else
            {
                upgradeBtn.Enable = false;
            }
            expSld.previewValue = (selectedStar + getPetStarDisplayValue(currPet)) / (float)getExpSegementInfo(currPet);
            selectedStarLab.text = string.Format("{0} [43ff3e]{1}[-]", Util._("Will receive exp:"), selectedStar);
            btn.showOverlayer(0, userData.isSelected);

        }
    }

    void onBtnUpgradeClicked(NGUIExtraControl sender)
    {
        // Ignored while a previous upgrade is marked in progress, with no pet selected, or with
        // nothing chosen.
        if (Util.gameMan.isDoing(GameMan.DoingThing.PET_UPGRADE)) return;
        if (currPet == null) return;
        if (selectedStar == 0) return;

        PetUpgradeConf.JoinKey petUpKey = new PetUpgradeConf.JoinKey(MOLStorage.getPetType(currPet.InvCode), MOLStorage.getPetQuality(currPet.InvCode) + 1);
        if (!Util.confMan.petUpgradeConf.getJoinMap().ContainsKey(petUpKey) || !Util.confMan.invBaseConf.getUniqueIdMap().ContainsKey(currPet.InvCode + 1000000))
        {
            Util.nguiExtraMan.uiNotice.showNotice(Util._("Pet has reached the maximum grade"), Color.clear, Color.clear);
        }

        // Collects the pet id of every selected button and sends them with the selected pet's id;
        // the hero toggle stays locked until onPetUpgradeResponse.
        Action excuteUpgrade = () =>
        {
            List<PID> matInvIds = new List<PID>();
            foreach (NGUIExtraIconButton btn in matBtnList)
            {
                MaterialBtnUserData d = btn.UserData as MaterialBtnUserData;
                if (d != null && d.isSelected)
                {
                    matInvIds.Add(d.inv.Id);
                }
            }

            PetUpgradeRequest upgradeRequest = new PetUpgradeRequest();
            upgradeRequest.PetInvId = currPet.Id;
            upgradeRequest.MaterialInvIds = matInvIds;
            Util.gameMan.msgMan.send<PetUpgradeRequest>((byte)upgradeRequest.MajorId, (int)upgradeRequest.MinorId, upgradeRequest,
                    ThriftSerializerPool.getInstance().getSerializer<PetUpgradeRequest>());
            
            petPanel.iconChoosePanel.LockHeroToggle  = true;
        };

        // A confirmation prompt appears when any selected material is above quality 3; only
        // confirming sends the request and calls setDoing for PET_UPGRADE.
        if (matBtnList.Where(m => (m.UserData as MaterialBtnUserData).isSelected).Any(m => MOLStorage.getPetQuality((m.UserData as MaterialBtnUserData).inv.InvCode) > 3))
        {
            NGUIExtraNoticePrompt noti = Util.nguiExtraMan.uiNotice.showPrompt(Util._("Selected high-quality content hero, whether to continue?"), false, true, Color.clear, Color.clear,
                    delegate(object userData2)
                    {
                        excuteUpgrade();
                        Util.gameMan.setDoing(GameMan.DoingThing.PET_UPGRADE, 5);
                    });

            Vector3 pos = noti.transform.localPosition;
            pos.z = -200f;
            noti.transform.localPosition = pos;
        }
        else
        {
            excuteUpgrade();
        }
    }

    /// <summary>
    /// Clears the slider preview when the chooser selection changes.
    /// </summary>
    void onSelectChangeIconChoosePanel(NGUIExtraControl sender)
    {
        expSld.previewValue = 0;
    }

    /// <summary>
    /// Removes both message callbacks before the base teardown.
    /// </summary>
    protected override void terminate()
    {
        unregisterNetworkMessage();
        base.terminate();
    }

    private void registerNetworkMessage()
    {
        // Inventory notices go to onInventoryNotify and upgrade responses to onPetUpgradeResponse,
        // each decoded with the protocol's serializer.
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_NTF, this.onInventoryNotify, ThriftSerializerPool.getInstance().getSerializer<InventoryNotify>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PET_UPGRADE_RES, this.onPetUpgradeResponse, ThriftSerializerPool.getInstance().getSerializer<PetUpgradeResponse>().deserialize);
    }

    private void unregisterNetworkMessage()
    {
        // Removal is skipped when the game manager or its message manager is already gone.
        if (Util.gameMan == null || Util.gameMan.msgMan == null)
        {
            return;
        }
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_NTF, this.onInventoryNotify, ThriftSerializerPool.getInstance().getSerializer<InventoryNotify>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PET_UPGRADE_RES, this.onPetUpgradeResponse, ThriftSerializerPool.getInstance().getSerializer<PetUpgradeResponse>().deserialize, true);
    }

    internal bool onInventoryNotify(byte majorId, int minorId, object msg)
    {
        // Notices are ignored while the panel is hidden or nothing is selected; those cases return
        // false, the rest true.
        if (!cachedGo.activeInHierarchy) return false;
        if (currPet == null) return false; ;
        InventoryNotify notify = msg as InventoryNotify;
        if (notify != null && notify.Inventories != null && notify.Inventories.Count > 0)
        {
            List<InventoryInfo> invs = notify.Inventories.Where(m => m.Op == InventoryOperation.MODIFY && currPet.Id.Compare(m.Id)).ToList();
            // A notice that doesn't modify the selected pet, such as a purchase, keeps the chosen
            // materials.
            if (invs.Count == 0) return true;
            // A notice that modifies the selected pet clears the selection total before the slider
            // target is computed.
            selectedStar = 0;
            // The last MODIFY entry of the selected pet becomes the new selection.
            InventoryInfo invForCurrRefresh = invs.Last();
            if (lastPetUpgrade == -1)lastPetUpgrade = currPet.toInvBaseInfo().quality;
            // A quality rise is judged against lastPetUpgrade, seeded from the selected pet before
            // it is replaced.
            bool isUpQua = lastPetUpgrade < invForCurrRefresh.toInvBaseInfo().quality;
            if (onPetUpgrade != null) onPetUpgrade(isUpQua);
            // Writing the chooser replaces currPet for every later call, including the refresh
            // below.
            petPanel.iconChoosePanel.currSelectedInv = invForCurrRefresh;
            lastPetUpgrade = invForCurrRefresh.toInvBaseInfo().quality;
            if (hasNextUpgrade(invForCurrRefresh.InvCode))
            {
                PetUpgradeConf.Info nextLvUpgradeInfo = null;
                getPetNextUpgrade(invForCurrRefresh.InvCode, out nextLvUpgradeInfo);
                // With selectedStar now zero the slider animates over 0.5 s to the new in-segment
                // fraction, e.g. 50 of 100 gives 0.5.
                expSld.setAnimTargetValue((selectedStar + (float)getPetStarDisplayValue(invForCurrRefresh)) / getExpSegementInfo(invForCurrRefresh), 0.5f, GoEaseType.OutCubic, true);
                expSld.previewValue = 0;
            }
            petPanel.iconChoosePanel.refreshIcons(invForCurrRefresh, false, false);
            // selectChange is true only on a quality rise, which makes refresh reload
            // lastPetUpgrade from the new pet.
            refresh(invForCurrRefresh, true, true, isUpQua);
        }
        else
        {
            Debug.LogError("Receive an interrupted onInventoryNotify message.");
        }
        return true;
    }

    /// <summary>
    /// Releases the hero toggle lock taken when the request was sent; the pet's new state arrives
    /// through onInventoryNotify.
    /// </summary>
    bool onPetUpgradeResponse(byte majorId, int minorId, object msg)
    {
        petPanel.iconChoosePanel.LockHeroToggle = false;
        return true;
    }
}
