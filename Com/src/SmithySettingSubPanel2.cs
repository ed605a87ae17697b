/*
 * Runs a gem-setting screen. The player puts one qualifying equipment item into an equipment box,
 * then punches locked slots, sets gems into empty slots, or removes set gems, and each action is
 * sent to the server as a request. The equipment box's UserData holds the chosen InventoryInfo,
 * and each slot button holds an int that mirrors that item's GemInvCodes entry; refresh redraws
 * the screen from these two sources. init must run before setup, and initialize registers the
 * response callbacks that terminate removes. Each response swaps in the updated copy of the
 * equipment and redraws, and a gem set into an empty slot first waits 1.5 s under settingFxLock,
 * then plays a fly-in animation.
 */
using Fenbemex.ExMethod.Collection;
using Fenbemex.ExMethod.IOSSafeLinq;
using MoeOfLegends;
using Org.ValvoLix.Roc;
using System;
using UnityEngine;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

public sealed class SmithySettingSubPanel2 : NGUIExtraSubWidget, IDynamicLoadMessage
{
    /// <summary>
    /// Button that hides the quick gem menu; its click also forwards its own UserData to
    /// settingGem, which returns at the null check unless that value is an InventoryInfo.
    /// </summary>
    public NGUIExtraButton quickPanelQuitBtn;
    public GameObject quickUseGemGobj;

    /// <summary>
    /// Always rebuilt in initialize as nine buttons named "quick_use_gem_0" to "quick_use_gem_8";
    /// these list the bag gems that can go into the slot whose menu is open.
    /// </summary>
    public NGUIExtraIconButton[] quickUseGemBtnArr;
    public NGUIExtraButton buyGemBtn;
    /// <summary>
    /// Equipment box: UserData is either null or the InventoryInfo of the equipment being worked
    /// on, and every refresh reads it from here.
    /// </summary>
    public NGUIExtraIconButton equipBtn;
    /// <summary>
    /// Indices 0 to 2 match GemInvCodes indices of the selected equipment; each button's UserData
    /// is SLOT_LOCKED, SLOT_EMPTY or the base id of the gem set there.
    /// </summary>
    public readonly NGUIExtraIconButton[] slotBtnArr = new NGUIExtraIconButton[3];
    /// <summary>
    /// These three label arrays run in parallel with slotBtnArr and are filled by index in
    /// initialize from "lab_gem" + i names.
    /// </summary>
    public readonly UILabel[] gemNameLabArr = new UILabel[3];
    public readonly UILabel[] gemTypeLabArr = new UILabel[3];
    public readonly UILabel[] gemAddValLabArr = new UILabel[3];

    public SmithyPanel2 smithyPanel;
    public EquipmentSubPanel equipmentSubPanel;
    public BagSubPanel bagSubPanel;
    public ScrollIconSubPanel scrollIconSubPanel;
    /// <summary>
    /// Caption and value for the combat score that the set gems add, computed at the end of
    /// refreshSlotList.
    /// </summary>
    public UILabel gemCSLab;
    public UILabel gemCsAddVal;

    /// <summary>
    /// Value shared by GemInvCodes and slot UserData for a slot that must be punched before use;
    /// onBtnSlotsClicked routes a click on such a slot to punching.
    /// </summary>
    public const int SLOT_LOCKED = 0;
    /// <summary>
    /// Value for a punched slot without a gem; clicking one opens the quick gem menu. Any value
    /// above 0 is a gem code.
    /// </summary>
    public const int SLOT_EMPTY = -1;
    /// <summary>
    /// Invoked right after an empty-slot setting is scheduled, before the delayed request goes out.
    /// </summary>
    public System.Action settingActCallback;

    /// <summary>
    /// Ping-pong menu whose ping handler (set in init) fills and shows quickUseGemGobj and whose
    /// pong handler hides it.
    /// </summary>
    Fenbemex.PingPong quickGemMenu;
    /// <summary>
    /// Slot button the quick menu was last opened for; quick-menu choices are set into this slot.
    /// </summary>
    NGUIExtraIconButton currOpenQuickGemMenuBtn;
    /// <summary>
    /// True from the moment a gem setting is scheduled until refresh runs or the equipment is
    /// switched; while set, slot clicks, equipment drops and further settings are refused.
    /// </summary>
    public bool settingFxLock;
    /// <summary>
    /// Slot index of the setting request in flight, or -1. While not -1 the unsetting, punch and
    /// notify handlers skip their immediate refresh so the fly animation is not cut short.
    /// </summary>
    int settingTargetGemInx = -1;
    /// <summary>
    /// Pending setting request held during the 1.5 s delay; switching equipment runs it at once and
    /// clears it.
    /// </summary>
    System.Action settingAct;

    /// <summary>
    /// Only one fly animation runs at a time: flyGemAni destroys the previous tween before starting
    /// another.
    /// </summary>
    GoTween goTween;
    /// <summary>
    /// Set when the equipment is switched while a setting was pending; the setting response then
    /// refreshes directly without animation and clears it.
    /// </summary>
    public bool changedSelect;

    #region - IDynamicLoadMessage members -
    public System.Action startMessageCallback { get; set; }
    #endregion

    /// <summary>
    /// Must run before setup, which uses bagSubPanel and equipmentSubPanel taken here from the
    /// parent panel.
    /// </summary>
    public void init(SmithyPanel2 smithyPanel)
    {
        this.smithyPanel = smithyPanel;
        this.equipmentSubPanel = smithyPanel.equipmentSubPanel;
        this.bagSubPanel = smithyPanel.bagSubPanel;

        quickGemMenu = new Fenbemex.PingPong();
        // Ping refreshes the gem list before showing the menu, so it reflects the current bag and
        // the gems already set.
        quickGemMenu.onPing = () =>
        {
            refreshQuickGem();
            quickUseGemGobj.SetActive(true);
        };
        quickGemMenu.onPong = () =>
        {
            quickUseGemGobj.SetActive(false);
        };
    }
    /// <summary>
    /// Starts with no equipment: all slots locked, refresh draws the empty state, and slot contents
    /// are then hidden so no lock icons show. The bag is redrawn on every inventory move through
    /// the subscription.
    /// </summary>
    public void setup()
    {
        bagSubPanel.onInventoryMove += refreshBag;
        //清空
        equipBtn.UserData = null;
        foreach (var m in slotBtnArr)
            m.UserData = SLOT_LOCKED;

        refreshBag();
        refresh();

        foreach(var m in slotBtnArr)
            m.showContent(false);

        equipmentSubPanel.onEquipIconBtnClickCallback = onBtnInventoryClicked;
    }

    /// <summary>
    /// Maps a gem attribute type 0 to 6 to a localized label; any other value gives the "Unknown"
    /// label. For example attrType1 4 gives the localized "Crit".
    /// </summary>
    public static string getGemTypeName(int gemType)
    {
        switch(gemType)
        {
            case 0: return MoeOfLegends.Util._("PhyAtk");
            case 1: return MoeOfLegends.Util._("PhyDef");
            case 2: return MoeOfLegends.Util._("MagAtk");
            case 3: return MoeOfLegends.Util._("MagDef");
            case 4: return MoeOfLegends.Util._("Crit");
            case 5: return MoeOfLegends.Util._("Parry");
            case 6: return MoeOfLegends.Util._("HP");
            default:return MoeOfLegends.Util._("Unknown");
        }
    }
    /// <summary>
    /// Returns true for every slot type and color, so the slot-type checks in settingGem and
    /// refreshQuickGem never exclude a gem.
    /// </summary>
    public bool canSupportSlotType(MOLStorage.SlotType slotType, int color)
    {
        return true;
    }

