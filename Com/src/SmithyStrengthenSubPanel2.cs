/*
 * Runs the smithy's strengthen tab. An item put in the equip slot, by clicking a bag or equipped
 * icon or by dragging it there, has its current and next-star stats and silver cost read from
 * config tables and shown. Strengthen requests then go to the game server. A tap on the strengthen
 * button sends one request. Holding it lets a HoldAction fire repeated requests, and each one
 * pauses the hold until the strengthen response unpauses it. The selected item is kept in
 * equipBtn.UserData, which the refresh, cost and request methods all read; init must run before
 * setup, and the network callbacks live from initialize to terminate.
 */
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Fenbemex.ExMethod.Collection;
using Fenbemex.ExMethod.IOSSafeLinq;
using MoeOfLegends;
using Org.ValvoLix.Roc;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// 铁匠铺强化的子界面.
/// </summary>
public sealed class SmithyStrengthenSubPanel2 : NGUIExtraSubWidget, IDynamicLoadMessage
{
    /// <summary>
    /// 强化等级标题.
    /// </summary>
    public UILabel strengthenLvTitleLab;

    /// <summary>
    /// 进度条.
    /// </summary>
    public UISlider loadingBarSld;

    /// <summary>
    /// 属性1标题文本.
    /// </summary>
    public UILabel currAttr1TitleLab;

    /// <summary>
    /// 属性2标题文本.
    /// </summary>
    public UILabel currAttr2TitleLab;

    /// <summary>
    /// 连循环进度.
    /// </summary>
    public UILabel strengthenFiveLoadingLab;

    /// <summary>
    /// Root of the loading display that initialize finds by the bone name "five_strengthen". The
    /// short-of-silver paths hide it.
    /// </summary>
    public GameObject strengthenFiveGO;

    /// <summary>
    /// 一键强化按钮.
    /// </summary>
    public NGUIExtraButton fastStrengthenBtn;
    /// <summary>
    /// 装备按钮.
    /// </summary>
    public NGUIExtraIconButton equipBtn;

    /// <summary>
    /// 强化按钮.
    /// </summary>
    public NGUIExtraButton strengthenBtn;

    /// <summary>
    /// 降级按钮.
    /// </summary>
    public NGUIExtraButton downgradeBtn;

    /// <summary>
    /// 强化消耗的文本.
    /// </summary>
    public UILabel requireSilverLab;

    /// <summary>
    /// 现有金钱的文本.
    /// </summary>
    public UILabel haveSilverLab;

    /// <summary>
    /// 当前属性1文本.
    /// </summary>
    public NGUIExtraAnimNumLabel currAttr1Lab;

    /// <summary>
    /// 当前属性2文本.
    /// </summary>
    public NGUIExtraAnimNumLabel currAttr2Lab;

    /// <summary>
    /// 属性1区域文本.
    /// </summary>
    public UILabel nextAttr1Lab;

    /// <summary>
    /// 增加属性1区域文本.
    /// </summary>
    public UILabel nextAddAttr1Lab;

    /// <summary>
    /// 属性1箭头图标.
    /// </summary>
    public UISprite nextAttr1ArrowSpr;

    /// <summary>
    /// 属性2区域文本.
    /// </summary>
    public UILabel nextAttr2Lab;

    /// <summary>
    /// 增加属性2区域文本.
    /// </summary>
    public UILabel nextAddAttr2Lab;

    /// <summary>
    /// 属性2箭头图标.
    /// </summary>
    public UISprite nextAttr2ArrowSpr;

    /// <summary>
    /// 当前等级.
    /// </summary>
    public UILabel currLevelLab;

    /// <summary>
    /// 下一等级.
    /// </summary>
    public UILabel nextLevelLab;

    /// <summary>
    /// 银币.
    /// </summary>
    public UISprite silverIconLSpr;

    /// <summary>
    /// 银币.
    /// </summary>
    public UISprite silverIconRSpr;

    /// <summary>
    /// 装备窗口引用.
    /// </summary>
    public EquipmentSubPanel equipmentSubPanel;

    /// <summary>
    /// 滚动滚动条1.
    /// </summary>
    public ScrollIconSubPanel scrollIconSubPanel1;

    /// <summary>
    /// 滚动滚动条2.
    /// </summary>
    public ScrollIconSubPanel scrollIconSubPanel2;

    /// <summary>
    /// 背包窗口.
    /// </summary>
    public BagSubPanel bagSubPanel;

    /// <summary>
    /// 窗口加载完成后的回调.
    /// </summary>
    public System.Action startMessageCallback { get; set; }

    /// <summary>
    /// 用于强化替换使用的强化相关的回调.
    /// </summary>
    public Action<bool> strengthenActCallback;

    /// <summary>
    /// Bag items shown in bagSubPanel. refreshBag rebuilds and re-sorts this list on every call.
    /// </summary>
    private List<InventoryInfo> filteredInvs;

    /// <summary>
    /// Owning smithy panel, set in init. It provides the sub panels, the playing effects list, the
    /// function tab and the tab-tip check.
    /// </summary>
    private SmithyPanel2 smithyPanel;

    /// <summary>
    /// 当前滚动条按钮的物品pid.
    /// </summary>
    private PID lastInvInfo;

    /// <summary>
    /// 保存器.
    /// </summary>
    private Fenbemex.HoldAction holdAction;

    /// <summary>
    /// 强化的结果.
    /// </summary>
    private SmithyStrengthenResultPanel strengthenResultPanel;

    /// <summary>
    /// Attribute totals (base plus strengthen bonus) last shown for the two attribute slots. The
    /// strengthen response reads them before refreshing, so they become the "old" values in the
    /// result panel.
    /// </summary>
    private int attr1Sign, attr2Sign;

    /// <summary>
    /// 初始化.
    /// </summary>
    public void init(SmithyPanel2 smithyPanel)
    {
        // The panel references are only copied here. setup and the event handlers use them, so
        // init must be called before setup.
        equipmentSubPanel = smithyPanel.equipmentSubPanel;
        scrollIconSubPanel1 = smithyPanel.scrollIconSubPanel;
        bagSubPanel = smithyPanel.bagSubPanel;
        this.smithyPanel = smithyPanel;

        this.scrollIconSubPanel2 = smithyPanel.scrollIconSubPanel;
    }

    /// <summary>
    /// 设置子界面.
    /// </summary>
    public void setup()
    {
        // Both subscriptions are removed in OnDisable, so they last only until the panel is
        // disabled.
        this.scrollIconSubPanel2.onSelectChange += this.onScrollIconPanelBtnIconSelectChange;

        this.bagSubPanel.onInventoryMove += this.refreshBag;

        // Reset storeIcon
        this.equipBtn.UserData = null;
        // Text layer 0 holds the item name and layer 1 holds the "+star" suffix; an empty slot
        // clears both.
        this.equipBtn.txtLayers[0].text = string.Empty;
        this.equipBtn.txtLayers[1].text = string.Empty;
        this.equipBtn.showOverlayer(0, false);

        if (this.equipmentSubPanel != null)
        {
            // Plain assignment replaces whatever handler was there before. OnEnable repeats it so
            // this panel takes the equip icon events back each time it is shown.
            this.equipmentSubPanel.onEquipIconBtnClickCallback = this.onBtnInventoryClicked;

            this.equipmentSubPanel.onEquipIconBtnDropCallback = this.onEquipIconBtnDrop;
        }

        // The buttons stay disabled until refreshEquipment finds an item below its max strengthen
        // level.
        this.strengthenBtn.Enable = false;
        this.fastStrengthenBtn.Enable = false;

        // The text refresh runs first and sees the slot just cleared, so it blanks the labels
        // before the bag and slot icon are rebuilt.
        this.refresh(false);
        //refreshbag
        this.refreshBag();

        //refresh
        this.refreshEquipment();

        //回调
        if (this.smithyPanel.strengthenLoadedCallback != null)
        {
            // Lets the smithy panel act on this sub panel once it is ready, for example by
            // pre-selecting an item.
            this.smithyPanel.strengthenLoadedCallback(this);
        }

        // Cleared after use so the loaded callback fires at most once per assignment.
        this.smithyPanel.strengthenLoadedCallback = null;
    }

