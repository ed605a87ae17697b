/*
 * Displays one unit, either the main role or a pet picked by id, with its name, level, combat
 * score and avatar. It also builds a column of link buttons from the combat-score config for the
 * hero's current level; each button shows an equipment or pet total divided by a configured
 * reference value and opens a related panel when clicked. setup stores isMainRole and unitId
 * before its refresh calls read them, and OnEnable rebuilds the score and the buttons. Choosing a
 * pet in the icon choose panel calls setup again. A pet-upgrade response listener, registered in
 * initialize and removed in terminate, closes the panel when the server reports success.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Fenbemex;
using Fenbemex.ExMethod;
using Fenbemex.ExMethod.Collection;

/// <summary>
/// A widget driven by the NGUIExtraWidget lifecycle hooks (initialize, starting, terminate) plus
/// Unity's OnEnable; most of its state is read from the global game and config managers at refresh
/// time rather than cached.
/// </summary>
public sealed class UpgradeFightPanel : NGUIExtraWidget
{
    #region Public fields.
    public AttributeDisplaySubPanel attrDisplaySubPanel;
    public GameObject petSubPanelGobj;
    public PetIconChoosePanel iconChoosePanel;
    public GameObject equipmentSubPanelCreatePoint;
    public EquipmentSubPanel equipmentSubPanelTempalate;
    public EquipmentSubPanel equipmentSubPanel;
    public UILabel nameLab;
    public UILabel csLab;
    public Transform avatarTr;
    public NGUIExtraButton closeBtn;
    public NGUIExtraControl petsCtrl;
    public NGUIExtraIconButton petTemplate;
    public NGUIExtraTab funcTab;
    public LinkButton linkBtnTemplate;
    public bool isMainRole = false;

    /// <summary>
    /// Icon sprite names for the link buttons, looked up by the config entry type minus one, so
    /// type 1 uses the first entry and type 6 the last; a type outside 1 to 6 would index past the
    /// array.
    /// </summary>
    public readonly string[] spriteNames1 = new string[] 
    {
        "ui_spr_yingxiongshengji",
        "ui_spr_chuangdai",
        "ui_spr_qianghuazhuangbei",
        "ui_spr_shengjie",
        "ui_spr_zhuangbeixilian",
        "ui_spr_baoshiqianghua",
    };
    /// <summary>
    /// Buttons for pet selection; each button's UserData holds the InventoryInfo it shows, and
    /// refreshPetList matches on that entry's Id.
    /// </summary>
    public List<NGUIExtraIconButton> petBtnList = new List<NGUIExtraIconButton>();
    public bool isHideJump = true;
    #endregion

    #region Privae fields.
    /// <summary>
    /// Id of the pet being shown; it stays null until setup runs. Lookups compare both Time and
    /// ClockSeqAndNode against slot entries, because the PID is matched by value, not by reference.
    /// </summary>
    private Com.BradeRio.MoeOfLegends.GameServer.Protocol.PID unitId;
    /// <summary>
    /// Cached by refreshName: the hero's level in main-role mode, or the pet's level taken from its
    /// InvCode.
    /// </summary>
    private int level;
    /// <summary>
    /// Set when the pet list stops scrolling, to the button that UICenterOnChild reports as
    /// centered.
    /// </summary>
    private NGUIExtraButton selectedPetBtn = null;
    /// <summary>
    /// Link buttons created by reflashPetLinkBtns; clearAllBtns destroys them on each rebuild so
    /// buttons do not pile up.
    /// </summary>
    private List<LinkButton> linkBtnList = new List<LinkButton>();
    #endregion

    /// <summary>
    /// Sets the unit to display and refreshes the view. The fields are assigned first because
    /// refreshName, refreshCombatScore and loadAvatar all read isMainRole and unitId. Pass
    /// isLoadAvatar as false to update only the text and buttons without reloading the model.
    /// </summary>
    public void setup(bool isMainRole, Com.BradeRio.MoeOfLegends.GameServer.Protocol.PID unitId, bool isLoadAvatar = true)
    {
        this.isMainRole = isMainRole;
        this.unitId = unitId;
        this.refreshName();
        this.refreshCombatScore();
        if (isLoadAvatar)
            this.loadAvatar();

        // The link buttons are rebuilt only when an id is given, because the pet lookups in the
        // exp-value helpers match against unitId.
        if (unitId != null)
        {
            this.reflashPetLinkBtns(unitId);
        }
    }

    #region Template methods
    /// <summary>
    /// Runs the base start step, prepares the icon choose panel and subscribes to its clicks, so
    /// that picking an icon re-targets this panel through onIconChoosePanelClicked.
    /// </summary>
    protected override void starting()
    {
        base.starting();

        iconChoosePanel.init(0);
        iconChoosePanel.onClickBtnCallback += this.onIconChoosePanelClicked;
        // Tab 0 is the only index that onBtnFunctionTabChanged handles.
        funcTab.SelectedIndex = 0;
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
    #endregion

    #region NGUI methods
    /// <summary>
    /// Each time the panel is re-enabled, the score and link buttons are recomputed, because stored
    /// items or unlocks may have changed while it was hidden. This is skipped until setup has
    /// provided an id.
    /// </summary>
    private void OnEnable()
    {
        if (this.unitId != null)
        {
            this.refreshCombatScore();
            this.reflashPetLinkBtns(this.unitId);
        }

        // The icon refresh is deferred through DelayInvoke rather than run directly inside
        // OnEnable.
        OtherExMethod.DelayInvoke(this, delegate()
        {
            this.iconChoosePanel.refreshIcons(null, false, false);
        });
    }
    #endregion

    #region Private methods.
    /// <summary>
    /// Each button is deactivated before Destroy because Unity destroys objects only at the end of
    /// the frame; otherwise the old buttons would stay visible for that frame next to the rebuilt
    /// ones.
    /// </summary>
    private void clearAllBtns()
    {
        for (int i = 0, iCount = this.linkBtnList.Count; i < iCount; ++i)
        {
            this.linkBtnList[i].gameObject.SetActive(false);
            GameObject.Destroy(this.linkBtnList[i].gameObject);
        }
        this.linkBtnList.Clear();
    }

    /// <summary>
    /// Finds the pet slot entry whose Id equals the stored unitId in both Time and ClockSeqAndNode,
    /// then derives the level from its InvCode. If no entry matches, inv is null and reading
    /// InvCode throws.
    /// </summary>
    private float getHeroLevel(Com.BradeRio.MoeOfLegends.GameServer.Protocol.PID petId)
    {
        var inv = MoeOfLegends.Util.gameMan.storage.findInventory(MOLStorage.SlotType.PET, findInv => findInv.Id.Time == this.unitId.Time && findInv.Id.ClockSeqAndNode == this.unitId.ClockSeqAndNode);
        return MOLStorage.getPetLevel(inv.InvCode);
    }

    /// <summary>
    /// Sums the configured quality of every equipped item. The role branch reads the hero's
    /// equipment and the other branch reads the given pet's equipment, with the same quality lookup
    /// per item in both.
    /// </summary>
    private float getEquipQuality(bool isRole, Com.BradeRio.MoeOfLegends.GameServer.Protocol.PID petId)
    {
        float totalQuality = 0;

        if (isRole)
        {
            // Queries slot indices 0 through 13 inclusive, which makes fourteen calls, and adds
            // every item each call returns. A slot with no items adds nothing, so a unit with no
            // equipment totals 0.
            for (int i = 0; i <= 13; ++i)
            {
                List<Com.BradeRio.MoeOfLegends.GameServer.Protocol.InventoryInfo> invs = MoeOfLegends.Util.gameMan.storage.getEquippedInventoriesFromHero(i);
                for (int j = 0, jCount = invs.Count; j < jCount; ++j)
                {
                    InvBaseConf.Info confInfo = MoeOfLegends.Util.confMan.invBaseConf.getInfoById(invs[j].InvCode);
                    totalQuality += confInfo.quality;
                }
            }
            return totalQuality;
        }

        for (int i = 0; i <= 13; ++i)
        {
            List<Com.BradeRio.MoeOfLegends.GameServer.Protocol.InventoryInfo> invs = MoeOfLegends.Util.gameMan.storage.getEquippedInventoriesFromPet(i, petId);
            for (int j = 0, jCount = invs.Count; j < jCount; ++j)
            {
                InvBaseConf.Info confInfo = MoeOfLegends.Util.confMan.invBaseConf.getInfoById(invs[j].InvCode);
                totalQuality += confInfo.quality;
            }
        }
        return totalQuality;
    }

    /// <summary>
    /// Adds the Star value of every equipped item across slot indices 0 to 13. For example, items
    /// with 3, 5 and 0 stars give 8. There is no config lookup here, unlike getEquipQuality.
    /// </summary>
    private float getEquipStar(bool isRole, Com.BradeRio.MoeOfLegends.GameServer.Protocol.PID petId)
    {
        float totalStar = 0;

        if (isRole)
        {
            for (int i = 0; i <= 13; ++i)
            {
                List<Com.BradeRio.MoeOfLegends.GameServer.Protocol.InventoryInfo> invs = MoeOfLegends.Util.gameMan.storage.getEquippedInventoriesFromHero(i);
                for (int j = 0, jCount = invs.Count; j < jCount; ++j)
                {
                    totalStar += invs[j].Star;
                }
            }
            return totalStar;
        }

        for (int i = 0; i <= 13; ++i)
        {
            List<Com.BradeRio.MoeOfLegends.GameServer.Protocol.InventoryInfo> invs = MoeOfLegends.Util.gameMan.storage.getEquippedInventoriesFromPet(i, petId);
            for (int j = 0, jCount = invs.Count; j < jCount; ++j)
            {
                totalStar += invs[j].Star;
            }
        }
        return totalStar;
    }

    /// <summary>
    /// Uses the same stored-unitId lookup as getHeroLevel, but returns the quality derived from the
    /// pet's InvCode.
    /// </summary>
    private float getHeroQuality(Com.BradeRio.MoeOfLegends.GameServer.Protocol.PID petId)
    {
        var inv = MoeOfLegends.Util.gameMan.storage.findInventory(MOLStorage.SlotType.PET, findInv => findInv.Id.Time == this.unitId.Time && findInv.Id.ClockSeqAndNode == this.unitId.ClockSeqAndNode);
        return MOLStorage.getPetQuality(inv.InvCode);
    }

    /// <summary>
    /// Sums every element of each equipped item's RandStar list across slot indices 0 to 13. For
    /// example, one item with RandStar values 2, 1 and 3 contributes 6, and an empty list
    /// contributes nothing.
    /// </summary>
    private float getEquipRefinementStar(bool isRole, Com.BradeRio.MoeOfLegends.GameServer.Protocol.PID petId)
    {
        float totalRandStar = 0;

        if (isRole)
        {
            for (int i = 0; i <= 13; ++i)
            {
                List<Com.BradeRio.MoeOfLegends.GameServer.Protocol.InventoryInfo> invs = MoeOfLegends.Util.gameMan.storage.getEquippedInventoriesFromHero(i);
                for (int j = 0, jCount = invs.Count; j < jCount; ++j)
                {
                    for (int k = 0, kCount = invs[j].RandStar.Count; k < kCount; ++k)
                    {
                        totalRandStar += invs[j].RandStar[k];
                    }
                }
            }
            return totalRandStar;
        }

        for (int i = 0; i <= 13; ++i)
        {
            List<Com.BradeRio.MoeOfLegends.GameServer.Protocol.InventoryInfo> invs = MoeOfLegends.Util.gameMan.storage.getEquippedInventoriesFromPet(i, petId);
            for (int j = 0, jCount = invs.Count; j < jCount; ++j)
            {
                for (int k = 0, kCount = invs[j].RandStar.Count; k < kCount; ++k)
                {
                    totalRandStar += invs[j].RandStar[k];
                }
            }
        }
        return totalRandStar;
    }

    /// <summary>
    /// For each equipped item across slot indices 0 to 13, adds each positive gem code modulo 100.
    /// For example, codes 30512 and 0 add 12, because zero and negative codes are skipped.
    /// </summary>
    private float getEquipGem(bool isRole, Com.BradeRio.MoeOfLegends.GameServer.Protocol.PID petId)
    {
        float totalGemLevel = 0;

        if (isRole)
        {
            for (int i = 0; i <= 13; ++i)
            {
                List<Com.BradeRio.MoeOfLegends.GameServer.Protocol.InventoryInfo> invs = MoeOfLegends.Util.gameMan.storage.getEquippedInventoriesFromHero(i);
                for (int j = 0, jCount = invs.Count; j < jCount; ++j)
                {
                    for (int k = 0, kCount = invs[j].GemInvCodes.Count; k < kCount; ++k)
                    {
                        if (invs[j].GemInvCodes[k] > 0)
                            totalGemLevel += (invs[j].GemInvCodes[k] % 100f);
                    }
                }
            }
            return totalGemLevel;
        }

        for (int i = 0; i <= 13; ++i)
        {
            List<Com.BradeRio.MoeOfLegends.GameServer.Protocol.InventoryInfo> invs = MoeOfLegends.Util.gameMan.storage.getEquippedInventoriesFromPet(i, petId);
            for (int j = 0, jCount = invs.Count; j < jCount; ++j)
            {
                for (int k = 0, kCount = invs[j].GemInvCodes.Count; k < kCount; ++k)
                {
                    if (invs[j].GemInvCodes[k] > 0)
                        totalGemLevel += (invs[j].GemInvCodes[k] % 100f);
                }
            }
        }
        return totalGemLevel;
    }

    /// <summary>
    /// Maps a link type to a progress value by dividing the matching total by the reference value.
    /// Types 1 and 4 read the pet itself and return 0 for the role; types 2, 3, 5 and 6 read
    /// equipment. For example, a type 3 entry with value 40 and equipment stars summing to 10 gives
    /// 0.25. With float division, a zero value gives infinity, or NaN when the total is also 0,
    /// instead of throwing.
    /// </summary>
    private float getExpValue(bool isRole, int nType, Com.BradeRio.MoeOfLegends.GameServer.Protocol.PID petId, float value)
    {
        switch (nType)
        {
            case 1: if (isRole)
                    return 0;
                else
                    return this.getHeroLevel(petId) / value;
            case 2: if (isRole)
                    return this.getEquipQuality(true, null) / value;
                else
                    return this.getEquipQuality(false, petId) / value;
            case 3: if (isRole)
                    return this.getEquipStar(true, null) / value;
                else
                    return this.getEquipStar(false, petId) / value;
            case 4: if (isRole)
                    return 0;
                else
                    return this.getHeroQuality(petId) / value;
            case 5: if (isRole)
                    return this.getEquipRefinementStar(true, null) / value;
                else
                    return this.getEquipRefinementStar(false, petId) / value;
            case 6: if (isRole)
                    return this.getEquipGem(true, null) / value;
                else
                    return this.getEquipGem(false, petId) / value;
            // Unrecognised types contribute no progress.
            default:
                return 0;
        }
    }

    /// <summary>
    /// Rebuilds the link buttons from the combat-score config entries for the hero's current level.
    /// Entries whose game function is still locked are skipped, so fewer buttons than entries may
    /// appear. Each button stores its entry type in UserData for onBtnHeroClicked.
    /// </summary>
    private void reflashPetLinkBtns(Com.BradeRio.MoeOfLegends.GameServer.Protocol.PID petId)
    {
        int count = 0;
        // The config is keyed by the hero's level even when a pet is displayed.
        int heroLevel = MoeOfLegends.Util.gameMan.hero.level;
        // The old buttons are cleared before the level check, so a level with no config entries
        // leaves no buttons at all.
        this.clearAllBtns();

        if (MoeOfLegends.Util.confMan.playerCombatScoreConf.getMultiRoleLevelMap().ContainsKey(heroLevel))
        {
            var infoList = MoeOfLegends.Util.confMan.playerCombatScoreConf.getInfoByRoleLevel(heroLevel);
            count = infoList.Count;
            for (int i = 0; i < count; ++i)
            {
                // Each type from 1 to 6 is paired with the function that must be unlocked;
                // continue skips the rest of the loop body for a locked entry. The default case
                // lets any other type through unchecked.
                switch (infoList[i].type)
                {
                    case 1:
                        if (!GameMan.isFuncUnlock(GameMan.FuncId.PET))
                            continue;
                        break;
                    case 2:
                        if (!GameMan.isFuncUnlock(GameMan.FuncId.SMITHY1))
                            continue;
                        break;
                    case 3:
                        if (!GameMan.isFuncUnlock(GameMan.FuncId.SMITHY2))
                            continue;
                        break;
                    case 4:
                        if (!GameMan.isFuncUnlock(GameMan.FuncId.STRENGTH))
                            continue;
                        break;
                    case 5:
                        if (!GameMan.isFuncUnlock(GameMan.FuncId.PARAMETER))
                            continue;
                        break;
                    case 6:
                        if (!GameMan.isFuncUnlock(GameMan.FuncId.SETTING))
                            continue;
                        break;
                    default:
                        break;
                }
                // Each clone goes under the template's parent at the template's position;
                // PositionGridVSort then lays out the whole list.
                var btn = Instantiate(this.linkBtnTemplate) as LinkButton;
                // The name suffix is the config index i, not the count of buttons made, so skipped
                // entries leave gaps in the numbering.
                btn.name = "btn_link_" + i;
                btn.CachedTr.parent = linkBtnTemplate.CachedTr.parent;
                btn.CachedTr.localPosition = this.linkBtnTemplate.CachedTr.localPosition;
                btn.CachedTr.localRotation = Quaternion.identity;
                btn.CachedTr.localScale = Vector3.one;
                btn.CachedGo.SetActive(true);
                btn.setBtnName(infoList[i].name);
                btn.setBtnIcon(this.spriteNames1[infoList[i].type - 1]);
                // The progress value is always computed in pet mode, with false for isRole, using
                // the entry's refValue as the divisor.
                btn.setExpValue(this.getExpValue(false, infoList[i].type, petId, infoList[i].refValue));
                // The type is boxed as an int here, and the click handlers unbox it back with an
                // int cast.
                btn.GetComponent<NGUIExtraButton>().UserData = infoList[i].type;
                btn.GetComponent<NGUIExtraButton>().clickCallbacks.Add(this.onBtnHeroClicked);
                this.linkBtnList.Add(btn);
            }
        }

        // Arranges the created buttons starting from the template's local position, using the
        // fixed layout numbers passed here. It also runs when the list is empty.
        this.linkBtnList.PositionGridVSort(this.linkBtnTemplate.transform.localPosition, 214, -86, 2);
    }

    /// <summary>
    /// Hides the avatar anchor, picks the body resource for the hero or the pet, then starts two
    /// loads under avatarTr: the model prefab and its idle1 animation clip, each handled by its own
    /// shared UI callback. If the pet is not found, it returns early and the anchor stays hidden.
    /// </summary>
    private void loadAvatar()
    {
        this.avatarTr.gameObject.SetActive(false);
        MobResourceConf.Info info = null;
        if (this.isMainRole)
        {
            // Main-role mode uses the hero's body resource and never looks at unitId.
            info = MoeOfLegends.Util.confMan.mobResourceConf.getInfoById(MoeOfLegends.Util.gameMan.hero.getBodyResId());
        }
        else
        {
            Com.BradeRio.MoeOfLegends.GameServer.Protocol.InventoryInfo inv = MoeOfLegends.Util.gameMan.storage.findInventory(MOLStorage.SlotType.PET, findInv => findInv.Id.Time == unitId.Time && findInv.Id.ClockSeqAndNode == unitId.ClockSeqAndNode);
            if (inv == null)
            {
                Debug.Log("Can't load avatar for invalid pet.");
                return;
            }
            info = MoeOfLegends.Util.confMan.mobResourceConf.getInfoById(MoeOfLegends.Util.gameMan.storage.getBodyResIdFromPet(inv));

        }
        // The model and the clip are requested separately; their callbacks both receive avatarTr
        // as user data, which is how the loaded pieces find the anchor.
        MoeOfLegends.Util.resMan.loadResource(
            "prefabs/characters/" + info.filename,
            info.objectName,
            typeof(MOLMob),
            0,
            new ResourceMan.LoadingCallback(MoeOfLegends.Util.onUIAvatarLoaded),
            this.avatarTr,
            "Small",
            false,
            false
            );
        MoeOfLegends.Util.resMan.loadResource(
            "prefabs/animations/" + info.animFilename,
            "idle1",
            typeof(AnimationClip),
            0,
            new ResourceMan.LoadingCallback(MoeOfLegends.Util.onUIAvatarAnimationLoaded),
            avatarTr,
            "Small",
            false,
            false
            );
    }

	/// <summary>
	/// Refresh name display.
	/// </summary>
	private void refreshName() {
        // The label is wrapped in NGUI colour markup, [colour]text[-], with the colour taken from
        // the unit's quality. For example, a level 12 unit shows as "[colour]Name Lv.12[-]". The
        // hero's name comes from the role; a pet's name comes from its item config.
        if (this.isMainRole)
        {
            this.level = MoeOfLegends.Util.gameMan.hero.level;
            MOLStorage.Quality quality = MoeOfLegends.Util.gameMan.hero.getRoleQuality();
            this.nameLab.text = string.Format ("[{0}]{1}[-]", MOLStorage.getQualityColorCode (quality), string.Format ("{0} Lv.{1}", MoeOfLegends.Util.gameMan.hero.roleName, this.level));
        }
        else
        {
            // Both the name and the level of a pet derive from its slot entry's InvCode, so the
            // entry must exist for unitId.
            Com.BradeRio.MoeOfLegends.GameServer.Protocol.InventoryInfo inv = MoeOfLegends.Util.gameMan.storage.findInventory(MOLStorage.SlotType.PET, inv1 => inv1.Id.Time == unitId.Time && inv1.Id.ClockSeqAndNode == unitId.ClockSeqAndNode);
            InvBaseConf.Info confInfo = MoeOfLegends.Util.confMan.invBaseConf.getInfoById(inv.InvCode);

            this.level = MOLStorage.getPetLevel(inv.InvCode);
            MOLStorage.Quality quality = (MOLStorage.Quality)MOLStorage.getPetQuality(inv.InvCode);
            this.nameLab.text = string.Format ("[{0}]{1}[-]", MOLStorage.getQualityColorCode (quality), string.Format ("{0} Lv.{1}", confInfo.name, this.level));
        }
	}

	/// <summary>
	/// Refresh combat score.
	/// </summary>
	private void refreshCombatScore() {
        // The hero's score comes from the hero object; a pet's score is calculated from its slot
        // entry each time.
        if(this.isMainRole)
            this.csLab.text = MoeOfLegends.Util.gameMan.hero.getCombatScore().ToString();
        else
        {
            Com.BradeRio.MoeOfLegends.GameServer.Protocol.InventoryInfo inv = MoeOfLegends.Util.gameMan.storage.findInventory(MOLStorage.SlotType.PET, inv1 => inv1.Id.Time == unitId.Time && inv1.Id.ClockSeqAndNode == unitId.ClockSeqAndNode);
            this.csLab.text = MOLStorage.calcPetCombatScore(inv).ToString();
        }
	}

    /// <summary>
    /// Refreshes the pet buttons. With no argument, every button is redrawn from its stored entry.
    /// With an entry, only the button whose Id matches is touched, and the loop stops there. A DEL
    /// operation marks that button for removal and picks a neighbour to centre on: the next button,
    /// or else the previous one. For example, deleting the last of three buttons centres on the
    /// second.
    /// </summary>
    private void refreshPetList(Com.BradeRio.MoeOfLegends.GameServer.Protocol.InventoryInfo inv = null)
    {
        NGUIExtraIconButton delBtn = null;
        NGUIExtraIconButton chosenOnAfterDelete = null;
        for (int i = 0, iCount = this.petBtnList.Count; i < iCount; ++i)
        {
            Com.BradeRio.MoeOfLegends.GameServer.Protocol.InventoryInfo iterInv = this.petBtnList[i].UserData as Com.BradeRio.MoeOfLegends.GameServer.Protocol.InventoryInfo;
            // Buttons for other pets are skipped when a single entry is being applied.
            if (inv != null && (inv.Id.Time != iterInv.Id.Time || inv.Id.ClockSeqAndNode != iterInv.Id.ClockSeqAndNode))
                continue;
            if (inv != null && inv.Op == Com.BradeRio.MoeOfLegends.GameServer.Protocol.InventoryOperation.DEL)
            {
                delBtn = this.petBtnList[i];
                if (i + 1 < this.petBtnList.Count)
                {
                    chosenOnAfterDelete = this.petBtnList[i + 1];
                }
                else if (i - 1 >= 0)
                {
                    chosenOnAfterDelete = this.petBtnList[i - 1];
                }
            }
            else
            {
                // The incoming entry's InvCode is preferred over the stored one, so an update
                // redraws with the new item.
                InvBaseConf.Info confInfo = MoeOfLegends.Util.confMan.invBaseConf.getInfoById(inv != null ? inv.InvCode : iterInv.InvCode);
                this.petBtnList[i].frameSpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)confInfo.quality);
                this.petBtnList[i].showFrame(true);
                // The icon atlas is loaded asynchronously; the user data carries the target sprite
                // and sprite name for the shared sprite callback. The bundle name is the icon file
                // name with ".unity3d" removed.
                MoeOfLegends.Util.resMan.loadResource(
                    "prefabs/icons/" + confInfo.iconFileName,
                    confInfo.iconFileName.Replace(".unity3d", string.Empty),
                    typeof(UIAtlas),
                    0,
                    new ResourceMan.LoadingCallback(MoeOfLegends.Util.onUISpriteLoaded),
                    (object)new MoeOfLegends.Util.UISpriteLoadedUserData(this.petBtnList[i].contentSpr, confInfo.iconSpriteName),
                    "Icon",
                    false,
                    false
                    );
                this.petBtnList[i].showContent(true);
                // The new entry is stored so later full refreshes and Id matches use current data.
                if (inv != null)
                    this.petBtnList[i].UserData = inv;
            }

            if (inv != null)
                break;// Only for add or delete.
        }

        // Removal happens after the loop so the list is not changed while it is being indexed.
        if (delBtn != null)
        {
            if (chosenOnAfterDelete != null)
            {
                this.petBtnList.Remove(delBtn);
                delBtn.CachedGo.SetActive(false);
                GameObject.Destroy(delBtn.CachedGo);

                // The grid is re-laid out before recentring, so the centring uses the positions
                // that remain after removal.
                UIGrid grid = this.petsCtrl.GetComponent<UIGrid>();
                if (grid != null)
                {
                    grid.Reposition();
                }

                var uiCenter = this.petsCtrl.GetComponent<UICenterOnChild>();
                if (uiCenter != null)
                {
                    uiCenter.CenterOn(chosenOnAfterDelete.CachedTr);
                }
            }
            else
            {
                // With no neighbour, the deleted pet was the only button; the panel closes itself
                // and shows a notice instead of showing an empty list.
                MoeOfLegends.Util.nguiExtraMan.destroyWidget(this);
                MoeOfLegends.Util.nguiExtraMan.uiNotice.showNotice("Your party don't have any pet already".@_(), Color.clear, Color.clear);
            }
        }
    }

    /// <summary>
    /// Creates one button per pet slot entry whose config type is PET. Buttons are offset 108 units
    /// along x per index from the template, so the third button sits 216 to the right. A UIGrid on
    /// the list, if present, then repositions them.
    /// </summary>
    private void initializePetButtons()
    {
        var invs = MoeOfLegends.Util.gameMan.storage.getInventoriesByFilter(MOLStorage.SlotType.PET, inv => {
            InvBaseConf.Info info = MoeOfLegends.Util.confMan.invBaseConf.getInfoById(inv.InvCode);
            return info.type == (int)MOLStorage.InventoryType.PET; });
        if (this.petTemplate != null)
        {
            for (int i = 0, iCount = invs.Count; i < iCount; ++i)
            {
                var btn = Instantiate(this.petTemplate) as NGUIExtraIconButton;
                btn.name = "pet_" + i;
                btn.CachedTr.parent = this.petsCtrl.CachedTr;
                btn.CachedGo.SetActive(true);
                btn.CachedTr.localPosition = new Vector3(this.petTemplate.CachedTr.localPosition.x + 108 * i, this.petTemplate.CachedTr.localPosition.y, this.petTemplate.CachedTr.localPosition.z);
                btn.UserData = invs[i];
                this.petBtnList.Add(btn);
            }
        }
        else
        {
            Debug.LogError("You must set pet template first.");
        }

        var grid = this.petsCtrl.GetComponent<UIGrid>();
        if (grid != null)
        {
            grid.Reposition();
        }
    }

	/// <summary>
	/// Shows the panel for the given link type.
	/// </summary>
	/// <param name="nType">Link type.</param>
    private void showPanel(bool isRole, int nType)
    {
        // Opens the feature panel for a link type, selecting the current icon choice in it. The
        // pet panel needs at least one pet slot entry, and the refine and gem panels re-check
        // their unlock; when a check fails, a notice is shown instead.
        switch (nType)
        {
            case 1:// Powerup.
                if (MoeOfLegends.Util.gameMan.storage.getInventories(MOLStorage.SlotType.PET).Count > 0)
                {
                    // Opened synchronously, so the returned panel can be configured at once; tab 0
                    // is used here and tab 1 for type 4.
                    var panel = MoeOfLegends.Util.nguiExtraMan.showWidget("UI/panel_pet2", "panel_pet", null, 0) as PetPanel2;
                    panel.selectionHeroIcon(this.iconChoosePanel.currSelectedInv.Id);
                    panel.setup(0, true, this);
                    return;
                }
                MoeOfLegends.Util.nguiExtraMan.uiNotice.showNotice("There is no pet in your party".@_(), Color.clear, Color.clear);
                break;
            case 2:// Material.
                // Loaded asynchronously, so the set-up runs in the callback once the widget
                // exists. The smithy tab index passed to setup is 0 here, 1 for type 3 and 2 for
                // type 6.
                MoeOfLegends.Util.nguiExtraMan.showWidgetWithLoading("UI/panel_smithy2", "panel_smithy", w =>
                {
                    var panel = w as SmithyPanel2;
                    panel.setup(0, true, cachedGo);
                    panel.selectionHeroIcon(this.iconChoosePanel.currSelectedInv.Id);
                    panel.displayTipGetBtn = false;
                }, null, 0);
                return;
            case 3:// Refine.
                if (GameMan.isFuncUnlock(GameMan.FuncId.SMITHY2))
                {
                    MoeOfLegends.Util.nguiExtraMan.showWidgetWithLoading("UI/panel_smithy2", "panel_smithy2", w =>
                    {
                        var panel = w as SmithyPanel2;
                        panel.setup(1, true, cachedGo);
                        panel.selectionHeroIcon(this.iconChoosePanel.currSelectedInv.Id);
                        panel.displayTipGetBtn = false;
                    }, null, 0);
                }
                else
                {
                    // The locked notice formats the localised function name and the role level at
                    // which it unlocks.
                    MoeOfLegends.Util.nguiExtraMan.uiNotice.showNotice(string.Format("Unlock {0} require role lv.{1}".@_(), "Strengthen".@_(), GameMan.getFuncUnlockLevel(GameMan.FuncId.SMITHY2)), Color.clear, Color.clear);
                }
                return;
            case 4:// Retine.
                if (MoeOfLegends.Util.gameMan.storage.getInventories(MOLStorage.SlotType.PET).Count > 0)
                {
                    var panel = MoeOfLegends.Util.nguiExtraMan.showWidget("UI/panel_pet2", "panel_pet", null, 0) as PetPanel2;
                    panel.setup(1, true, this);
                    panel.selectionHeroIcon(this.iconChoosePanel.currSelectedInv.Id);
                    return;
                }
                MoeOfLegends.Util.nguiExtraMan.uiNotice.showNotice("There is no pet in your party".@_(), Color.clear, Color.clear);
                break;
            case 5:// Shuffle.
                break;
            case 6:// Gem.
                if (GameMan.isFuncUnlock(GameMan.FuncId.SETTING))
                {
                    MoeOfLegends.Util.nguiExtraMan.showWidgetWithLoading("UI/panel_smithy2", "panel_smithy2", w =>
                    {
                        var panel = w as SmithyPanel2;
                        panel.setup(2, true, cachedGo);
                        panel.selectionHeroIcon(this.iconChoosePanel.currSelectedInv.Id);
                        panel.displayTipGetBtn = false;
                    }, null, 0);
                }
                else
                {
                    MoeOfLegends.Util.nguiExtraMan.uiNotice.showNotice(string.Format("Unlock {0} require role lv.{1}".@_(), "Setting".@_(), GameMan.getFuncUnlockLevel(GameMan.FuncId.SETTING)), Color.clear, Color.clear);
                }
                break;
        }
    }

    /// <summary>
    /// Moves the display to the pet just chosen in the icon panel, reloading its avatar and
    /// pointing the equipment sub panel at the same pet.
    /// </summary>
    private void onIconChoosePanelClicked(NGUIExtraControl sender)
    {
        this.setup(false, this.iconChoosePanel.currSelectedInv.Id);
        this.equipmentSubPanel.setup(false, this.iconChoosePanel.currSelectedInv.Id);
    }

    /// <summary>
    /// When the pet list's scroll spring settles, the centred child becomes the selection. A button
    /// with no InventoryInfo in its UserData is ignored; otherwise the panel shows that pet.
    /// </summary>
    private void onCtrlPetsSpringFinished(NGUIExtraControl sender)
    {
        UICenterOnChild center = sender.GetComponent<UICenterOnChild>();
        // Uses Unity's object truth test, which is false when the component is missing or
        // destroyed.
        if (center)
        {
            this.selectedPetBtn = center.centeredObject.GetComponent<NGUIExtraIconButton>();
            var inv = this.selectedPetBtn.UserData as Com.BradeRio.MoeOfLegends.GameServer.Protocol.InventoryInfo;
            if (inv == null)
                return;

            this.setup(false, inv.Id);
        }
    }

    private void onBtnCloseClicked(NGUIExtraControl sender)
    {
        MoeOfLegends.Util.nguiExtraMan.destroyWidget(this);
    }

    /// <summary>
    /// UserData must hold a boxed int, as set in reflashPetLinkBtns; any other boxed type makes
    /// this cast throw.
    /// </summary>
    private void onBtnRoleClicked(NGUIExtraControl sender)
    {
        object userData = sender.UserData;
        this.showPanel(true, (int)userData);
    }

    private void onBtnHeroClicked(NGUIExtraControl sender)
    {
        object userData = sender.UserData;
        this.showPanel(false, (int)userData);
    }

    /// <summary>
    /// Only tab 0 is handled. It resets the icon choice, places the equipment sub panel back at its
    /// create point, points it and the attribute panel at the current pet, shows the pet list and
    /// redraws every pet button. With no pet selected, it shows a notice and forces tab 0.
    /// </summary>
    private void onBtnFunctionTabChanged(NGUIExtraControl oldTab, NGUIExtraControl newTab)
    {
        int tabIdx = this.funcTab.getTabIndex(newTab);
        switch (tabIdx)
        {
            case 0:
                {
                    if (this.iconChoosePanel.currSelectedInv != null)
                    {
                        this.iconChoosePanel.resetToDefaultSelected(true, true);
                        // Move the equipment sub panel under its create point.
                        this.equipmentSubPanel.gameObject.transform.parent = this.equipmentSubPanelCreatePoint.transform;
                        this.equipmentSubPanel.gameObject.transform.localPosition = Vector3.zero;
                        this.equipmentSubPanel.setup(false, this.iconChoosePanel.currSelectedInv.Id);
                        this.equipmentSubPanel.setIconBtnsActive(false, false, true);
                        // A getter is passed instead of the entry itself, so the attribute panel
                        // reads whichever pet is selected when it asks.
                        this.attrDisplaySubPanel.setup(false, () => this.iconChoosePanel.currSelectedInv);
                        this.petSubPanelGobj.SetActive(true);
                        this.refreshPetList();
                    }
                    else
                    {
                        MoeOfLegends.Util.nguiExtraMan.uiNotice.showNotice("There is no pet in your party".@_(), Color.clear, Color.clear);
                        this.funcTab.SelectedIndex = 0;
                    }
                }
                break;
        }

        // oldTab is null when there was no previous tab, so the paging sound plays only on an
        // actual switch.
        if (oldTab != null)
        {
            AudioClip sound = Resources.Load("Audio/paging", typeof(AudioClip)) as AudioClip;
            NGUITools.PlaySound(sound);
        }
    }

    /// <summary>
    /// The message callback is registered before the sub panel is built. The equipment sub panel is
    /// cloned from its template and parented at the create point; it keeps the template's name,
    /// because Instantiate would otherwise append "(Clone)". The close button and the tab change
    /// event are hooked here once.
    /// </summary>
    protected override void initialize()
    {
        base.initialize();
        registerNetworkMessage();
        this.equipmentSubPanel = Instantiate(this.equipmentSubPanelTempalate) as EquipmentSubPanel;
        this.equipmentSubPanel.name = this.equipmentSubPanelTempalate.name;
        this.equipmentSubPanel.CachedTr.parent = this.equipmentSubPanelCreatePoint.transform;
        this.equipmentSubPanel.CachedTr.localPosition = Vector3.zero;
        this.closeBtn.clickCallbacks.Add(this.onBtnCloseClicked);
        this.funcTab.onTabChangeE += this.onBtnFunctionTabChanged;
    }

    /// <summary>
    /// The listener is removed before base teardown, so a late upgrade response does not reach a
    /// destroyed panel.
    /// </summary>
    protected override void terminate()
    {
        unregisterNetworkMessage();
        base.terminate();
    }

    private void registerNetworkMessage()
    {
        // Listens for PET_UPGRADE_RES messages from the MOL major id, decoding them with the
        // pooled Thrift deserializer for PetUpgradeResponse.
        MoeOfLegends.Util.gameMan.msgMan.addMessageCallback((byte)Com.BradeRio.MoeOfLegends.GameServer.Protocol.GameServerMajorId.MOL, (int)Com.BradeRio.MoeOfLegends.GameServer.Protocol.GameServerMinorId.PET_UPGRADE_RES, this.onPetUpgradeResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<Com.BradeRio.MoeOfLegends.GameServer.Protocol.PetUpgradeResponse>().deserialize);
    }

    private void unregisterNetworkMessage()
    {
        // Returns quietly if the game manager or its message manager no longer exists, so teardown
        // does not throw.
        if (MoeOfLegends.Util.gameMan == null || MoeOfLegends.Util.gameMan.msgMan == null)
        {
            return;
        }
        // Passes the same callback and deserializer used in registerNetworkMessage, so the removal
        // matches that registration.
        MoeOfLegends.Util.gameMan.msgMan.removeMessageCallback((byte)Com.BradeRio.MoeOfLegends.GameServer.Protocol.GameServerMajorId.MOL, (int)Com.BradeRio.MoeOfLegends.GameServer.Protocol.GameServerMinorId.PET_UPGRADE_RES, this.onPetUpgradeResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<Com.BradeRio.MoeOfLegends.GameServer.Protocol.PetUpgradeResponse>().deserialize, true);
    }

    /// <summary>
    /// Closes this panel when the upgrade succeeds and leaves it open for any other error code; a
    /// message of another type is logged as corrupted. It returns true in every case.
    /// </summary>
    private bool onPetUpgradeResponse(byte majorId, int minorId, object msg)
    {
        Com.BradeRio.MoeOfLegends.GameServer.Protocol.PetUpgradeResponse respone = msg as Com.BradeRio.MoeOfLegends.GameServer.Protocol.PetUpgradeResponse;
        if (respone != null)
        {
            if (respone.ErrorCode == Com.BradeRio.MoeOfLegends.GameServer.Protocol.PetUpgradeErrorCode.OK)
            {
                // Destroy self if upgraded successfully.
                MoeOfLegends.Util.nguiExtraMan.destroyWidget(this);
            }
        }
        else
        {
            Debug.LogError("Receive corrupted PetUpgradeResponse.");
        }

        return true;
    }
    #endregion
}