    /// <summary>
    /// Resolves any control not assigned in the scene by child name, then hooks click, drag and
    /// drop handlers. Network callbacks are registered first so responses reach this panel from
    /// initialization until terminate.
    /// </summary>
    protected override void initialize()
    {
        base.initialize();
        registerNetworkMessage();

        if (gemCSLab == null)
            gemCSLab = this.getChildControl<UILabel>("lab_gem_cs");
        if (gemCsAddVal == null)
            gemCsAddVal = this.getChildControl<UILabel>("lab_gem_cs_add_val");

        // 装备框
        if (quickPanelQuitBtn == null)
            quickPanelQuitBtn = this.getChildControl<NGUIExtraButton>("spr_quick_color");
        // Registers onQuickPanelQuitBtnClicked, which closes the quick gem menu.
        quickPanelQuitBtn.clickCallbacks.Add(onQuickPanelQuitBtnClicked);

        quickUseGemBtnArr = new NGUIExtraIconButton[9];
        for (int i = 0; i < quickUseGemBtnArr.Length; i++)
            quickUseGemBtnArr[i] = this.getChildControl<NGUIExtraIconButton>("quick_use_gem_" + i);

        if (equipBtn == null)
            equipBtn = this.getChildControl<NGUIExtraIconButton>("btn_equip");
        equipBtn.dragCallbacks.Add(onBtnEquipmentDrag);
        equipBtn.dropCallbacks.Add(onBtnEquipmentDrop);
        equipBtn.clickCallbacks.Add(onBtnEquipAtSlotClicked);
        equipBtn.showFrame(false);

        // The quick gem menu starts hidden and is only shown through quickGemMenu's ping handler.
        if (quickUseGemGobj == null)
            quickUseGemGobj = Util.getChildBone(CachedTr, "quick_use_gem").gameObject;
        quickUseGemGobj.SetActive(false);

        if (buyGemBtn== null)
            buyGemBtn = base.transform.FindAllChild<NGUIExtraButton>("btn_gem");
        buyGemBtn.clickCallbacks.Add(onBuyGemBtnClicked);
        // The buy-gem button is visible only when function 20 is unlocked.
        buyGemBtn.CachedGo.SetActive(GameMan.isFuncUnlock(20));

        // 插槽
        for (int i = 0; i < slotBtnArr.Length; i++)
        {
            if (slotBtnArr[i] == null)
                slotBtnArr[i] = this.getChildControl<NGUIExtraIconButton>("btn_slot" + i);
            slotBtnArr[i].dropCallbacks.Add(onBtnSlotDrop);
            slotBtnArr[i].clickCallbacks.Add(onBtnSlotsClicked);
            slotBtnArr[i].showFrame(false);

            gemNameLabArr[i] = this.getChildControl<UILabel>("lab_gem" + i);
            gemAddValLabArr[i] = this.getChildControl<UILabel>("lab_gem" + i + "_add_val");
            gemTypeLabArr[i] = this.getChildControl<UILabel>("lab_gem" + i + "_type");
        }
    }
    /// <summary>
    /// Redraws the bag with the equipment that meets the setting rule plus every type 1 item,
    /// sorted by InvCode in descending order.
    /// </summary>
    void refreshBag()
    {
        if (bagSubPanel == null) return;

        var invs = Util.gameMan.storage.getInventoriesByFilter(MOLStorage.SlotType.BAG,
            inv => filterCond(inv));
        // Subtracting left from right sorts in descending order: codes 100 and 250 give 150 for
        // the pair, so 250 comes first.
        invs.Sort((invL, invR) => invR.InvCode - invL.InvCode);

        bagSubPanel.refresh(invs, onBtnInventoryAtPackageClicked, true, true, 5);
    }
    /// <summary>
    /// Bag filter: keeps an item when it is equipment passing meetEquipSettingRule or when its base
    /// type is 1, the type handled as gems throughout.
    /// </summary>
    bool filterCond(InventoryInfo inv)
    {
        //全加载宝石装备与指定装备
        var invInfo = Util.confMan.invBaseConf.getInfoById(inv.InvCode);

        return meetEquipSettingRule(inv.InvCode)
           || invInfo.type == 1;
    }
    /// <summary>
    /// Resets all three slots to SLOT_LOCKED with blank labels and hides the frames. Called when no
    /// equipment is present, so the slots stay blank until equipment is placed.
    /// </summary>
    void controlDisplayForPunth()
    {
        gemCsAddVal.text = string.Empty;
        gemCSLab.text = string.Format("{0}:", Util._("Gem Up CS"));

        for (int i = 0; i < slotBtnArr.Length; i++)
        {
            gemAddValLabArr[i].text = string.Empty;
            gemTypeLabArr[i].text = string.Empty;
            gemNameLabArr[i].text = string.Empty;
            slotBtnArr[i].showContent(false);
            slotBtnArr[i].showContent(true);
            slotBtnArr[i].frameSpr.color = Color.white;
            slotBtnArr[i].showFrame(false);
            slotBtnArr[i].txtLayers[0].text = string.Empty;
            slotBtnArr[i].UserData = SLOT_LOCKED;
            slotBtnArr[i].txtLayers[1].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Redraws the equipment box and slots, and clears settingFxLock, which ends any setting lock.
    /// </summary>
    void refresh()
    {
        refreshEquipment();
        refreshSlotList();
        settingFxLock = false;
    }
    /// <summary>
    /// Animates a gem icon from the equipment box to the target slot. The icon is a clone of slot
    /// 0's button whose background and text children are hidden, and it shows the icon of
    /// changedGem. Nothing runs for a gem code below 1 or a negative slot.
    /// </summary>
    void flyGemAni(int targetSlotInx,int changedGem)
    {
        if (changedGem < 1 || targetSlotInx < 0) return;

        // The clone gets slot 0's transform values through Set, so it sits under the same parent
        // before moving to the equipment box position.
        var gemGo = Instantiate(slotBtnArr[0].CachedGo) as GameObject;
        gemGo.transform.Set(slotBtnArr[0].transform);
        var iconBtn = gemGo.GetComponent<NGUIExtraIconButton>();
        var info = Util.confMan.invBaseConf.getInfoById(changedGem);
        if (info != null)
        {
            iconBtn.showFrame(false);
            iconBtn.transform.ToEnumerableT().FirstOrDefault(m => m.name == "spr_bg").gameObject.SetActive(false);
            iconBtn.transform.ToEnumerableT().FirstOrDefault(m => m.name == "lab_desc").gameObject.SetActive(false);
            iconBtn.transform.ToEnumerableT().FirstOrDefault(m => m.name == "lab_name").gameObject.SetActive(false);
            // Raises the icon sprite's depth so the flying icon draws above the other widgets.
            iconBtn.transform.ToEnumerableT().FirstOrDefault(m => m.name == "spr_tubiao").GetComponent<UISprite>().depth = 15;
            Util.resMan.loadResource(
                "prefabs/icons/" + info.iconFileName,
                info.iconFileName.Replace(".unity3d", string.Empty),
                typeof(UIAtlas),
                0,
                Util.onUISpriteLoaded,
                new Util.UISpriteLoadedUserData(iconBtn.contentSpr, info.iconSpriteName),
                "Icon");
            iconBtn.showContent(true);
        }
        // Starts at the equipment box; the tween below moves it over 0.8 s with QuadOut easing to
        // the target slot's local position and destroys the clone when done.
        iconBtn.transform.localPosition = equipBtn.transform.localPosition;

        if (goTween != null) { goTween.destroy(); goTween = null; }
        goTween = Go.to(iconBtn.transform, 0.8f, new GoTweenConfig()
            .localPosition(slotBtnArr[targetSlotInx].transform.localPosition)
            .setEaseType(GoEaseType.QuadOut)
            .onComplete(c =>
            {
                Destroy(iconBtn.gameObject);
            }));
    }
    /// <summary>
    /// Shows the chosen equipment's quality-colored frame, name and icon, or clears the box to the
    /// COMMON color with content hidden when UserData is not an InventoryInfo.
    /// </summary>
    void refreshEquipment()
    {
        var userInv = equipBtn.UserData as InventoryInfo;
        if (userInv != null)
        {
            var info = Util.confMan.invBaseConf.getInfoById(userInv.InvCode);
            if (info != null)
            {
                equipBtn.frameSpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)info.quality);
                equipBtn.showFrame(true);
                equipBtn.txtLayers[0].text = info.name;
                equipBtn.frameSpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)info.quality);
                equipBtn.showFrame(true);
                // Icons load asynchronously: the path is "prefabs/icons/" plus the file name, and
                // the asset name drops ".unity3d", so a file "x.unity3d" loads asset "x" into
                // contentSpr.
                Util.resMan.loadResource(
                    "prefabs/icons/" + info.iconFileName,
                    info.iconFileName.Replace(".unity3d", string.Empty),
                    typeof(UIAtlas),
                    0,
                    Util.onUISpriteLoaded,
                    new Util.UISpriteLoadedUserData(equipBtn.contentSpr, info.iconSpriteName),
                    "Icon");
                equipBtn.showContent(true);
            }
        }
        else
        {
            equipBtn.txtLayers[0].text = string.Empty;
            equipBtn.contentSpr.atlas = null;
            equipBtn.contentSpr.spriteName = null;
            equipBtn.showContent(false);
            equipBtn.showOverlayer(0, false);
            equipBtn.frameSpr.color = MOLStorage.getQualityColor(MOLStorage.Quality.COMMON);
            equipBtn.showFrame(false);
        }
    }
    /// <summary>
    /// Turns each GemInvCodes entry of the selected equipment into a slot state: -1 becomes an
    /// empty punched slot, a positive code becomes a gem with name, attribute type and "+value",
    /// and 0 or other values become a locked slot with the lock sprite. Without equipment, every
    /// slot is first drawn empty, then controlDisplayForPunth marks all of them SLOT_LOCKED.
    /// </summary>
    void refreshSlotList()
    {
        var userInv = equipBtn.UserData as InventoryInfo;
        if (userInv != null)
        {
            for (int i = 0; i < slotBtnArr.Length; i++)
            {              
                slotBtnArr[i].Enable = true;
                slotBtnArr[i].txtLayers[0].text = string.Empty;
                if (userInv.GemInvCodes[i] == SLOT_EMPTY)
                {                          
                    slotBtnArr[i].frameSpr.color = Color.white;
                    slotBtnArr[i].showFrame(false);
                    slotBtnArr[i].contentSpr.spriteName = string.Empty;
                    slotBtnArr[i].showContent(false);                    
                    gemNameLabArr[i].text = string.Format("{0}:", Util._("Not gem"));
                    gemAddValLabArr[i].text = string.Empty;
                    gemTypeLabArr[i].text = string.Empty;
                    slotBtnArr[i].txtLayers[0].text = string.Empty;
                    slotBtnArr[i].txtLayers[1].gameObject.SetActive(true);
                    slotBtnArr[i].UserData = SLOT_EMPTY;
                }
                else if (userInv.GemInvCodes[i] > 0)
                {
                    // If the gem's base info is missing, only an error is logged and the slot
                    // keeps its previous UserData and visuals.
                    var gemBaseInfo = Util.confMan.invBaseConf.getInfoById(userInv.GemInvCodes[i]);
                    if (gemBaseInfo != null)
                    {
                        slotBtnArr[i].UserData = gemBaseInfo.id;
                        slotBtnArr[i].frameSpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)gemBaseInfo.quality);
                        slotBtnArr[i].txtLayers[0].text = gemBaseInfo.name;
                        slotBtnArr[i].txtLayers[1].gameObject.SetActive(false);
                        slotBtnArr[i].showFrame(true);
                        Util.resMan.loadResource(
                            "prefabs/icons/" + gemBaseInfo.iconFileName,
                            gemBaseInfo.iconFileName.Replace(".unity3d", string.Empty),
                            typeof(UIAtlas),
                            0,
                            Util.onUISpriteLoaded,
                            new Util.UISpriteLoadedUserData(slotBtnArr[i].contentSpr, gemBaseInfo.iconSpriteName),
                            "Icon");
                        slotBtnArr[i].showContent(true);

                        // Only the gem's first attribute (attrType1 and attrValue1) is shown for
                        // the slot.
                        var gemConf = Util.confMan.invGemConf.getInfoById(gemBaseInfo.id);
                        gemNameLabArr[i].text = string.Format("{0}:", gemBaseInfo.name);
                        gemAddValLabArr[i].text = string.Format("+{0}", gemConf.attrValue1);
                        gemTypeLabArr[i].text = getGemTypeName(gemConf.attrType1);
                    }
                    else
                        Debug.LogError(string.Format(
                            "Can't find item base information by inv code \"{0}\".", userInv.GemInvCodes[i]));
                }
                else
                {
                    // The lock sprite comes from the frame sprite's atlas, so it needs no icon
                    // load.
                    slotBtnArr[i].contentSpr.atlas = slotBtnArr[i].frameSpr.atlas;
                    slotBtnArr[i].contentSpr.spriteName = "ui_spr_suo";
                    slotBtnArr[i].showContent(true);
                    slotBtnArr[i].frameSpr.color = Color.white;
                    slotBtnArr[i].showFrame(false);
                    gemNameLabArr[i].text = string.Format("{0}:", Util._("Not punched"));
                    gemTypeLabArr[i].text = string.Empty;
                    gemAddValLabArr[i].text = string.Empty;
                    slotBtnArr[i].UserData = SLOT_LOCKED;
                    slotBtnArr[i].txtLayers[1].gameObject.SetActive(false);
                }
            }
            // Runs after the loop so every slot marked locked gets the "Click to punch" hint,
            // including slots whose earlier text was cleared.
            slotBtnArr.Where(btn => (int)btn.UserData == SLOT_LOCKED).ForEach(m => m.txtLayers[0].text = Util._("Click to punch"));
            
        }
        else
        {
            for (int i = 0; i < slotBtnArr.Length; i++)
            {
                slotBtnArr[i].frameSpr.color = Color.white;
                slotBtnArr[i].showFrame(false);
                slotBtnArr[i].contentSpr.spriteName = string.Empty;
                slotBtnArr[i].showContent(false);
                gemNameLabArr[i].text = string.Format("{0}:", Util._("Not gem"));
                gemAddValLabArr[i].text = string.Empty;
                gemTypeLabArr[i].text = string.Empty;
                slotBtnArr[i].txtLayers[0].text = string.Empty;
                slotBtnArr[i].txtLayers[1].gameObject.SetActive(true);
                slotBtnArr[i].UserData = SLOT_EMPTY;
            }
            controlDisplayForPunth();
        }

        // When no slot holds a gem code (every UserData is 0 or -1), the added combat score is
        // blanked. This always happens without equipment, because all slots are locked then.
        if (slotBtnArr.All(m => (int)m.UserData <= 0))
        {
            gemCsAddVal.text = string.Empty;
        }
        else
        {
            //计算宝石不加成属性
            gemCSLab.text = string.Format("{0}:", Util._("Gem Up CS"));

            // Buffer of 30 attribute values that getEquipGemAttributes fills by reference from the
            // equipment's gems; calcAttributeCombatScore turns it into one score shown as
            // "+score".
            int[] arrGemAttrVals = new int[30];
            MOLStorage.getEquipGemAttributes(userInv, ref arrGemAttrVals);

            int nGemUpCS = MOLHero.calcAttributeCombatScore(arrGemAttrVals);
            gemCsAddVal.text = string.Format("+{0}", nGemUpCS);
        }
    }
    /// <summary>
    /// Lists up to nine bag gems for the quick menu. A gem is listed only if its color differs from
    /// the color of every gem already set in the selected equipment. Higher quality comes first,
    /// and buttons beyond the list are reset and hidden.
    /// </summary>
    void refreshQuickGem()
    {
        //inventory使用或装备后动态刷新
        var invs = Util.gameMan.storage.getInventoriesByFilter(
            MOLStorage.SlotType.BAG,
            inv =>
            {
                var baseInfo = Util.confMan.invBaseConf.getInfoById(inv.InvCode);
                return baseInfo.type == 1;
            }
        );
        // The selected equipment is read without a null check; the menu only opens from
        // onBtnSlotsClicked, which first checks that equipment is present.
        var equipUserData = equipBtn.UserData as InventoryInfo;

        //在已镶嵌好毒宝石空槽中列出背包中该代码所有毒宝石
        var hasColArr = equipUserData.GemInvCodes.
            ConvertAll(m => m > 0 ? Util.confMan.invGemConf.getInfoById(m).color : -1).ToArray();
        // Slots without a gem give color -1 in hasColArr. With set colors {2, -1, -1}, a bag gem
        // of color 2 is skipped and colors 0 or 5 are listed.
        var gems = invs
            .Where(m =>
            {
                var gemInfo = Util.confMan.invGemConf.getInfoById(m.InvCode);
                var info = Util.confMan.invEquipConf.getInfoById(equipUserData.InvCode);
                return canSupportSlotType((MOLStorage.SlotType)info.slotType, gemInfo.color)
                && hasColArr.All(m2 => m2 != gemInfo.color);
            })
            .HOrderByDescending(m => Util.confMan.invBaseConf.getInfoById(m.InvCode).quality)
            .ToArray();

        //重新刷新所有gems
        for (int i = 0; i < quickUseGemBtnArr.Length; i++)
        {
            if (i < gems.Length)
            {
                var gemBaseInfo = Util.confMan.invBaseConf.getInfoById(gems[i].InvCode);
                MOLStorage.setupInvButton(quickUseGemBtnArr[i], gems[i], gemBaseInfo, onQuickUseGemBtnClicked);

                Util.resMan.loadResource(
                 "prefabs/icons/" + gemBaseInfo.iconFileName,
                 gemBaseInfo.iconFileName.Replace(".unity3d", string.Empty),
                 typeof(UIAtlas),
                 0,
                 Util.onUISpriteLoaded,
                 new Util.UISpriteLoadedUserData(quickUseGemBtnArr[i].contentSpr, gemBaseInfo.iconSpriteName),
                 "Icon");
                quickUseGemBtnArr[i].showContent(true);
                quickUseGemBtnArr[i].showTextlayer(0, true);
                quickUseGemBtnArr[i].showTextlayer(1, true);
                // The first text layer joins the LastSubString of the gem's code, the localized
                // "Lv" and the attribute type name; the second shows the stack count.
                var indexStr = gems[i].InvCode.ToString().LastSubString();
                var gemInfo = Util.confMan.invGemConf.getInfoById(gemBaseInfo.id);
                var attrType = gemInfo.attrType1;              
                quickUseGemBtnArr[i].txtLayers[0].text = string.Format("{0}{1}{2}", indexStr,Util._("Lv"), getGemTypeName(attrType));
                quickUseGemBtnArr[i].txtLayers[1].text = gems[i].Count.ToString(F.HideZero);
            }
            else
            {
                MOLStorage.resetInventoryButton(quickUseGemBtnArr[i]);
                quickUseGemBtnArr[i].showContent(false);
                quickUseGemBtnArr[i].showTextlayer(0, false);
                quickUseGemBtnArr[i].showTextlayer(1, false);
            }
        }
    }

    /// <summary>
    /// Equipment rule: base type 0 with quality at least 3. Selecting, dropping and bag-filtering
    /// all apply this same quality threshold.
    /// </summary>
    bool meetEquipSettingRule(int invCode)
    {
        var invInfo = Util.confMan.invBaseConf.getInfoById(invCode);

        return invInfo.type == 0 && invInfo.quality >= 3;
    }
    /// <summary>
    /// Sets gem inv into slot equipGemSlotInx of the selected equipment. The request is refused if
    /// a gem of the same color is already set, if the slot type is not supported, or while
    /// settingFxLock is set. An empty slot gets a delayed setting request, a locked slot shows a
    /// punch notice, and an occupied slot asks before sending an unsetting request and then a
    /// setting request.
    /// </summary>
    void settingGem(InventoryInfo inv, int equipGemSlotInx)
    {
        // Colors of the gems now set, by slot; -1 for slots without a gem, so the same-color test
        // never matches those slots.
        int[] arrGemType = new int[] { -1, -1, -1 };
        // Cleared by any failed check; only while it stays true are requests built for empty or
        // occupied slots.
        bool isEmptyCheck = true;
        var invEquip = equipBtn.UserData as InventoryInfo;

        if (invEquip == null) return;
        for (int i = 0; i < slotBtnArr.Length; i++)
            if (invEquip.GemInvCodes[i] > 0)
            {
                var gemInfo = Util.confMan.invGemConf.getInfoById(invEquip.GemInvCodes[i]);
                arrGemType[i] = gemInfo.color;
            }

        var info = Util.confMan.invBaseConf.getInfoById(inv.InvCode);
        var gemInfo2 = Util.confMan.invGemConf.getInfoById(inv.InvCode);
        if (info != null && info.type == 1)
        {
            // The notice repeats for each slot whose set gem has the same color.
            foreach (var m in arrGemType)
            {
                //镶嵌相同类型宝石提示
                if (gemInfo2.color == m)
                {
                    Util.nguiExtraMan.uiNotice.showNotice(Util._("Can't setting more gems of the same type"));
                    isEmptyCheck = false;
                }
            }
            if (equipBtn.UserData is InventoryInfo)
            {
                var equipInfo = Util.confMan.invEquipConf.getInfoById((equipBtn.UserData as InventoryInfo).InvCode);
                var gemInfo = Util.confMan.invGemConf.getInfoById(inv.InvCode);
                if (!canSupportSlotType((MOLStorage.SlotType)equipInfo.slotType, gemInfo.color))
                {
                    Util.nguiExtraMan.uiNotice.showNotice(Util._("Can't setting on this slot type"));
                    isEmptyCheck = false;
                }
            }
            //选择宝石镶嵌提示
            if (settingFxLock) isEmptyCheck = false;
            // Only for an empty slot is the request delayed; this wait gives the setting effects
            // time to play, and settingFxLock blocks other actions meanwhile.
            if (invEquip.GemInvCodes[equipGemSlotInx] == SLOT_EMPTY)
            {

                if (isEmptyCheck)
                {
                    // The request is only built now and sent later. settingTargetGemInx is set
                    // when it is sent, so the setting response knows which slot to animate.
                    settingAct = () =>
                        {
                            smithyPanel.funcTab.toggleGesture = false;
                            var request = new InventorySettingGemRequest();
                            request.InvId = invEquip.Id;
                            request.GemId = inv.Id;
                            request.SlotIndex = equipGemSlotInx;
                            settingTargetGemInx = equipGemSlotInx;                        
                            Util.gameMan.msgMan.send((byte)request.MajorId, (int)request.MinorId, request,
                                ThriftSerializerPool.getInstance().getSerializer<InventorySettingGemRequest>(null));
                        };
                    // After 1.5 s the pending request is sent and cleared. Switching equipment in
                    // the meantime sends it at once and nulls settingAct.
                    OtherExMethod.DelayInvoke(this, () =>
                        {
                            settingAct();
                            settingAct = null;
                        }, 1.5f);
                        
                    settingFxLock = true;


                    // The callback runs at once, at the start of the 1.5 s wait.
                    if (settingActCallback != null) settingActCallback();
                }
            }
            else if (invEquip.GemInvCodes[equipGemSlotInx] == 0)
            {
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Punch first, please"));
            }
            else if (isEmptyCheck)
            {
                // Replacing a gem: if the player confirms, the unsetting request goes out first
                // and the setting request right after for the same slot, then INVENTORY_SETTING is
                // marked busy for 5 s so slot drops and removals are ignored.
                var requestUnsetting = new InventoryUnsettingGemRequest();
                requestUnsetting.InvId = invEquip.Id;
                requestUnsetting.SlotIndex = equipGemSlotInx;

                var requestSetting = new InventorySettingGemRequest();
                requestSetting.InvId = invEquip.Id;
                requestSetting.GemId = inv.Id;
                requestSetting.SlotIndex = equipGemSlotInx;

                Util.nguiExtraMan.uiNotice.showPrompt(Util._("Do you want to unsetting the existing gem?"), false, true,
                    Color.clear, Color.clear,
                    userData =>
                    {  
                        Util.gameMan.msgMan.send((byte)requestUnsetting.MajorId, (int)requestUnsetting.MinorId, requestUnsetting,
                            ThriftSerializerPool.getInstance().getSerializer<InventoryUnsettingGemRequest>(null));
                        Util.gameMan.msgMan.send((byte)requestSetting.MajorId, (int)requestSetting.MinorId, requestSetting,
                            ThriftSerializerPool.getInstance().getSerializer<InventorySettingGemRequest>(null));
                        Util.gameMan.setDoing(GameMan.DoingThing.INVENTORY_SETTING, 5f);
                    }
                );
            }
        }
    }
    /// <summary>
    /// Reads the slot index from the last character of the button name, so "btn_slot2" targets slot
    /// 2. A null inv returns before the name is read.
    /// </summary>
    void settingGem(InventoryInfo inv, NGUIExtraIconButton targetBtn)
    {
        if (inv == null) return;
        int equipGemSlotInx = Convert.ToInt32(
            targetBtn.name.Substring(targetBtn.name.Length - 1, 1));

        settingGem(inv, equipGemSlotInx);
    }

    /// <summary>
    /// Looks up the current copy of findInv by Id, first among bag items that pass the equipment
    /// rule or are luck stones, then in the storage slot given by its equipment config's slotType.
    /// Returns the bag match first, then the body match, or null when neither exists.
    /// </summary>
    InventoryInfo findInvFromStorage(InventoryInfo findInv)
    {
        var predicate =
        new Predicate<InventoryInfo>(inv => meetEquipSettingRule(inv.InvCode) || MOLStorage.isLuckStone(inv.InvCode));
        var invsInBag = Util.gameMan.storage.getInventoriesByFilter(
          MOLStorage.SlotType.BAG, predicate);

        var equipInfo = Util.confMan.invEquipConf.getInfoById(findInv.InvCode);
        var invsInBody = Util.gameMan.storage.getInventoriesByFilter(
            (MOLStorage.SlotType)equipInfo.slotType, predicate);

        var invNewInBag = invsInBag.FirstOrDefault(m => OtherExMethod.Compare(m.Id, findInv.Id));
        var invNewInBody = invsInBody.FirstOrDefault(m => OtherExMethod.Compare(m.Id, findInv.Id));

        if (invNewInBag != null) return invNewInBag;
        if (invNewInBody != null) return invNewInBody;
        return null;
    }

    #region - Callbacks -
    /// <summary>
    /// Closes the quick gem menu through reset and the pong handler, then tries a setting with the
    /// quit button's own UserData into the slot the menu was opened for.
    /// </summary>
    void onQuickPanelQuitBtnClicked(NGUIExtraControl sender)
    {
        quickUseGemGobj.SetActive(false);
        quickGemMenu.reset();
        quickGemMenu.onPong();
        settingGem(sender.UserData as InventoryInfo, currOpenQuickGemMenuBtn);
    }

    /// <summary>
    /// Hooked to the equipment sub-panel in setup. An item with no EquippedId only shows its
    /// tooltip. Equipped items below quality 3 show a notice, and qualifying type 0 items become
    /// the selected equipment.
    /// </summary>
    public void onBtnInventoryClicked(NGUIExtraControl sender)
    {
        if (sender == null) return;

        if (!(sender.UserData is InventoryInfo)) return;

        NGUIExtraIconButton btnSender = sender as NGUIExtraIconButton;
        InventoryInfo userInv = btnSender.UserData as InventoryInfo;
        if (userInv.EquippedId == null)
        {
            MOLStorage.setupInventoryTip(0, btnSender.contentSpr.atlas, btnSender.contentSpr.spriteName,
                userInv, OtherExMethod.toInvBaseInfo(userInv), null, null);
            return;
        }

        if (equipBtn == null) return;
        if (userInv == null) return;  //检测装备框button userData

        var userInvInfo = OtherExMethod.toInvBaseInfo(userInv);
        if (userInvInfo.quality < 3)
        {
            Util.nguiExtraMan.uiNotice.showNotice(Util._("Blue mosaic quality to the above equipment"));
            return;
        }
        if (userInvInfo.type == 0 && userInvInfo.quality >= 3)
        {
            equipBtn.UserData = userInv;

            // Switching equipment during a pending setting stops the effect coroutines on both
            // panels, sends the pending request at once, and sets changedSelect so the setting
            // response refreshes without the fly animation.
            if (settingFxLock)
            {
                smithyPanel.StopAllCoroutines();
                smithyPanel.currPlayFxList.DestroyAndClear(m => m.transform);
                //換裝備清除鑲嵌特效panelback連結
                StopAllCoroutines();
                if (settingAct != null) settingAct();
                settingAct = null;
                settingFxLock = false;
                changedSelect = true;
            }

            // The new equipment is drawn at once; refresh also clears settingFxLock.
            refresh();
        }
    }
    /// <summary>
    /// Drag from the equipment box starts a cursor drag carrying its InventoryInfo only when the
    /// box holds something and the cursor is free; dropping onto empty space clears the box through
    /// onBtnEquipmentEmptyDrop.
    /// </summary>
    void onBtnEquipmentDrag(NGUIExtraControl sender, Vector2 delta)
    {
        var btnSender = sender as NGUIExtraIconButton;
        if (btnSender != null && btnSender.UserData != null
            && Util.nguiExtraMan.uiTooltip.cursor.UserData == null)
        {
            Util.nguiExtraMan.uiTooltip.cursor.setup(
                btnSender.contentSpr.atlas,
                btnSender.contentSpr.spriteName,
                btnSender.UserData,
                true,
                onBtnEquipmentEmptyDrop);
        }
    }
    /// <summary>
    /// Clears the equipment box and locks every slot, redraws, then hides slot contents so no lock
    /// icons remain.
    /// </summary>
    void onBtnEquipmentEmptyDrop(object userData)
    {
        equipBtn.UserData = null;
        Array.ForEach(slotBtnArr, m => m.UserData = SLOT_LOCKED);
        refresh();
        Array.ForEach(slotBtnArr, m => m.showContent(false));
    }
    void onBtnEquipmentDrop(NGUIExtraControl sender, GameObject gameObject)
    {
        var btnSender = sender as NGUIExtraIconButton;

        // The cursor is cleared before any check, so a refused drop still ends the drag.
        var userData = Util.nguiExtraMan.uiTooltip.cursor.UserData as InventoryInfo;
        Util.nguiExtraMan.uiTooltip.cursor.clear();

        if (btnSender == null) return;  //检测装备框button
        if (userData == null) return;   //检测拖拉button userData
        if (settingFxLock) return;      //检测是否在播放宝石镶嵌特效
        // Only type 0 items can drop onto the box, only when no setting is pending, and only at
        // quality 3 or higher; lower quality shows the notice.
        if (Util.confMan.invBaseConf.getInfoById(userData.InvCode).type != 0) return; //检测是否是装备
        if (Util.confMan.invBaseConf.getInfoById(userData.InvCode).quality < 3)
        {
            Util.nguiExtraMan.uiNotice.showNotice(Util._("Blue mosaic quality to the above equipment"));
            return;
        }
        var invEquipInfo = Util.confMan.invBaseConf.getInfoById(userData.InvCode);
        if (invEquipInfo != null && invEquipInfo.type == 0)
        {
            btnSender.UserData = userData;
            refresh();
        }
    }
    /// <summary>
    /// Drops onto a slot start a setting only for type 1 items and only while INVENTORY_SETTING is
    /// not busy; the cursor is cleared in every case.
    /// </summary>
    void onBtnSlotDrop(NGUIExtraControl sender, GameObject gameObject)
    {
        var userData = Util.nguiExtraMan.uiTooltip.cursor.UserData as InventoryInfo;
        Util.nguiExtraMan.uiTooltip.cursor.clear();

        if (Util.gameMan.isDoing(GameMan.DoingThing.INVENTORY_SETTING)) return;
        if (sender as NGUIExtraIconButton == null) return;  //检测装备框button
        if (userData == null) return;   //检测拖拉button userData

        var btnSender = sender as NGUIExtraIconButton;
        var invBaseInfo = Util.confMan.invBaseConf.getInfoById(userData.InvCode);
        if (invBaseInfo.type == 1)
        {
            settingGem(userData, btnSender);
        }
    }
    /// <summary>
    /// Punches the slot named by the sender's last digit, only when that slot is SLOT_LOCKED and no
    /// punch is still busy. A diamantine in the bag is offered for use; without one, the prompt
    /// offers the punch for 20 gold.
    /// </summary>
    void onBtnPunchClicked(NGUIExtraControl sender)
    {
        if (Util.gameMan.isDoing(GameMan.DoingThing.INVENTORY_PUNCH)) return;

        var invEquip = equipBtn.UserData as InventoryInfo;

        int punchInv = Convert.ToInt32(
            sender.name.Substring(sender.name.Length - 1, 1));

        if (invEquip != null && invEquip.GemInvCodes[punchInv] == SLOT_LOCKED)
        {
            // Only the first bag item passing isDiamantine is used; its Id is put into the
            // request.
            var invDiamantine = Util.gameMan.storage.findInventory(
                MOLStorage.SlotType.BAG, 
                inv => MOLStorage.isDiamantine(inv.InvCode));

            // Shared sender for both prompts: DiamantineId is set only when one was found, and
            // INVENTORY_PUNCH is marked busy for 5 s to block repeat punches.
            NGUIExtraNotice.ButtonCallback sendPunchCB = userData =>
            {
                var request = new InventoryPunchRequest();
                request.InvId = invEquip.Id;
                request.SlotIndex = punchInv;
                if (invDiamantine!=null)
                {
                    request.DiamantineId = invDiamantine.Id;
                }                           
                Util.gameMan.msgMan.send((byte)request.MajorId, (int)request.MinorId, request,
                    ThriftSerializerPool.getInstance().getSerializer<InventoryPunchRequest>(null));
                Util.gameMan.setDoing(GameMan.DoingThing.INVENTORY_PUNCH, 5f);
            };
            if (invDiamantine != null)
            {
                Util.nguiExtraMan.uiNotice.showPrompt
                    (string.Format(Util._("Would you like to consume a diamantine to open the slots?") + "\r\n")
                    , false, true, Color.clear, Color.clear, sendPunchCB);
            }
            else
            {
                Util.nguiExtraMan.uiNotice.showPrompt
                    (string.Format(Util._("There is no diamantine could not be punch. Do you want to spend {0} gold to punch?") + "\r\n\r\n", 20), false, true, 
                    Color.clear, Color.clear,
                    userData =>
                    {
                        const int PUNCH_GOLD = 20;
                        // The first token value is checked against the 20 gold cost before
                        // sending; if it falls short, the out-of-gold flow runs with the recharge
                        // panel's VIP button hidden, and no request is sent.
                        if (Util.gameMan.tokens.values[0] < PUNCH_GOLD)
                        {
                            Util.gameMan.tokens.onNoMoreGoldCoins(w => (w as RechargePanel).setVipBtn(false));
                            return;
                        }
                        sendPunchCB(userData);
                    });
            }
        }
    }
    /// <summary>
    /// Sends an unsetting request for the slot named by the sender's last digit and marks
    /// INVENTORY_SETTING busy for 5 s. Nothing is sent without equipment, while busy, or when the
    /// slot value is -1 or lower.
    /// </summary>
    void onBtnRemoveClicked(NGUIExtraControl sender)
    {
        var invEquip = equipBtn.UserData as InventoryInfo;
        int removeInv = int.Parse(
            sender.name.Substring(sender.name.Length - 1, 1));

        if (invEquip == null) return;   //检测是否有宝石
        if (Util.gameMan.isDoing(GameMan.DoingThing.INVENTORY_SETTING)) return;
        if (invEquip.GemInvCodes[removeInv]  <= SLOT_EMPTY) return;

        var request = new InventoryUnsettingGemRequest();
        request.InvId = invEquip.Id;
        request.SlotIndex = removeInv;
        Util.gameMan.msgMan.send((byte)request.MajorId, (int)request.MinorId, request,
            ThriftSerializerPool.getInstance().getSerializer<InventoryUnsettingGemRequest>(null));
        Util.gameMan.setDoing(GameMan.DoingThing.INVENTORY_SETTING, 5f);
    }

    /// <summary>
    /// Bag click handler: ignored while the first tooltip is open. Equipment passing the rule
    /// becomes the selected item, and a type 1 item goes to MOLStorage's generic inventory click
    /// handling.
    /// </summary>
    void onBtnInventoryAtPackageClicked(NGUIExtraControl sender)
    {
        if (Util.nguiExtraMan.uiTooltip.tooltips[0].CachedGo.activeSelf) return;

        NGUIExtraIconButton btnSender = sender as NGUIExtraIconButton;
        if (btnSender == null) return;  //检测背包button
        if (!(btnSender.UserData is InventoryInfo)) return; //检测背包button userData
        var userInv = sender.UserData as InventoryInfo;

        // Picking a type 0 item during a pending setting flushes it the same way
        // onBtnInventoryClicked does, before selection.
        if (settingFxLock && userInv.toInvBaseInfo().type == 0)
        {
            smithyPanel.StopAllCoroutines();
            smithyPanel.currPlayFxList.DestroyAndClear(m => m.transform);
            //換裝備清除鑲嵌特效panelback連結
            StopAllCoroutines();
            if (settingAct != null) settingAct();
            settingAct = null;
            settingFxLock = false;
            changedSelect = true;
        }

        var userData = btnSender.UserData as InventoryInfo;

        if (meetEquipSettingRule(userData.InvCode))
        {
            equipBtn.UserData = userData;
            refresh();
        }
        //宝石镶嵌提示
        else if (userData.toInvBaseInfo().type == 1)
        {       
            MOLStorage.onBtnInventoryClicked(sender);                
        }
    }
    /// <summary>
    /// Clicking the equipment box shows its tooltip with a "Take down" action that clears the box
    /// and locks and hides all slots.
    /// </summary>
    void onBtnEquipAtSlotClicked(NGUIExtraControl sender)
    {
        if (Util.nguiExtraMan.uiTooltip.tooltips[0].CachedGo.activeSelf) return;

        var btnSender = sender as NGUIExtraIconButton;
        if (btnSender != null)
        {
            var userInv = btnSender.UserData as InventoryInfo;
            if (userInv != null)
            {
                var info = Util.confMan.invBaseConf.getInfoById(userInv.InvCode);
                MOLStorage.setupInventoryTip(0, btnSender.contentSpr.atlas, btnSender.contentSpr.spriteName,
                    userInv, info, Util._("Take down"), userData =>
                    {
                        equipBtn.UserData = null;
                        for (int i = 0; i < slotBtnArr.Length; i++)
                            slotBtnArr[i].UserData = SLOT_LOCKED;
                        refresh();
                        for (int i = 0; i < slotBtnArr.Length; i++)
                            slotBtnArr[i].showContent(false);
                    });
                Util.nguiExtraMan.uiTooltip.tooltips[0].showWithMouse(Vector2.zero, Vector2.zero, false);
            }
        }
    }

    /// <summary>
    /// Slot click dispatches on the slot's UserData: a gem code opens a tooltip whose "Remove"
    /// action calls onBtnRemoveClicked, SLOT_LOCKED starts punching, and SLOT_EMPTY opens or
    /// toggles the quick gem menu. It is refused without equipment, while a tooltip is open, or
    /// during settingFxLock.
    /// </summary>
    void onBtnSlotsClicked(NGUIExtraControl sender)
    {
        if (Util.nguiExtraMan.uiTooltip.tooltips[0].CachedGo.activeSelf) return;

        if (equipBtn.UserData == null)
        {
            Util.nguiExtraMan.uiNotice.showNotice(Util._("Please put the equipment"));
            return;
        }
        var btnSender = sender as NGUIExtraIconButton;
        if (btnSender == null) return;  //检测插槽button是否存在

        if (settingFxLock) return;

        // UserData here is always an int, since refreshSlotList and controlDisplayForPunth set one
        // on every slot.
        int invCode = (int)btnSender.UserData;
        if (invCode > 0) //已镶嵌宝石
        {
            var invGemInfo = Util.confMan.invBaseConf.getInfoById(invCode);
            MOLStorage.setupInventoryTip(0, btnSender.contentSpr.atlas, btnSender.contentSpr.spriteName,
                invGemInfo, Util._("Remove"), userData => onBtnRemoveClicked(sender));
            Util.nguiExtraMan.uiTooltip.tooltips[0].showWithMouse(Vector2.zero, Vector2.zero, false);
        }
        else if (invCode == SLOT_LOCKED)      //无宝石，有装备
        {
            onBtnPunchClicked(sender);
        }
        else
        {
            // A click on a different slot records it as the menu target, reactivates all nine
            // quick buttons and resets the menu before calling it; a click on the same slot only
            // calls the menu again.
            if (currOpenQuickGemMenuBtn != btnSender)
            {
                currOpenQuickGemMenuBtn = btnSender;
                Array.ForEach(quickUseGemBtnArr, m => m.CachedGo.SetActive(true));
                quickGemMenu.reset();
                quickGemMenu.call();
            }
            else
            {
                quickGemMenu.call();
            }
        }
    }

    /// <summary>
    /// Shows the chosen gem's tooltip with a "Setting" action that closes the quick menu and sets
    /// the gem into the slot recorded in currOpenQuickGemMenuBtn.
    /// </summary>
    void onQuickUseGemBtnClicked(NGUIExtraControl sender)
    {
        if (Util.nguiExtraMan.uiTooltip.tooltips[0].CachedGo.activeSelf) return;

        var inv = sender.UserData as InventoryInfo;
        var senderBtn = ((NGUIExtraIconButton)sender);
        var info = Util.confMan.invBaseConf.getInfoById(inv.InvCode);
        MOLStorage.setupInventoryTip(0, senderBtn.contentSpr.atlas, senderBtn.contentSpr.spriteName, inv, info, Util._("Setting"),
            userData =>
            {
                quickGemMenu.reset();
                quickGemMenu.onPong();
                settingGem(inv, currOpenQuickGemMenuBtn);
            });
        Util.nguiExtraMan.uiTooltip.tooltips[0].showWithMouse(Vector2.zero, Vector2.zero, false);
    }
    /// <summary>
    /// Runs only while the smithy tab at index 2 is selected. The selected equipment is swapped for
    /// its copy among the filtered bag items, matched by Id; if no bag item matches, Find returns
    /// null and the box is left empty after refresh.
    /// </summary>
    void onShopBuyGoodsResponseCallbackFunc()
    {
        if (smithyPanel.funcTab.SelectedIndex != 2) return;

        // The bag is redrawn here only while bagSubPanel is inactive in the hierarchy.
        if (!bagSubPanel.gameObject.activeInHierarchy)
            refreshBag();

        var invEquip = equipBtn.UserData as InventoryInfo;
        if (invEquip != null)
        {
            var invNew = Util.gameMan.storage.getInventoriesByFilter(
                    MOLStorage.SlotType.BAG,
                    inv => filterCond(inv));

            if (OtherExMethod.isBodySlot(invEquip))
            {

            }
            equipBtn.UserData = invNew.Find(inv => OtherExMethod.Compare(invEquip.Id, inv.Id));
            refresh();
        }
    }

    /// <summary>
    /// Opens the shop panel through a loading step; the running smithy effects are destroyed first
    /// so nothing can be dropped onto them while buying.
    /// </summary>
    void onBuyGemBtnClicked(NGUIExtraControl sender)
    {
        Util.nguiExtraMan.showWidgetWithLoading("UI/panel_shop", "panel_shop", w =>
        {
            //刚要进入购买时应关闭特效，防止拖拽上去
            smithyPanel.currPlayFxList.DestroyAndClear(m => m.transform);

            var shopPanel = w as ShopPanel;
            // The shop is set up with shop type RUIN_0, this screen's parent panel and the
            // argument 1.
            shopPanel.setup(MOLStorage.ShopType.RUIN_0, smithyPanel, 1);
            shopPanel.flushAllDelayWidgets = false;
        });
    }
    #endregion

    #region - Message Handlers -
    /// <summary>
    /// Unregisters the four callbacks added in initialize before base teardown; both methods must
    /// list the same message ids and handlers.
    /// </summary>
    protected override void terminate()
    {
        unregisterNetworkMessage();
        base.terminate();
    }

    private void registerNetworkMessage()
    {
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_SETTING_GEM_RES, this.onInventorySettingGemResponse, ThriftSerializerPool.getInstance().getSerializer<InventorySettingGemResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_UNSETTING_GEM_RES, this.onInventoryUnsettingGemResponse, ThriftSerializerPool.getInstance().getSerializer<InventoryUnsettingGemResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_PUNCH_RES, this.onInventoryPunchResponse, ThriftSerializerPool.getInstance().getSerializer<InventoryPunchResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_NTF, this.onInventoryNotify, ThriftSerializerPool.getInstance().getSerializer<InventoryNotify>().deserialize);
    }

    private void unregisterNetworkMessage()
    {
        // Skips unregistering when the game manager or its message manager is already gone.
        if (Util.gameMan == null || Util.gameMan.msgMan == null)
        {
            return;
        }
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_SETTING_GEM_RES, this.onInventorySettingGemResponse, ThriftSerializerPool.getInstance().getSerializer<InventorySettingGemResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_UNSETTING_GEM_RES, this.onInventoryUnsettingGemResponse, ThriftSerializerPool.getInstance().getSerializer<InventoryUnsettingGemResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_PUNCH_RES, this.onInventoryPunchResponse, ThriftSerializerPool.getInstance().getSerializer<InventoryPunchResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_NTF, this.onInventoryNotify, ThriftSerializerPool.getInstance().getSerializer<InventoryNotify>().deserialize, true);
    }

    /// <summary>
    /// On a successful setting while active: the bag is redrawn, the equipment is swapped for its
    /// storage copy, and either it refreshes at once (after an equipment switch) or flies the gem
    /// to the recorded slot and refreshes 0.6 s later. Returns false when inactive or when
    /// ErrorCode is not 0.
    /// </summary>
    bool onInventorySettingGemResponse(byte majorId, int minorId, object msg)
    {
        var response = msg as InventorySettingGemResponse;

        if (!gameObject.activeInHierarchy) return false; // Check is active.
        if ((int)response.ErrorCode != 0) return false;  // Is request success.

        // Re-enables tab gestures, which settingAct disabled when it sent the request.
        smithyPanel.funcTab.toggleGesture = true;

        // Refresh bag now.
        refreshBag();

        // findInvFromStorage can return null when the item is in neither the bag nor its body
        // slot; invChange is then read without a check.
        var changeEquipInv = equipBtn.UserData as InventoryInfo;
        if (changeEquipInv != null)
        {
            //二次获取镶嵌装备的新Inv
            var invChange = findInvFromStorage(changeEquipInv);
            //宝石变动前的资料
            var gemInvCodesFirst = invChange.GemInvCodes;

            //置入新装备
            equipBtn.UserData = invChange;

            //非装备本身资料变动时(穿戴装备,新装备),不用动画效果
            if (changedSelect)
            {
                //点击按键的资料变动，有动画效果
                settingTargetGemInx = -1;
                refresh();
                changedSelect = false;
            }
            else
            {
                if (settingTargetGemInx != -1)
                {
                    // The slot's gem code from the refreshed copy picks the flying icon; a code
                    // below 1 skips the animation.
                    flyGemAni(settingTargetGemInx, gemInvCodesFirst[settingTargetGemInx]);
                    settingTargetGemInx = -1;
                }
                // The 0.6 s delay lets the fly animation play before refresh redraws the slots and
                // clears settingFxLock.
                OtherExMethod.DelayInvoke(this, refresh, 0.6f);
            }
            
        }
        return true;
    }
    /// <summary>
    /// On a successful unsetting, redraws the bag and swaps in the equipment's storage copy; the
    /// redraw is skipped while a setting animation is recorded.
    /// </summary>
    bool onInventoryUnsettingGemResponse(byte majorId, int minorId, object msg)
    {
        var response = msg as InventoryUnsettingGemResponse;

        if (!gameObject.activeInHierarchy) return false; // Check is active.
        if ((int)response.ErrorCode != 0) return false;  // Is request success.

        // Refresh bag now.
        refreshBag();

        // Change Panel must refresh.
        var changeEquipInv = equipBtn.UserData as InventoryInfo;
        if (changeEquipInv != null)
        {
            equipBtn.UserData = findInvFromStorage(changeEquipInv);

            //非安装宝石动画时，可以直接刷新
            if (settingTargetGemInx == -1) refresh();
        }

        return true;
    }
    /// <summary>
    /// On a successful punch, redraws the bag and swaps in the equipment's storage copy, so the
    /// punched slot shows as SLOT_EMPTY after refresh.
    /// </summary>
    bool onInventoryPunchResponse(byte majorId, int minorId, object msg)
    {
        var response = msg as InventoryPunchResponse;

        if (!gameObject.activeInHierarchy) return false; // Check is active.
        if ((int)response.ErrorCode != 0) return false;  // Is request success.

        // Refresh bag now.
        refreshBag();

        // Change Panel must refresh.
        var changeEquipInv = equipBtn.UserData as InventoryInfo;
        if (changeEquipInv != null)
        {
            equipBtn.UserData = findInvFromStorage(changeEquipInv);

            //非安装宝石动画时，可以直接刷新
            if (settingTargetGemInx == -1) refresh();
        }

        return true;
    }

    /// <summary>
    /// Redraws the bag when any notified item is in a body or bag slot. The selected equipment is
    /// replaced by the notified item with the same Id; if the notice lacks it, Find yields null and
    /// the box is cleared on refresh.
    /// </summary>
    bool onInventoryNotify(byte majorId, int minorId, object msg)
    {
        var notify = msg as InventoryNotify;

        if (!gameObject.activeInHierarchy) return false; // Check is active.

        // Refresh Bag panel.
        if (notify.Inventories.Any(m => OtherExMethod.isBodyOrBagSlot(m)))
            refreshBag();
        // Change Panel must refresh.
        var invEquip = equipBtn.UserData as InventoryInfo;
        if (invEquip != null)
        {
            equipBtn.UserData = notify.Inventories.Find(inv => OtherExMethod.Compare(invEquip.Id, inv.Id));
            //非安装宝石动画时，可以直接刷新
            if (settingTargetGemInx == -1) refresh();
        }

        return true;
    }
    #endregion

}