    /// <summary>
    /// 界面初始化.
    /// </summary>
    protected override void initialize()
    {
        // The message callbacks registered here are removed in terminate, so their lifetimes
        // match.
        base.initialize();
        registerNetworkMessage();

        // 强化等级
        if (this.strengthenLvTitleLab == null)
        {
            // Each control lookup keeps a value assigned in the Inspector and otherwise finds the
            // child by name.
            this.strengthenLvTitleLab = this.getChildControl<UILabel>("lab_curr_strengthen_lv_title");
        }

        //进度条
        if (this.loadingBarSld == null)
        {
            this.loadingBarSld = this.getChildControl<UISlider>("sld_loading_bar");
        }
        // Update sets this bar's active state every frame once the hold's wait is over; it starts
        // hidden.
        this.loadingBarSld.gameObject.SetActive(false);

        // 属性1标题文本
        if (this.currAttr1TitleLab == null)
        {
            this.currAttr1TitleLab = this.getChildControl<UILabel>("lab_curr_title_attr1");
        }

        // 属性2标题文本
        if (this.currAttr2TitleLab == null)
        {
            this.currAttr2TitleLab = this.getChildControl<UILabel>("lab_curr_title_attr2");
        }

        //连续强化进度条
        if (this.strengthenFiveLoadingLab == null)
        {
            this.strengthenFiveLoadingLab = this.getChildControl<UILabel>("five_strengthen_loading_lab");
        }

        if (this.strengthenFiveGO == null)
        {
            // This lookup goes through Util.getChildBone on the cached transform, not
            // getChildControl, because only the GameObject is needed.
            this.strengthenFiveGO = Util.getChildBone(CachedTr, "five_strengthen").gameObject;
        }

        if (this.fastStrengthenBtn == null)
        {
            this.fastStrengthenBtn = this.getChildControl<NGUIExtraButton>("btn_fast_strengthen");
        }
        // Clicking sends a single fast strengthen request; see onFastStrengthenBtnClicked.
        this.fastStrengthenBtn.clickCallbacks.Add(this.onFastStrengthenBtnClicked);

        // 需求金钱数值文本
        if (this.requireSilverLab == null)
        {
            this.requireSilverLab = this.getChildControl<UILabel>("lab_require_silver");
        }

        // 现有金钱数值文本
        if (this.haveSilverLab == null)
        {
            this.haveSilverLab = this.getChildControl<UILabel>("lab_have_silver");
        }

        // 当前属性
        if (this.currAttr1Lab == null)
        {
            // 当前属性1
            this.currAttr1Lab = this.getChildControl<NGUIExtraAnimNumLabel>("lab_curr_attr1");
        }

        if (this.currAttr2Lab == null)
        {
            // 当前属性2
            this.currAttr2Lab = this.getChildControl<NGUIExtraAnimNumLabel>("lab_curr_attr2");
        }

        // 下一级属性
        if (this.nextAttr1Lab == null)
        {
            // 下一级属性1
            this.nextAttr1Lab = this.getChildControl<UILabel>("lab_next_attr1");
        }

        if (this.nextAddAttr1Lab == null)
        {
            // 下一级属性1
            this.nextAddAttr1Lab = this.getChildControl<UILabel>("lab_next_add_attr1");
        }

        if (this.nextAttr2Lab == null)
        {
            // 下一级属性
            this.nextAttr2Lab = this.getChildControl<UILabel>("lab_next_attr2");
        }

        if (this.nextAddAttr2Lab == null)
        {
            // 下一级属性2
            this.nextAddAttr2Lab = this.getChildControl<UILabel>("lab_next_add_attr2");
        }

        // 当前强化等级
        if (this.currLevelLab == null)
        {
            // 当前强化等级
            this.currLevelLab = this.getChildControl<UILabel>("lab_curr_strengthen_lv");
        }

        // 下一级强化等级
        if (this.nextLevelLab == null)
        {
            // 下一级强化等级
            this.nextLevelLab = this.getChildControl<UILabel>("lab_next_strengthen_lv");
        }

        if (this.nextAttr1ArrowSpr == null)
        {
            // 属性1的箭头
            this.nextAttr1ArrowSpr = this.getChildControl<UISprite>("spr_attr_arrow2");
        }

        if (this.nextAttr2ArrowSpr == null)
        {
            // 属性2的箭头
            this.nextAttr2ArrowSpr = this.getChildControl<UISprite>("spr_attr_arrow3");
        }

        if (this.silverIconLSpr == null)
        {
            //银币
            this.silverIconLSpr = this.getChildControl<UISprite>("spr_silver_bg1");
        }

        if (this.silverIconRSpr == null)
        {
            //银币
            this.silverIconRSpr = this.getChildControl<UISprite>("spr_silver_bg2");
        }

        if (this.strengthenResultPanel == null)
        {
            // The result panel is searched among all descendants by name and is shown only after a
            // response with Times greater than zero.
            this.strengthenResultPanel = base.transform.FindAllChild<SmithyStrengthenResultPanel>("strengthen_result");
        }

        // 装备按钮

        if (this.equipBtn == null)
        {
            this.equipBtn = this.getChildControl<NGUIExtraIconButton>("btn_equip");
        }

        // Clearing before adding keeps each handler registered once even if initialize runs again.
        this.equipBtn.dragCallbacks.Clear();
        this.equipBtn.dropCallbacks.Clear();
        this.equipBtn.clickCallbacks.Clear();
        this.equipBtn.dragCallbacks.Add(this.onBtnEquipmentDrag);
        this.equipBtn.dropCallbacks.Add(this.onBtnEquipmentDrop);
        this.equipBtn.clickCallbacks.Add(this.onBtnEquipAtSlotClicked);
        // The quality frame appears only when refreshEquipment has an item to show.
        this.equipBtn.showFrame(false);

        // 强化按钮
        if (this.strengthenBtn == null)
        {
            this.strengthenBtn = this.getChildControl<NGUIExtraButton>("btn_strengthen");
        }

        // Press callbacks get true on press and false on release, which onBtnStrengthenPress turns
        // into a tap or a hold.
        if (this.strengthenBtn != null)
        {
            this.strengthenBtn.pressCallbacks.Clear();
            this.strengthenBtn.pressCallbacks.Add(this.onBtnStrengthenPress);
        }

        // Runs on each hold tick. It repeats the silver and max-star checks that strengthen makes,
        // resets the hold when a check fails, and otherwise sends one request and pauses the hold
        // until the response.
        System.Action onTriggered = () =>
        {
            // A request is still waiting for its response, so this tick does nothing and does not
            // pause the hold.
            if (Util.gameMan.isDoing(GameMan.DoingThing.INVENTORY_STRENGTHEN))
            {
                return;
            }

            InventoryInfo invInfo = this.equipBtn.UserData as InventoryInfo;

            if (invInfo == null)
            {
                //Note:这代表当前卡槽没有打开,此时holdAction应该重置并暂停,关闭特效.
                this.holdAction.reset(false, true);
                this.closeModelAni(true);
                return;
            }

            //Check total silver amount
            int totalSilver = (int)Util.gameMan.tokens.values[(int)MOLTokens.TokenType.SILVER_COIN];

            if (totalSilver < this.calcStrengthenCost(invInfo.InvCode, invInfo.Star))
            {
                // With no notice prompt open, the out-of-silver flow starts. With a prompt already
                // open, the buttons are disabled and the views refreshed instead, so a second
                // prompt is not stacked.
                if (Util.nguiExtraMan.uiNotice.rootTr.GetComponentInChildren<NGUIExtraNoticePrompt>() == null)
                {
                    Util.gameMan.tokens.onNoMoreSilverCoins(null);
                    this.strengthenFiveGO.SetActive(false);
                    this.holdAction.reset(false, true);
                }
                else
                {
                    this.strengthenBtn.Enable = false;
                    this.fastStrengthenBtn.Enable = false;

                    if (this.strengthenBtn.GetComponent<TweenScale>() != null)
                    {
                        this.strengthenBtn.GetComponent<TweenScale>().ResetToBeginning();
                    }

                    this.refreshBag();

                    this.refreshEquipment();

                    this.holdAction.reset(false, true);
                }

                return;
            }

            //检测强化等级是否已满
            if (this.equipIsMaxLv())
            {
                // At max star the hold is reset, which stops further ticks.
                Util.nguiExtraMan.uiNotice.showNotice(Util.@_("Your equipment has reach the max star"), Color.clear, Color.clear);
                this.holdAction.reset(false, true);
                return;
            }

            // strengthen sets the doing flag, so later ticks return early at the isDoing guard
            // until the response arrives.
            this.strengthen();

            // The hold stays paused until onInventoryStrengthenResponse calls pause(false), so
            // only one request is in flight at a time.
            this.holdAction.pause(true);

            if (this.holdAction.triggerCounter == 1)
            {
                // Speeds up the repeat after the first tick: the first request waits a 1 s
                // interval and later ones use 0.5 s, until a reset sets it back to 1.
                this.holdAction.triggerInterval = 0.5f;
            }
        };

        // The hold reads Unity's Time.time as its clock, so it runs on scaled game time and is
        // stepped from Update.
        this.holdAction = new Fenbemex.HoldAction(0.5f, 1f, onTriggered, () => Time.time);

        //重置轮询的间隔时间.
        this.holdAction.onReset += () =>
        {
            // Every reset puts the interval back to 1 s, undoing the 0.5 s speed-up set after the
            // first tick.
            this.holdAction.triggerInterval = 1f;
        };
    }

    /// <summary>
    /// Runs each time the panel is shown. It takes the equip icon callbacks back and redraws the
    /// slot for whatever item is still in equipBtn.UserData.
    /// </summary>
    private void OnEnable()
    {
        // 装备按钮
        if (this.equipmentSubPanel != null)
        {
            this.equipmentSubPanel.onEquipIconBtnClickCallback = this.onBtnInventoryClicked;

            this.equipmentSubPanel.onEquipIconBtnDropCallback = this.onEquipIconBtnDrop;
        }

        refreshEquipment();
    }

    /// <summary>
    /// 界面关闭通知.
    /// </summary>
    private void OnDisable()
    {
        // Removes the subscriptions added in setup. They come back only when setup runs again.
        this.bagSubPanel.onInventoryMove -= this.refreshBag;

        this.scrollIconSubPanel2.onSelectChange -= this.onScrollIconPanelBtnIconSelectChange;
    }

    /// <summary>
    /// 界面所有刷新.
    /// </summary>
    private void refresh(bool hasNumAni = false)
    {
        // The tab tips are re-checked after every text refresh, because star or silver changes can
        // change which tabs show tips.
        this.refreshTextContent(hasNumAni);
        smithyPanel.detectionTabTips();
    }

    /// <summary>
    /// Rebuilds the bag list from storage, sorts it and hands it to the bag panel, with
    /// onBtnInventoryAtPackageClicked as the click handler. It does nothing before init sets
    /// bagSubPanel.
    /// </summary>
    private void refreshBag()
    {
        if (this.bagSubPanel == null)
        {
            return;
        }

        // The bag is narrowed to equipment of quality COMMON or higher; other item types never
        // appear in this list.
        this.filteredInvs = Util.gameMan.storage.getInventoriesByFilter(MOLStorage.SlotType.BAG, (InventoryInfo inv) =>
        {

            InvBaseConf.Info invBaseInfo = inv.toInvBaseInfo();

            bool isEquipAndOrange = (invBaseInfo.type == MOLStorage.INVENTORY_TYPE_EQUIP && invBaseInfo.quality >= (int)MOLStorage.Quality.COMMON);

            return isEquipAndOrange;
        });

        // Maps an equipment slotType to its display rank, where a lower rank sorts earlier. A
        // slotType outside 0..21 would be out of range here.
        int[] slotType2SortIdx = { 5, 4, 6, 7, 3, 8, 9, 10, 11, 12, 2, 1, 0, 13, 14, 15, 16, 17, 18, 19, 20, 21 };

        // Order: item type ascending, then quality descending, then slot rank, then config id
        // descending, then star descending for equipment (count ascending for other types).
        this.filteredInvs.Sort((InventoryInfo invL, InventoryInfo invR) =>
        {
            InvBaseConf.Info baseInfoL = Util.confMan.invBaseConf.getInfoById(invL.InvCode);
            InvBaseConf.Info baseInfoR = Util.confMan.invBaseConf.getInfoById(invR.InvCode);

            if (baseInfoL.type == baseInfoR.type)
            {
                // Non-equipment has no slotType, so both sides default to 17 and compare as equal
                // slots.
                int slotTypeL = 17; //Note: 最后一个slotType.
                int slotTypeR = 17;

                if (baseInfoL.type == MOLStorage.INVENTORY_TYPE_EQUIP)
                {
                    InvEquipConf.Info equipInfoL = Util.confMan.invEquipConf.getInfoById(invL.InvCode);
                    slotTypeL = equipInfoL.slotType;
                }

                if (baseInfoR.type == MOLStorage.INVENTORY_TYPE_EQUIP)
                {
                    InvEquipConf.Info equipInfoR = Util.confMan.invEquipConf.getInfoById(invR.InvCode);
                    slotTypeR = equipInfoR.slotType;
                }

                if (baseInfoL.quality == baseInfoR.quality)
                {
                    if (slotTypeL == slotTypeR)
                    {
                        if (baseInfoL.id == baseInfoR.id)
                        {
                            if (baseInfoR.type == MOLStorage.INVENTORY_TYPE_EQUIP && baseInfoL.type == MOLStorage.INVENTORY_TYPE_EQUIP)
                            {
                                // Same config item: the higher star comes first. For example, star
                                // 5 against star 2 gives 2 - 5 = -3, so the +5 copy sorts before
                                // the +2 copy.
                                return (int)invR.Star - (int)invL.Star;
                            }

                            // Non-equipment with the same id is ordered by stack size, smaller
                            // stacks first.
                            if (invL.Count < invR.Count)
                            {
                                return -1;
                            }

                            if (invL.Count > invR.Count)
                            {
                                return 1;
                            }

                            return 0;
                        }

                        // A higher config id sorts earlier.
                        return baseInfoR.id - baseInfoL.id;
                    }
                    else
                    {
                        // Slot types 0 and 1 have ranks 5 and 4, so 5 - 4 = 1 and the slot 1 item
                        // sorts before the slot 0 item.
                        return slotType2SortIdx[slotTypeL] - slotType2SortIdx[slotTypeR];
                    }
                }
                else
                {
                    // A higher quality sorts earlier.
                    return baseInfoR.quality - baseInfoL.quality;
                }
            }

            // Different item types sort by the type value in ascending order.
            return baseInfoL.type - baseInfoR.type;
        });

        this.bagSubPanel.refresh(this.filteredInvs, this.onBtnInventoryAtPackageClicked, true, true, 5);
    }

    /// <summary>
    /// 装备iconButton刷新.
    /// </summary>
    private void refreshEquipment()
    {
        // Draws the equip slot from equipBtn.UserData (icon, quality frame) and enables the
        // strengthen buttons only while the item is below its max strengthen level.
        InventoryInfo invInfo = this.equipBtn.UserData as InventoryInfo;

        if (invInfo == null)
        {
            this.equipBtn.contentSpr.atlas = null;
            this.equipBtn.contentSpr.spriteName = null;
            this.equipBtn.showContent(false);
            this.equipBtn.showOverlayer(0, false);
            // The frame color falls back to COMMON while hidden, so it holds no stale quality
            // color when an item is next shown.
            this.equipBtn.frameSpr.color = MOLStorage.getQualityColor(MOLStorage.Quality.COMMON);
            this.equipBtn.showFrame(false);

            this.equipBtn.txtLayers[0].text = string.Empty;
            this.equipBtn.txtLayers[1].text = string.Empty;
            return;
        }

        InvEquipConf.Info equipInfo = invInfo.toInvEquipInfo();

        InvBaseConf.Info invInfo1 = invInfo.toInvBaseInfo();
        this.equipBtn.frameSpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)invInfo1.quality);
        this.equipBtn.showFrame(true);
        // Loads the icon atlas from "prefabs/icons/" plus the file name. The asset name is the
        // file name without ".unity3d", and Util.onUISpriteLoaded applies the sprite to contentSpr
        // when loading is done.
        Util.resMan.loadResource("prefabs/icons/" + invInfo1.iconFileName, invInfo1.iconFileName.Replace(".unity3d", string.Empty), typeof(UIAtlas), 0, new ResourceMan.LoadingCallback(Util.onUISpriteLoaded), new Util.UISpriteLoadedUserData(this.equipBtn.contentSpr, invInfo1.iconSpriteName), "Icon", false, false);
        this.equipBtn.showContent(true);

        // Both buttons follow the same rule: enabled while Star is below maxStrengthenLevel.
        this.strengthenBtn.Enable = invInfo.Star < equipInfo.maxStrengthenLevel;
        this.fastStrengthenBtn.Enable = invInfo.Star < equipInfo.maxStrengthenLevel;
        // A disabled strengthen button has its scale tween reset to the start.
        if (this.strengthenBtn != null && this.strengthenBtn.Enable == false)
        {
            if (this.strengthenBtn.GetComponent<TweenScale>() != null)
            {
                this.strengthenBtn.GetComponent<TweenScale>().ResetToBeginning();
            }
        }
    }

    /// <summary>
    /// 计算总花费.
    /// </summary>
    private int calcStrengthenTotalCost(int invCode, long oriStar, long endStar)
    {
        // Sums the one-step costs for each star from oriStar up to endStar - 1. For example, 3 to
        // 5 is cost(3) + cost(4), and equal stars give 0.
        int totalCost = 0;

        // i is the star before each step, which matches how calcStrengthenCost takes currStar.
        for (long i = oriStar; i < endStar; i++)
        {
            totalCost += this.calcStrengthenCost(invCode, i);
        }

        return totalCost;
    }

    /// <summary>
    /// 计算这次的强化收费.
    /// </summary>
    private int calcStrengthenCost(int invCode, long currStar)
    {
        // Returns the silver needed to go from currStar to currStar + 1. Price rows hold a total
        // per star, so the cost is the difference between the next row and the current row, times
        // the slot's price kernel.
        InvBaseConf.Info invBaseInfo = Util.confMan.invBaseConf.getInfoById(invCode);
        InvEquipConf.Info invEquipInfo = Util.confMan.invEquipConf.getInfoById(invCode);

        int price = 0;

        InvStrengthenPriceConf.Info curLvStrengthenPriceInfo = null;
        InvStrengthenPriceConf.Info nextLvStrengthenPriceInfo = null;


        // At star 0 there is no current row, so the current prices stay 0 and the full next-star
        // price is charged.
        if (currStar > 0)
        {
            // Price rows are keyed by requireLevel / 10 (integer division, so requireLevel 35
            // gives 3) and by star.
            curLvStrengthenPriceInfo = Util.confMan.invStrengthenPriceConf.getInfoByJoin(new InvStrengthenPriceConf.JoinKey(invBaseInfo.requireLevel / 10, (int)currStar));
        }

        // When there is no row for the next star, as past the last configured star, the cost stays
        // 0.
        nextLvStrengthenPriceInfo = Util.confMan.invStrengthenPriceConf.getInfoByJoin(new InvStrengthenPriceConf.JoinKey(invBaseInfo.requireLevel / 10, (int)currStar + 1));

        if (nextLvStrengthenPriceInfo != null)
        {

            // Index 0 is a filler so that quality q reads column priceq directly. Quality has to
            // be 1 to 6 to reach a real price column.
            long[] currPrices = {
                    int.MaxValue, //Note: 用于Index对位.
                    curLvStrengthenPriceInfo == null ? 0 : curLvStrengthenPriceInfo.price1,
                    curLvStrengthenPriceInfo == null ? 0 : curLvStrengthenPriceInfo.price2,
                    curLvStrengthenPriceInfo == null ? 0 : curLvStrengthenPriceInfo.price3,
                    curLvStrengthenPriceInfo == null ? 0 : curLvStrengthenPriceInfo.price4,
                    curLvStrengthenPriceInfo == null ? 0 : curLvStrengthenPriceInfo.price5,
                    curLvStrengthenPriceInfo == null ? 0 : curLvStrengthenPriceInfo.price6,
                };

            long[] nextPrices = {
                    int.MaxValue, //Note: 用于Index对位.
                    nextLvStrengthenPriceInfo.price1,
                    nextLvStrengthenPriceInfo.price2,
                    nextLvStrengthenPriceInfo.price3,
                    nextLvStrengthenPriceInfo.price4,
                    nextLvStrengthenPriceInfo.price5,
                    nextLvStrengthenPriceInfo.price6,
                };

            // The kernel row is keyed by quality, slotType, 0 and the same level band as the price
            // rows.
            InvStrengthenAttributeConf.Info strengthenSlotInfo =
                Util.confMan.invStrengthenAttributeConf.getInfoByJoin(
                    new InvStrengthenAttributeConf.JoinKey(invBaseInfo.quality,
                                                           invEquipInfo.slotType,
                                                           0,
                                                           invBaseInfo.requireLevel / 10));

            if (strengthenSlotInfo != null)
            {
                // Example: quality 4, next price4 1500, current price4 1000, kernel 1.2, gives
                // CeilToInt(1.2 * 500) = 600.
                price += Mathf.CeilToInt(strengthenSlotInfo.priceKernel * (nextPrices[invBaseInfo.quality] - currPrices[invBaseInfo.quality]));
            }
            else
            {
                // Without a kernel row the error is logged and the plain price difference is
                // charged, which acts like a kernel of 1.
                Debug.LogError(string.Format("Can't get item strengthen slot information by {0}, {1}.", invEquipInfo.slotType, 0));

                price += Mathf.CeilToInt(nextPrices[invBaseInfo.quality] - currPrices[invBaseInfo.quality]);
            }
        }

        // Returns 0 when no next-star price row exists.
        return price;
    }

    /// <summary>
    /// 刷新文本部分.
    /// </summary>
    private void refreshTextContent(bool hasNumberAni = false)
    {
        // Fills every label from the item in the slot: the current total per attribute, next-star
        // values and gains, the cost, the silver held and the title. With no item everything is
        // blanked and both buttons are disabled.
        InventoryInfo invInfo = this.equipBtn.UserData as InventoryInfo;

        if (invInfo == null)
        {
            this.strengthenBtn.Enable = false;
            this.fastStrengthenBtn.Enable = false;

            //当前属性
            this.currAttr1Lab.setValue(0f);
            this.currAttr1Lab.label.text = string.Empty;
            this.currAttr2Lab.setValue(0f);
            this.currAttr2Lab.label.text = string.Empty;

            //属性的标题
            this.currAttr1TitleLab.text = string.Empty;
            this.currAttr2TitleLab.text = string.Empty;

            // 下一级属性
            this.nextLevelLab.text = string.Empty;
            this.nextAttr1Lab.text = string.Empty;
            this.nextAttr2Lab.text = string.Empty;
            this.nextAddAttr1Lab.text = string.Empty;
            this.nextAddAttr2Lab.text = string.Empty;

            // 当前强化等级
            this.currLevelLab.text = string.Empty;

            // 强化消耗的文本
            this.requireSilverLab.text = string.Empty;

            // 现有金钱的文本
            this.haveSilverLab.text = string.Empty;

            //强化的标题
            this.strengthenLvTitleLab.text = string.Empty;

            // 属性1的箭头
            this.nextAttr1ArrowSpr.gameObject.SetActive(false);
            // 属性2的箭头
            this.nextAttr2ArrowSpr.gameObject.SetActive(false);

            // The silver icons stay visible in both branches; only their numbers are cleared.
            this.silverIconLSpr.gameObject.SetActive(true);
            this.silverIconRSpr.gameObject.SetActive(true);
            return;
        }

        this.silverIconLSpr.gameObject.SetActive(true);
        this.silverIconRSpr.gameObject.SetActive(true);
        //显示属性
        InvEquipConf.Info equipInfo = invInfo.toInvEquipInfo();

        InvBaseConf.Info baseInfo = invInfo.toInvBaseInfo();

        // Cost of the next single step, used both for the text and for the color check below.
        int price = this.calcStrengthenCost(invInfo.InvCode, invInfo.Star);

        int[] currAttributes = new int[(int)MOLHero.AttributeType.MAX];
        int[] nextAttributes = new int[(int)MOLHero.AttributeType.MAX];

        // currAttributes holds the equipment's base stats only.
        MOLStorage.getEquipBaseAttributes(equipInfo, ref currAttributes);
        // nextAttributes holds only the strengthen bonus at the current star, so the shown total
        // is base plus this bonus.
        MOLStorage.getEquipStrengthenAttributes(invInfo, baseInfo, equipInfo, (int)invInfo.Star, ref nextAttributes);

        this.currLevelLab.text = invInfo.Star.ToString();

        // At max star the next-level label is left empty.
        if (invInfo.Star < equipInfo.maxStrengthenLevel)
        {
            this.nextLevelLab.text = string.Format("{0}", invInfo.Star + 1);
        }
        else
        {
            this.nextLevelLab.text = string.Empty;
        }

        if (invInfo.Star >= equipInfo.maxStrengthenLevel)
        {
            this.requireSilverLab.text = string.Empty;
            this.strengthenLvTitleLab.text = Util.@_("The inventory reached max strengthen level");
        }
        else
        {
            // The test is strict, so silver exactly equal to the price picks the second color. The
            // strengthen checks only block when silver is less than the price.
            bool isEnoughSilver = Util.gameMan.tokens.values[(int)MOLTokens.TokenType.SILVER_COIN] > price;
            // NGUI color markup: "[rrggbb]text[-]" colors the price and then ends the color.
            this.requireSilverLab.text = string.Format("[{0}]{1}[-]", isEnoughSilver ? "fce09e" : "f65d42", price);

            this.strengthenLvTitleLab.text = Util.@_("Promoted properties at next level");
        }

        bool isMaxEquipLv = equipIsMaxLv();

        // Star 3 shows as the item name plus "+3", and star 0 shows the name alone.
        if (invInfo.Star > 0)
        {
            this.equipBtn.txtLayers[0].text = baseInfo.name;
            this.equipBtn.txtLayers[1].text = "+" + invInfo.Star;
        }
        else
        {
            this.equipBtn.txtLayers[0].text = baseInfo.name;
            this.equipBtn.txtLayers[1].text = string.Empty;
        }

        // Overlay 0 marks an item that is at max strengthen level.
        this.equipBtn.showOverlayer(0, isMaxEquipLv);

        // 现有金钱的文本
        this.haveSilverLab.text = OtherExMethod.ToString(Util.gameMan.tokens.values[(int)MOLTokens.TokenType.SILVER_COIN], F.WNoCol);

        //强化结果不管有没有换装备都要隐藏掉
        this.strengthenResultPanel.CachedGo.SetActive(false);

        // An attrType of -1 means the item has no such attribute. Otherwise attrType indexes the
        // attribute arrays.
        if (equipInfo.attrType1 != -1)
        {
            this.nextAttr1ArrowSpr.gameObject.SetActive(true);
            this.currAttr1TitleLab.text = string.Format("{0}:", MOLHero.getAttributeName((MOLHero.AttributeType)equipInfo.attrType1));
            if (hasNumberAni)
            {
                // During a response refresh the number animates to the new total over 1.8; other
                // refreshes set it at once.
                this.currAttr1Lab.setAnimTargetValue(currAttributes[equipInfo.attrType1] + nextAttributes[equipInfo.attrType1], 1.8f);
            }
            else
            {
                this.currAttr1Lab.setValue(currAttributes[equipInfo.attrType1] + nextAttributes[equipInfo.attrType1]);
            }
            // Example: base 100 with a star bonus of 20 caches 120, which the next response reads
            // as the old value.
            this.attr1Sign = currAttributes[equipInfo.attrType1] + nextAttributes[equipInfo.attrType1];

        }
        else
        {
            this.nextAttr1ArrowSpr.gameObject.SetActive(false);

            this.currAttr1TitleLab.text = string.Empty;
            this.currAttr1Lab.setValue(0f);
            this.currAttr1Lab.label.text = string.Empty;
        }

        if (equipInfo.attrType2 != -1)
        {
            this.nextAttr2ArrowSpr.gameObject.SetActive(true);
            this.currAttr2TitleLab.text = string.Format("{0}:", MOLHero.getAttributeName((MOLHero.AttributeType)equipInfo.attrType2));
            if (hasNumberAni)
            {
                this.currAttr2Lab.setAnimTargetValue(currAttributes[equipInfo.attrType2] + nextAttributes[equipInfo.attrType2], 1.8f);
            }
            else
            {
                this.currAttr2Lab.setValue(currAttributes[equipInfo.attrType2] + nextAttributes[equipInfo.attrType2]);
            }
            this.attr2Sign = currAttributes[equipInfo.attrType2] + nextAttributes[equipInfo.attrType2];
        }
        else
        {
            this.nextAttr2ArrowSpr.gameObject.SetActive(false);

            this.currAttr2TitleLab.text = string.Empty;
            this.currAttr2Lab.setValue(0f);

            this.currAttr2Lab.label.text = string.Empty;
        }


        // At max star both arrays stay all zero, so the next and gain strings below come out
        // empty.
        int[] nextstrengthenAttributes = new int[(int)MOLHero.AttributeType.MAX];
        int[] subAttributes = new int[(int)MOLHero.AttributeType.MAX];

        if (invInfo.Star < equipInfo.maxStrengthenLevel)
        {
            // Full next-star totals: base plus the bonus at Star + 1, both added into the same
            // array.
            MOLStorage.getEquipBaseAttributes(equipInfo, ref nextstrengthenAttributes);
            MOLStorage.getEquipStrengthenAttributes(invInfo, baseInfo, equipInfo, (int)invInfo.Star + 1, ref nextstrengthenAttributes);

            // Bonus alone at Star + 1, so that the gain is this value minus the current bonus.
            MOLStorage.getEquipStrengthenAttributes(invInfo, baseInfo, equipInfo, (int)invInfo.Star + 1, ref subAttributes);
        }

        //Set Next Attribute
        this.nextAttr1Lab.text = getNextAttributeStr(equipInfo, nextstrengthenAttributes, equipInfo.attrType1, invInfo.Star, true);
        this.nextAttr2Lab.text = getNextAttributeStr(equipInfo, nextstrengthenAttributes, equipInfo.attrType2, invInfo.Star, true);
        // Gain at the next star. Example: bonus 20 now and 30 at the next star shows "+10".
        // maxLvTip is false, so at max star the gain labels are empty.
        this.nextAddAttr1Lab.text = getSubAttributeStr(equipInfo, nextAttributes, subAttributes, equipInfo.attrType1, invInfo.Star, false);
        this.nextAddAttr2Lab.text = getSubAttributeStr(equipInfo, nextAttributes, subAttributes, equipInfo.attrType2, invInfo.Star, false);
    }

    /// <summary>
    /// 获取下一级属性字符串
    /// </summary>
    /// <returns>The next attribute string.</returns>
    /// <param name="invEquipInfo">Inv equip info.</param>
    /// <param name="nextAttributes">Next attributes.</param>
    /// <param name="attrType">Attr type.</param>
    /// <param name="star">Star.</param>
    /// <param name="maxLvTip">If set to <c>true</c> max lv tip.</param>
    private string getNextAttributeStr(InvEquipConf.Info invEquipInfo, int[] nextAttributes, int attrType, long star, bool maxLvTip)
    {
        // Formats the next-star value for one attribute. The result is empty when the attribute is
        // -1 or its value is not positive, and at max star it is the localized max-level text when
        // maxLvTip is set.
        string nextAttr = string.Empty;

        if (star < invEquipInfo.maxStrengthenLevel)
        {
            if (attrType != -1)
            {
                if (nextAttributes[attrType] > 0)
                {
                    nextAttr = string.Format("{0}", nextAttributes[attrType]);
                }
                else
                {
                    nextAttr = string.Empty;
                }
            }
        }
        else if (maxLvTip)
        {
            if (attrType != -1)
            {
                // Only attributes the item actually has show the max-level text.
                nextAttr = string.Format("{0}", Util.@_("Already got max level"));
            }
            else
            {
                nextAttr = string.Empty;
            }
        }

        return nextAttr;
    }

    /// <summary>
    /// 获取增幅属性字符串
    /// </summary> <returns>The sub attribute string.</returns>
    /// <param name="invEquipInfo">Inv equip info.</param>
    /// <param name="currAttributes">Curr attributes.</param>
    /// <param name="nextAttributes">Next attributes.</param>
    /// <param name="attrType">Attr type.</param>
    /// <param name="star">Star.</param>
    /// <param name="maxLvTip">If set to <c>true</c> max lv tip.</param>
    private string getSubAttributeStr(InvEquipConf.Info invEquipInfo, int[] currAttributes, int[] nextAttributes, int attrType, long star, bool maxLvTip)
    {
        // Formats the gain from the current star to the next star as green "+n". It returns "--"
        // when the next bonus is not positive, and the max-level text at max star only when
        // maxLvTip is set.
        string addSubStr = string.Empty;

        if (star < invEquipInfo.maxStrengthenLevel)
        {
            if (attrType != -1)
            {
                if (nextAttributes[attrType] > 0)
                {
                    // The gain is the next bonus minus the current bonus. Example: 30 - 20 gives
                    // "[43ff3e]+10[-]".
                    addSubStr = string.Format("[43ff3e]+{0}[-]", nextAttributes[attrType] - currAttributes[attrType]);
                }
                else
                {
                    addSubStr = "--";
                }
            }
        }
        else if (maxLvTip)
        {
            if (attrType != -1)
            {
                addSubStr = string.Format("{0}", Util.@_("Already got max level"));
            }
            else
            {
                addSubStr = string.Empty;
            }
        }

        return addSubStr;
    }

    /// <summary>
    /// 强化过滤器.
    /// </summary>
    private bool meetBagFilterRule(int invCode)
    {
        // True for equipment of quality 3 or above. Config ids with no base row are not handled
        // here.
        InvBaseConf.Info baseInfo = Util.confMan.invBaseConf.getInfoById(invCode);
        return baseInfo.type == MOLStorage.INVENTORY_TYPE_EQUIP && !(baseInfo.quality < 3);
    }


    /// <summary>
    /// 强化增幅的通知.
    /// </summary>
    private void showStrengthenAttrAddedNotice()
    {
        // Shows a notice listing the bonus each attribute got from the last star, by comparing the
        // bonus at Star with the bonus at Star - 1.
        InventoryInfo invInfo = this.equipBtn.UserData as InventoryInfo;
        if (invInfo == null)
        {
            return;
        }

        InvBaseConf.Info baseInfo = Util.confMan.invBaseConf.getInfoById(invInfo.InvCode);
        InvEquipConf.Info equipInfo = Util.confMan.invEquipConf.getInfoById(invInfo.InvCode);

        int[] nextAttributes = new int[(int)MOLHero.AttributeType.MAX];
        int[] currAttributes = new int[(int)MOLHero.AttributeType.MAX];


        // Bonus at the star just reached.
        MOLStorage.getEquipStrengthenAttributes(invInfo, baseInfo, equipInfo, (int)invInfo.Star, ref nextAttributes);

        // At star 1 or below, currAttributes stays all zero, so the whole bonus counts as the
        // gain.
        if (invInfo.Star > 1)
        {
            MOLStorage.getEquipStrengthenAttributes(invInfo, baseInfo, equipInfo, (int)(invInfo.Star - 1), ref currAttributes);
        }
        StringBuilder builder = new StringBuilder();
        bool isLine = false;

        // Opens a color tag for the whole message; the "[-]" after the loop closes it.
        builder.AppendFormat("[{0}]", GameMan.getColorSymbolForUILabel(GameMan.INVENTORY_ATTRIBUTE_ADVANCE_COLOR));

        builder.Append(Util.@_("Strengthen complete!"));

        // The isLine flag makes the line break go in once, before the first attribute, and not
        // once per attribute.
        for (int i = 0; i < nextAttributes.Length; i++)
        {
            if (!isLine)
            {
                //换行
                builder.AppendLine();
                isLine = true;
            }
            // Attributes with no bonus at the new star are left out. Example: bonus 30 now and 20
            // before gives name plus "+10".
            if (nextAttributes[i] > 0)
            {
                int attrDiff = nextAttributes[i] - currAttributes[i];
                builder.AppendFormat("{0}+{1}", MOLHero.getAttributeName((MOLHero.AttributeType)i), attrDiff);
                builder.Append("  ");
            }
        }

        builder.Append("[-]");

        if (builder.Length > 0)
        {
            // The color tag and the title are always appended, so the notice is always shown.
            Util.nguiExtraMan.uiNotice.showNotice(builder.ToString(), Color.clear, Color.clear);
        }
    }

    /// <summary>
    /// 从仓库中找到强化后的装备.
    /// </summary>
    /// <param name="findInv">Find inv.</param>
    private InventoryInfo getStorageEqualsPIDInv(InventoryInfo findInv)
    {

        // Finds the current storage object for an item by its PID after a server change. It
        // searches the bag first, then the equipment slot of the item's slotType, and returns null
        // when neither has it.
        Predicate<InventoryInfo> filterFunc = (InventoryInfo inv) =>
        {
            InvBaseConf.Info baseInfo = inv.toInvBaseInfo();

            bool isEquipAndOrange = (baseInfo.type == MOLStorage.INVENTORY_TYPE_EQUIP && baseInfo.quality >= (int)MOLStorage.Quality.COMMON);
            bool isLuckStone = MOLStorage.isLuckStone(inv.InvCode);


            return isEquipAndOrange || isLuckStone;
        };

        List<InventoryInfo> filteredInvs = Util.gameMan.storage.getInventoriesByFilter(MOLStorage.SlotType.BAG, filterFunc);

        // Equipped items sit in the slot named by their slotType, so only that one slot is
        // searched.
        List<InventoryInfo> filteredInvs1 =
            Util.gameMan.storage.getInventoriesByFilter((MOLStorage.SlotType)findInv.toInvEquipInfo().slotType, filterFunc);


        // Matching uses PID.Compare, so a different object with the same id is found.
        InventoryInfo bagInv = filteredInvs.FirstOrDefault(m => m.Id.Compare(findInv.Id));
        InventoryInfo slotInv = filteredInvs1.FirstOrDefault(m => m.Id.Compare(findInv.Id));

        // A bag match takes precedence over an equipped match.
        if (bagInv != null)
        {
            return bagInv;
        }

        if (slotInv != null)
        {
            return slotInv;
        }

        return null;
    }


    /// <summary>
    /// 关闭强化.
    /// </summary>
    private void closeModelAni(bool isResetQueue = true)
    {
        // Destroys the playing effects and, by default, resets the hold with its interval back to
        // 1 s. It also stops coroutines on this panel and on the smithy panel.
        this.smithyPanel.currPlayFxList.DestroyAndClear(m => m.transform);

        // Pass false to clear the effects and coroutines but leave the hold state as it is.
        if (isResetQueue)
        {
            this.holdAction.reset(false, true);
            //恢复到初始时间.
            this.holdAction.triggerInterval = 1f;
        }
        this.StopAllCoroutines();
        this.smithyPanel.StopAllCoroutines();
    }

    /// <summary>
    /// 判断装备强化等级是否已满.
    /// </summary>
    /// <returns><c>true</c>, if is max lv was equiped, <c>false</c> otherwise.</returns>
    private bool equipIsMaxLv()
    {
        // With no item in the slot this returns false; otherwise MOLStorage.equipIsMaxLv decides.
        InventoryInfo invInfo = this.equipBtn.UserData as InventoryInfo;

        if (invInfo == null)
        {
            return false;
        }
        return MOLStorage.equipIsMaxLv(invInfo);
    }

    /// <summary>
    /// Steps the hold every frame and shows its progress: the bar fills as the remaining time
    /// falls, and its label shows the trigger count.
    /// </summary>
    void Update()
    {
        // The hold's timing only moves forward when update is called here, so onTriggered fires
        // only while this component is enabled.
        this.holdAction.update();

        //进度条,需求要求同时显示进度条和连击数
        this.loadingBarSld.value = 1f - this.holdAction.LoopTriggerRemainingTime / this.holdAction.triggerInterval;
        // The bar value is 1 - remaining / interval. Example: 0.25 s left of a 1 s interval gives
        // 0.75. The count label is looked up under the bar each frame.
        var fiveStrengthenLoadingLab = this.getChildControl<UILabel>("lab_title", root: loadingBarSld.cachedTransform);
        // The bar stays hidden until the hold's initial wait is over, so a short tap never shows
        // it.
        this.loadingBarSld.gameObject.SetActive(this.holdAction.waitIsOver);
        fiveStrengthenLoadingLab.text = this.holdAction.triggerCounter.ToString();
    }

    /// <summary>
    /// 强化请求.
    /// </summary>
    void strengthen()
    {
        // Sends one strengthen request (Times 1) for the slot item after the in-flight,
        // empty-slot, silver and max-star checks. The response arrives in
        // onInventoryStrengthenResponse.
        if (Util.gameMan.isDoing(GameMan.DoingThing.INVENTORY_STRENGTHEN))
        {
            return;
        }

        //Check UserData.
        InventoryInfo invInfo = this.equipBtn.UserData as InventoryInfo;

        if (invInfo == null)
        {
            return;
        }

        //Check total silver amount
        int totalSilver = (int)Util.gameMan.tokens.values[(int)MOLTokens.TokenType.SILVER_COIN];

        // The same short-of-silver handling as in the hold tick: start the out-of-silver flow when
        // no prompt is open, otherwise disable the buttons and refresh.
        if (totalSilver < this.calcStrengthenCost(invInfo.InvCode, invInfo.Star))
        {
            if (Util.nguiExtraMan.uiNotice.rootTr.GetComponentInChildren<NGUIExtraNoticePrompt>() == null)
            {
                Util.gameMan.tokens.onNoMoreSilverCoins(null);
                this.strengthenFiveGO.SetActive(false);
                this.holdAction.reset(false, true);
            }
            else
            {
                this.strengthenBtn.Enable = false;
                this.fastStrengthenBtn.Enable = false;

                if (this.strengthenBtn.GetComponent<TweenScale>() != null)
                {
                    this.strengthenBtn.GetComponent<TweenScale>().ResetToBeginning();
                }

                this.refreshBag();

                this.refreshEquipment();

                this.holdAction.reset(false, true);
            }

            return;
        }


        //Check strengthen level
        if (!this.equipIsMaxLv())
        {
            // Times is 1 here and 0 in the fast request. The response branches on its own Times
            // value.
            InventoryStrengthenRequest req = new InventoryStrengthenRequest();
            req.InvId = invInfo.Id;
            req.Times = 1;

            // Tab gestures are turned off before sending. After the send, the doing flag is set so
            // that the isDoing guards block further requests until it is cleared.
            this.smithyPanel.funcTab.toggleGesture = false;
            //请求进入强化

            Util.gameMan.msgMan.send((byte)req.MajorId, (int)req.MinorId, req, ThriftSerializerPool.getInstance().getSerializer<InventoryStrengthenRequest>());

            //set doing
            Util.gameMan.setDoing(GameMan.DoingThing.INVENTORY_STRENGTHEN, 5f);
        }
        else
        {
            // Reached only if the star was already at max when the button was used.
            Util.nguiExtraMan.uiNotice.showNotice(Util.@_("Your equipment has reach the max star"), Color.clear, Color.clear);
        }
    }

    /// <summary>
    /// 购买幸运石的按钮点击功能.
    /// </summary>
    private void onBuyLuckyStoneClicked(NGUIExtraControl sender)
    {
        // Opens the shop in its recommend tab, loading it if needed. Playing effects are destroyed
        // before the shop is set up.
        Util.nguiExtraMan.showWidgetWithLoading("UI/panel_shop", "panel_shop",
            (NGUIExtraWidget w) =>
            {
                this.smithyPanel.currPlayFxList.DestroyAndClear(m => m.transform);

                ShopPanel shopPanel1 = w as ShopPanel;
                shopPanel1.setup(MOLStorage.ShopType.RECOMMEND, this.smithyPanel, 1);

                // The shop is set up with the smithy panel as its owner, and flushAllDelayWidgets
                // is turned off.
                shopPanel1.flushAllDelayWidgets = false;
            }, null, 0);
    }

    /// <summary>
    /// 一键强化按钮的点击功能.
    /// </summary>
    /// <param name="sender"></param>
    public void onFastStrengthenBtnClicked(NGUIExtraControl sender)
    {

        //如果为空就返回
        if (this.equipBtn == null)
        {
            // Checks run in this order: a slot item exists, it is below max star, there is enough
            // silver, and its star is below the hero level.
            return;
        }

        if (this.equipBtn.UserData as InventoryInfo == null)
        {
            return;
        }

        //检测强化等级是否已满
        if (this.equipIsMaxLv())
        {
            Util.nguiExtraMan.uiNotice.showNotice(Util.@_("Your equipment has reach the max star"), Color.clear, Color.clear);
            return;
        }

        InventoryInfo invInfo = this.equipBtn.UserData as InventoryInfo;
        //Check silver enough.
        if (Util.gameMan.tokens.values[(int)MOLTokens.TokenType.SILVER_COIN] < this.calcStrengthenCost(invInfo.InvCode, invInfo.Star))
        {
            // With no prompt open, the out-of-silver flow starts. With one open, nothing more
            // happens and no request is sent.
            if (Util.nguiExtraMan.uiNotice.rootTr.GetComponentInChildren<NGUIExtraNoticePrompt>() == null)
            {
                Util.gameMan.tokens.onNoMoreSilverCoins(null);
                this.strengthenFiveGO.SetActive(false);
            }

            return;
        }

        // Star must stay below the hero's level; a level 20 hero cannot send this request for a
        // +20 item.
        if (invInfo.Star >= Util.gameMan.hero.level)
        {
            Util.nguiExtraMan.uiNotice.showNotice(Util.@_("Need higher hero level"), Color.clear, Color.clear);
            return;
        }

        // Clears effects, resets any running hold and stops coroutines so that no queued hold tick
        // overlaps the fast request.
        this.smithyPanel.currPlayFxList.DestroyAndClear(m => m.transform);

        this.holdAction.reset(false, true);

        this.StopAllCoroutines();
        this.smithyPanel.StopAllCoroutines();

        //请求进入强化
        InventoryStrengthenRequest req = new InventoryStrengthenRequest();
        req.InvId = invInfo.Id;
        // Times 0 marks the fast request. Unlike strengthen, this path does not set the doing
        // flag.
        req.Times = 0;
        this.smithyPanel.funcTab.toggleGesture = false;
        Util.gameMan.msgMan.send((byte)req.MajorId, (int)req.MinorId, req, ThriftSerializerPool.getInstance().getSerializer<InventoryStrengthenRequest>());
    }

    /// <summary>
    /// 装备按钮的拖拽功能.
    /// </summary>
    public void onBtnEquipmentDrag(NGUIExtraControl sender, Vector2 delta)
    {
        // Starts dragging the slot item on the cursor, only when the slot has an item and the
        // cursor is not already carrying one.
        NGUIExtraIconButton senderBtn = sender as NGUIExtraIconButton;

        // onBtnEquipmentEmptyDrop runs if the item is dropped onto nothing, which empties the
        // slot.
        if (senderBtn != null && senderBtn.UserData != null && Util.nguiExtraMan.uiTooltip.cursor.UserData == null)
        {
            Util.nguiExtraMan.uiTooltip.cursor.setup(senderBtn.contentSpr.atlas, senderBtn.contentSpr.spriteName, senderBtn.UserData, true, this.onBtnEquipmentEmptyDrop);
        }
    }

    /// <summary>
    /// 丢弃的回调.
    /// </summary>
    /// <param name="userData">User data.</param>
    public void onBtnEquipmentEmptyDrop(object userData)
    {
        // Empties the slot after the item is dropped onto nothing. refresh then sets both buttons
        // back to disabled, because the text refresh sees an empty slot.
        this.equipBtn.UserData = null;
        this.equipBtn.txtLayers[0].text = string.Empty;
        this.equipBtn.txtLayers[1].text = string.Empty;
        this.equipBtn.showOverlayer(0, false);
        this.strengthenBtn.Enable = true;
        this.fastStrengthenBtn.Enable = true;
        this.refresh(false);
        this.refreshEquipment();
    }

    /// <summary>
    /// 装备按钮的拖拽功能.
    /// </summary>
    public void onBtnEquipmentDrop(NGUIExtraControl sender, GameObject gameObject)
    {
        // Puts the dragged item in the slot if it is equipment. The cursor is cleared in every
        // case, so a rejected item is dropped and not kept.
        if (this.equipBtn != null)
        {
            InventoryInfo invInfo = Util.nguiExtraMan.uiTooltip.cursor.UserData as InventoryInfo;

            if (invInfo != null)
            {
                InvBaseConf.Info invInfo2 = Util.confMan.invBaseConf.getInfoById(invInfo.InvCode);

                if (invInfo2 != null)
                {
                    // Only equipment-type config items are accepted. Other types leave the slot as
                    // it was.
                    if (invInfo2.type == MOLStorage.INVENTORY_TYPE_EQUIP)
                    {
                        this.equipBtn.UserData = invInfo;

                        //刷新装备
                        this.refresh(false);
                        this.refreshEquipment();
                    }
                }
            }
        }

        // Runs even when nothing was accepted, so the cursor never stays holding the item.
        Util.nguiExtraMan.uiTooltip.cursor.clear();
    }

    /// <summary>
    /// 长按轮询.
    /// </summary>
    public void onBtnStrengthenPress(NGUIExtraControl sender, bool toggle)
    {
        //资金不足时不允许轮询.
        InventoryInfo invInfo = this.equipBtn.UserData as InventoryInfo;

        // On press with too little silver, it starts the out-of-silver flow when no prompt is open
        // and hides the loading display. The hold still starts, and its first tick fails the
        // silver check and resets.
        if (invInfo != null && Util.gameMan.tokens.values[(int)MOLTokens.TokenType.SILVER_COIN] < this.calcStrengthenCost(invInfo.InvCode, invInfo.Star) && toggle)
        {
            if (Util.nguiExtraMan.uiNotice.rootTr.GetComponentInChildren<NGUIExtraNoticePrompt>() == null)
            {
                Util.gameMan.tokens.onNoMoreSilverCoins(null);
            }
            // Within the short-of-silver case, a star at or above the hero's level shows a notice
            // and returns before the hold starts.
            if (invInfo.Star >= Util.gameMan.hero.level)
            {
                Util.nguiExtraMan.uiNotice.showNotice(Util.@_("Need higher hero level"), Color.clear, Color.clear);
                return;
            }

            this.strengthenFiveGO.SetActive(false);
        }

        // Release: a hold that is idle or still waiting has not fired yet, so the press counts as
        // a tap and sends one request. The hold is then reset and the bar hidden.
        if (!toggle)
        {
            if (this.holdAction.isIdle || this.holdAction.isWaiting)
            {
                if (!equipIsMaxLv())
                {
                    this.strengthen();
                }
            }
            // The reset runs on every release, so a hold stops as soon as the button is let go.
            this.holdAction.reset(false, true);
            this.loadingBarSld.gameObject.SetActive(false);
        }
        else
        {
            // Press starts or continues the hold; onTriggered runs once its wait is over.
            this.holdAction.hold();
        }
    }

    /// <summary>
    /// 点击降级回调
    /// </summary>
    /// <param name="sender"></param>
    public void onBtnDowngradeClicked(NGUIExtraControl sender)
    {
        // Asks to downgrade the slot item to its base level and shows a refund of 70% of the
        // strengthen silver. It is blocked while a sell is in progress, and nothing happens at
        // star 0.
        if (Util.gameMan.isDoing(GameMan.DoingThing.INVENTORY_SELL))
        {
            return;
        }

        InventoryInfo invInfo = this.equipBtn.UserData as InventoryInfo;

        if (invInfo != null)
        {
            // Only items with a star can be downgraded; star 0 shows the min-star notice.
            if (invInfo.Star > 0)
            {
                //计算出强化的回收价格.

                InvBaseConf.Info baseInfo = Util.confMan.invBaseConf.getInfoById(invInfo.InvCode);

                InvEquipConf.Info equipInfo = Util.confMan.invEquipConf.getInfoById(invInfo.InvCode);

                long strengthenPrice = 0;

                long calcPrice = 0;

                if (equipInfo != null && invInfo.Star > 0)
                {
                    // This reads the price row of the current star, keyed by the same level band
                    // as calcStrengthenCost.
                    InvStrengthenPriceConf.Info invStrengthenPriceInfo = Util.confMan.invStrengthenPriceConf.getInfoByJoin(new InvStrengthenPriceConf.JoinKey(baseInfo.requireLevel / 10, (int)invInfo.Star));
                    if (invStrengthenPriceInfo == null)
                    {
                        // Without a price row the downgrade stops and no confirmation is shown.
                        Debug.LogError("invStrengthenPriceInfo is null by " + baseInfo.requireLevel / 10 + " , " + invInfo.Star);
                        return;
                    }

                    // Index 0 is filler, as in calcStrengthenCost, so invStrengthenPrices[q]
                    // reads the same column as nextPrices[q].
                    long[] invStrengthenPrices =
                    {
                            int.MaxValue, //Note: 用于Index对位.
                            invStrengthenPriceInfo.price1,
                            invStrengthenPriceInfo.price2,
                            invStrengthenPriceInfo.price3,
                            invStrengthenPriceInfo.price4,
                            invStrengthenPriceInfo.price5,
                            invStrengthenPriceInfo.price6,
                        };

                    // The same kernel lookup as in calcStrengthenCost, so the refund scales the
                    // same way as the costs.
                    InvStrengthenAttributeConf.Info invStrengthenSlotInfo =
                        Util.confMan.invStrengthenAttributeConf.getInfoByJoin(
                                    new InvStrengthenAttributeConf.JoinKey(baseInfo.quality,
                                                                           equipInfo.slotType,
                                                                           0,
                                                                           baseInfo.requireLevel / 10));

                    if (invStrengthenSlotInfo != null)
                    {
                        // This uses the cumulative price of the current star directly, not a
                        // difference, so the refund covers every star up to now. Like the cost
                        // arrays, this array has a filler slot, so quality indexes it directly.
                        strengthenPrice = (long)Math.Ceiling(invStrengthenPrices[baseInfo.quality] * invStrengthenSlotInfo.priceKernel);
                    }
                    else
                    {
                        // Without a kernel row the plain cumulative price is used, which acts like
                        // a kernel of 1.
                        Debug.LogError("invStrengthenSlotInfo is null by " + equipInfo.slotType + " , " + 0);
                        strengthenPrice = (long)Math.Ceiling((double)invStrengthenPrices[baseInfo.quality]);
                    }
                }

                // The refund is 70% of the strengthen price, with the fraction dropped: 2999
                // silver gives 2099.3, shown as 2099.
                calcPrice = (long)(strengthenPrice * 0.7f);

                // MOLStorage.sellInventory is called with 0 and a confirmation message showing the
                // quality-colored name, the star and the refund. The result comes back in
                // onInventorySellResponse.
                MOLStorage.sellInventory(invInfo, 0,
                 string.Format(Util.@_("Are you sure downgrade inventory [{0}]{1}+{2}[-] to lv 1? \nThe upgrade silver will return {3} silver coin."), MOLStorage.getQualityColorCode((MOLStorage.Quality)baseInfo.quality), baseInfo.name, invInfo.Star, calcPrice));
            }
            else
            {
                Util.nguiExtraMan.uiNotice.showNotice(Util.@_("Your equipment has reach the min star"), Color.clear, Color.clear);
            }
        }
    }

    /// <summary>
    /// 点击背包回调
    /// </summary>
    /// <param name="sender"></param>
    public void onBtnInventoryAtPackageClicked(NGUIExtraControl sender)
    {
        // A bag icon click puts that item in the slot and redraws the slot and the text. Icons
        // without an InventoryInfo are ignored.
        NGUIExtraIconButton senderBtn = sender as NGUIExtraIconButton;

        if (senderBtn == null)
        {
            return;
        }

        if (!(senderBtn.UserData is InventoryInfo))
        {
            return;
        }

        InventoryInfo invInfo1 = senderBtn.UserData as InventoryInfo;

        // The bag's InventoryInfo object is kept as is; responses later swap it for the storage
        // object found by PID.
        this.equipBtn.UserData = invInfo1;
        this.refreshEquipment();
        this.refreshTextContent(false);
    }

    /// <summary>
    /// 点击装备上的回调
    /// </summary>
    /// <param name="sender"></param>
    public void onBtnEquipAtSlotClicked(NGUIExtraControl sender)
    {

        //防止多点击虚空穿透.
        if (Util.nguiExtraMan.uiTooltip.tooltips[0].CachedGo.activeSelf)
        {
            // While tooltip 0 is open the click is ignored, so a click that goes through the
            // tooltip does not open another one.
            return;
        }

        NGUIExtraIconButton senderBtn = sender as NGUIExtraIconButton;

        if (senderBtn != null)
        {
            InventoryInfo invInfo = senderBtn.UserData as InventoryInfo;

            if (invInfo != null)
            {
                InvBaseConf.Info invInfo1 = Util.confMan.invBaseConf.getInfoById(invInfo.InvCode);

                // Opens the item tooltip with a "Take down" action. Choosing it empties the slot,
                // the same way as dropping the item onto nothing.
                MOLStorage.setupInventoryTip(NGUIExtraTooltip.SETUP_ID,
                                                senderBtn.contentSpr.atlas,
                                                senderBtn.contentSpr.spriteName,
                                                invInfo,
                                                invInfo1,
                                                Util.@_("Take down"),
                                                (object userData) =>
                {
                    this.equipBtn.UserData = null;
                    this.equipBtn.txtLayers[0].text = string.Empty;
                    this.equipBtn.txtLayers[1].text = string.Empty;
                    this.equipBtn.showOverlayer(0, false);
                    this.strengthenBtn.Enable = true;
                    this.fastStrengthenBtn.Enable = true;
                    this.refresh(false);
                    this.refreshEquipment();
                });
                // The tooltip is shown at the mouse position.
                Util.nguiExtraMan.uiTooltip.tooltips[NGUIExtraTooltip.SETUP_ID].showWithMouse(Vector2.zero, Vector2.zero, false);
            }
        }
    }

    /// <summary>
    /// 滚动栏点击回调
    /// </summary>
    /// <param name="sender"></param>
    public void onScrollIconPanelBtnIconSelectChange(NGUIExtraControl sender)
    {
        // Empties the slot and stops strengthen activity when the scroll panel's selection moves
        // to a different item. pi is null when nothing is selected.
        PID pi = this.smithyPanel.scrollIconSubPanel.CurrSelectedInv == null ? null : this.smithyPanel.scrollIconSubPanel.CurrSelectedInv.Id;

        // The first selection is only stored, so it is compared with itself below and nothing is
        // cleared.
        if (lastInvInfo == null)
        {
            lastInvInfo = pi;
        }
        // Reselecting the same PID changes nothing. A null selection always goes on to clear the
        // slot.
        if (pi != null && pi.Compare(lastInvInfo))
        {
            return;
        }
        // Clearing first means the refreshes below blank the labels and disable the buttons.
        this.equipBtn.UserData = null;
        this.holdAction.reset(false, true);
        this.refreshTextContent(false);
        this.refreshEquipment();
        this.strengthenResultPanel.CachedGo.SetActive(false);

        this.smithyPanel.currPlayFxList.DestroyAndClear(m => m.transform);

        // The new selection becomes the one compared on the next change.
        lastInvInfo = pi;
    }

    /// <summary>
    /// 装备物品后刷新界面.
    /// </summary>
    public void onEquipIconBtnDrop()
    {
        // refresh already re-checks the tab tips, so the check runs twice after an equip drop.
        this.refresh(false);
        this.smithyPanel.detectionTabTips();
    }

    /// <summary>
    /// 点击物品icon回调.
    /// </summary>
    /// <param name="sender"></param>
    public void onBtnInventoryClicked(NGUIExtraControl sender)
    {
        // An equipped item (EquippedId set) goes into the slot. Any other item only opens its
        // tooltip.
        if (sender == null)
        {
            return;
        }

        if (!(sender.UserData is InventoryInfo))
        {
            return;
        }

        NGUIExtraIconButton senderBtn = sender as NGUIExtraIconButton;

        InventoryInfo invInfo = senderBtn.UserData as InventoryInfo;
        InvBaseConf.Info invInfo1 = Util.confMan.invBaseConf.getInfoById(invInfo.InvCode);

        // Items with a non-null EquippedId are put in the strengthen slot; the rest show the
        // tooltip with no take-down action.
        if (invInfo.EquippedId != null)
        {
            this.equipBtn.UserData = invInfo;
            this.refreshEquipment();
            this.refreshTextContent(false);
        }
        else
        {
            MOLStorage.setupInventoryTip(NGUIExtraTooltip.SETUP_ID, senderBtn.contentSpr.atlas, senderBtn.contentSpr.spriteName, invInfo, invInfo1);
        }
    }

    /// <summary>
    /// Removes the message callbacks before the base teardown, matching the order used in
    /// initialize.
    /// </summary>
    protected override void terminate()
    {
        unregisterNetworkMessage();
        base.terminate();
    }

    private void registerNetworkMessage()
    {
        // Each reply id is paired with its Thrift deserializer, which turns the raw message into
        // the object the handler expects.
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_STRENGTHEN_RES, this.onInventoryStrengthenResponse, ThriftSerializerPool.getInstance().getSerializer<InventoryStrengthenResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_SELL_RES, this.onInventorySellResponse, ThriftSerializerPool.getInstance().getSerializer<InventorySellResponse>().deserialize);
    }

    private void unregisterNetworkMessage()
    {
        // The message manager may already be gone at shutdown; removal is skipped then.
        if (Util.gameMan == null || Util.gameMan.msgMan == null)
        {
            return;
        }
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_STRENGTHEN_RES, this.onInventoryStrengthenResponse, ThriftSerializerPool.getInstance().getSerializer<InventoryStrengthenResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_SELL_RES, this.onInventorySellResponse, ThriftSerializerPool.getInstance().getSerializer<InventorySellResponse>().deserialize, true);
    }

    /// <summary>
    /// 强化回复.
    /// </summary>
    /// <returns> True 终止消息的持续回调, False 持续回调.</returns>
    private bool onInventoryStrengthenResponse(byte majorId, int minorId, object msg)
    {
        // Handles a strengthen reply. It refreshes the bag, swaps the slot item for its updated
        // storage copy, stops the hold at the limits, unpauses it, then shows either the result
        // panel or a refresh depending on Times.
        InventoryStrengthenResponse rep = msg as InventoryStrengthenResponse;
        // While the panel is inactive it returns false, so the reply is not handled here.
        if (!this.gameObject.activeInHierarchy)
        {
            return false;
        }

        // An undecodable reply is logged and false is returned.
        if (rep == null)
        {
            Debug.LogError("Receive corrupted InventoryStrengthenResponse.");
            return false;
        }

        //增强是否成功.
        if ((int)rep.ErrorCode != (int)InventoryStrengthenErrorCode.OK)
        {
            // On a server error, effects and the hold are stopped so repeated requests end.
            Debug.LogError("Error Code: " + rep.ErrorCode);
            this.closeModelAni();
            return true;
        }

        // The totals from before the refresh are kept, because refresh(true) below overwrites
        // attr1Sign and attr2Sign.
        int oriAttr1 = this.attr1Sign;
        int oriAttr2 = this.attr2Sign;

        //IMPORTANT:增幅一次刷新一次背包.
        //refresh
        this.refreshBag();

        //Note: 刷新TabTips.
        this.smithyPanel.detectionTabTips();

        InventoryInfo beforInv = this.equipBtn.UserData as InventoryInfo;
        // The slot's old object is replaced by the storage copy with the same PID, which holds the
        // new star.
        InventoryInfo invInfo = beforInv == null ? null : this.getStorageEqualsPIDInv(beforInv);

        // With no selected item, or the item no longer in storage, the slot is cleared and the
        // hold is stopped.
        if (invInfo == null)
        {
            this.equipBtn.UserData = null;
            this.closeModelAni();
            this.holdAction.pause(false);
            this.refreshEquipment();
            this.refresh(false);
            return true;
        }

        // The star before this reply, used as the start of the cost sum and as the old level in
        // the result panel.
        int oldEquipLv = (int)beforInv.Star;

        if (beforInv != null)
        {
            this.equipBtn.UserData = invInfo;
        }

        // Example: at star 10 with max 10, or at star 20 with hero level 20, the hold stops here.
        InvEquipConf.Info equipInfo = Util.confMan.invEquipConf.getInfoById(invInfo.InvCode);

        // 强化的时候刷新完数据后判断是否已满级，满级的话就停止轮询
        if (invInfo.Star >= equipInfo.maxStrengthenLevel || invInfo.Star >= Util.gameMan.hero.level)
        {
            // Reaching max star or the hero's level ends the hold.
            closeModelAni();
        }

        // Redraws the slot, which also disables the buttons once max star is reached.
        this.refreshEquipment();

        if (strengthenActCallback != null)
        {
            // The callback gets true when the reply's Times is 0.
            strengthenActCallback(rep.Times == 0);
        }


        //强化成功
        if (rep.IsSuccess == 1 && rep.Times == 0)
        {
            // 素材展示
            this.showStrengthenAttrAddedNotice();
        }

        //已是最高强化时,关闭轮询.
        if (this.equipIsMaxLv())
        {
            // This reset follows the max-star check in MOLStorage, on top of the earlier check.
            this.holdAction.reset(false, true);
        }

        //展示完强化结果后，解锁可暂停轮询状态
        this.holdAction.pause(false);

        //判断是否为轮询
        if (rep.Times > 0)
        {
            // A reply with Times above 0 shows the result panel: old and new totals, levels and
            // the summed cost.
            this.refresh(true);

            // costSilver sums the one-step costs from the old star to the new star. Example: 3 to
            // 5 gives cost(3) + cost(4).
            StrengthenResultArg result = new StrengthenResultArg
            {
                attr1Name = this.currAttr1TitleLab.text.ToString(),
                attr1OldValue = oriAttr1,
                attr1NewValue = this.attr1Sign,

                attr2Name = this.currAttr2TitleLab.text.ToString(),
                attr2OldValue = oriAttr2,
                attr2NewValue = this.attr2Sign,

                costSilver = this.calcStrengthenTotalCost(beforInv.InvCode, oldEquipLv, invInfo.Star),
                oldEquipLv = oldEquipLv,
                targetEquipLv = (int)invInfo.Star
            };

            this.strengthenResultPanel.CachedGo.SetActive(true);

            this.strengthenResultPanel.setup(result);

            // The notice shows the cost the server reported, which can differ from the costSilver
            // computed on the client.
            Util.nguiExtraMan.uiNotice.showNotice(string.Format(Util.@_("strengthen total cost silver coin: {0}"), rep.CostPrice), Color.clear, Color.clear);
        }
        else
        {
            // Other replies only animate the new totals and hide the result panel.
            this.refresh(true);

            this.strengthenResultPanel.CachedGo.SetActive(false);
        }

        // Returns true to stop further callbacks for this message, as for the other handled
        // outcomes.
        return true;
    }

    /// <summary>
    /// 卖回复.
    /// </summary>
    /// <returns> True 终止消息的持续回调, False 持续回调.</returns>
    private bool onInventorySellResponse(byte majorId, int minorId, object msg)
    {
        // Handles a downgrade reply. Like the strengthen reply, it returns false while the panel
        // is inactive or the message cannot be decoded.
        InventorySellResponse rep = msg as InventorySellResponse;
        if (!this.gameObject.activeInHierarchy)
        {
            return false;
        }

        if (rep == null)
        {
            Debug.LogError("Receive corrupted InventorySellResponse.");
            return false;
        }

        // A non-OK code is only logged; the steps below still run.
        if ((int)rep.ErrorCode != (int)InventorySellErrorCode.OK)
        {
            Debug.LogError("Error Code: " + rep.ErrorCode);
        }

        //禁止继续降级
        this.downgradeBtn.Enable = false;

        // Shows the localized "Downgrade inventory success" notice and then refreshes the labels.
        Util.nguiExtraMan.uiNotice.showNotice(Util.@_("Downgrade inventory success"), Color.clear, Color.clear);

        //刷新
        this.refresh(false);

        return true;
    }

    /// <summary>
    /// 购买强化石回调
    /// </summary>
    private void onShopBuyGoodsResponseCallbackFunc()
    {
        //页面切走息屏
        if (this.smithyPanel.funcTab.SelectedIndex != 1)
        {
            // Only tab index 1 refreshes the bag and the tab tips after a purchase; on other tabs
            // the call does nothing.
            return;
        }

        //刷新背包
        this.refreshBag();

        //Note: 刷新TabTips.
        this.smithyPanel.detectionTabTips();
    }

}
