/*
 * Runs an equipment crafting module inside a SmithyPanel2. refreshTargetFormula takes a formula
 * from config, clears the display, then fills the result button, up to four material buttons and a
 * quantity controller, using config tables and what the bag holds. Clicking a material does one of
 * three things: it shows a tooltip, it offers a way to get the material (a dungeon, a shop
 * purchase or a token prompt), or, when the result is exclusive equipment, it opens the smithy's
 * bag sub-panel so an owned piece can be placed into slot 0. The synthesis button checks silver,
 * bag space and slot 0, then sends an InventorySynthesisRequest and sets the waiting and busy
 * flags. Network callbacks are registered in initialize and removed in terminate, and they refresh
 * the same views when a synthesis or shop-purchase response arrives.
 */
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Fenbemex.ExMethod;
using Fenbemex.ExMethod.Collection;
using MoeOfLegends;
using Org.ValvoLix.Roc;
using System.Collections.Generic;
using UnityEngine;
using Fenbemex.ExMethod.IOSSafeLinq;
using System;

/// <summary>
/// 代码原意是面板, 用于合成装备。作为合成装备的公式。
/// 现在代码让它成为一个被面板包含的模块。所谓合成公式。啊~一个用来合成装备的公式。
/// </summary>
public sealed class SynthesisFormula : NGUIExtraWidget
{
    #region 成员
    /// <summary>
    /// Four alternative layout containers. refreshMatBtnPosition activates the one whose number
    /// matches the material count and moves the buttons onto its btn_materialN_pos children.
    /// </summary>
    public GameObject mode4GObj;
    public GameObject mode3GObj;
    public GameObject mode2GObj;
    public GameObject mode1GObj;
    /// <summary>
    /// Four slots, matching the four mtrlInvCode/mtrlCount pairs of a formula. initialize replaces
    /// each entry with the child named btn_material0 to btn_material3. UserData is usually an int
    /// inventory code. Slot 0 can instead hold an InventoryInfo after refreshMaterialsForPutEquip,
    /// and the synthesis request reads it that way.
    /// </summary>
    public NGUIExtraIconButton[] btnMaterialArr = new NGUIExtraIconButton[4];
    public NGUIExtraButton closeBtn;
    /// <summary>
    /// Shows the formula result. Its UserData is the result id, or null when no formula is shown,
    /// and onBtnSynthesisClicked refuses to proceed while it is null.
    /// </summary>
    public NGUIExtraIconButton equipBtn;
    public NGUIExtraButton synthesisBtn;
    /// <summary>
    /// initialize sets this to true. When false, material clicks and popupQuestTrackInfo fall back
    /// to the plain inventory tooltip, and openBag skips its purchase prompt.
    /// </summary>
    public bool displayTipGetBtn;
    /// <summary>
    /// The controller's value is the Count sent in the synthesis request and is also used in the
    /// bag-capacity check.
    /// </summary>
    public NumberControllerWidget numberControllerPanel;
    /// <summary>
    /// The formula currently displayed. Null means nothing is selected, and most refresh and
    /// handler methods return early in that case.
    /// </summary>
    InvFormulaConf.Info targetFormulaInfo;
    // 从哪个面板跳转过来的
    public NGUIExtraWidget parentPanel;
    // 其他需要销毁的面板
    public GameObject[] otherHidePanelArr;
    /// <summary>
    /// Invoked right after a synthesis request is sent.
    /// </summary>
    public Action synthesisActCallback;
    /// <summary>
    /// Invoked after either network response has refreshed the view.
    /// </summary>
    public Action synthesisRefreshCallback;
    /// <summary>
    /// Hidden by onBtnAreaClicked.
    /// </summary>
    public GameObject exclusiveEquipBagGO;
    public NGUIExtraButton quickAreaBtn;
    public BagSubPanel bagSubPanel;
    public BagSubPanel bagPanelTemplate;
    public GameObject bagPanelPoint;
    // 正在等待回复时，不进行重复发送
    bool isWaitSynthesisResponse = false;
    // 需要跳转的合成公式
    int jumpSynthesisFormula = 0;
    /// <summary>
    /// Set by init. The bag sub-panel, the common sub-panel and the function tab used throughout
    /// come from here.
    /// </summary>
    SmithyPanel2 smithyPanel;
    #endregion

    #region 行为
    // 为这个面板赋予新的合成目标
    public void refreshTargetFormula(InvFormulaConf.Info invFormulaInfo)
    {
        // The field is stored first because refreshEquipment decides whether to return by reading
        // the field, not its argument.
        targetFormulaInfo = invFormulaInfo;
        // Clearing first means that slots, layouts and UserData left over from the previous
        // formula do not survive when the new formula has fewer materials.
        this.resetEquipmentMaterialDisplay();
        this.refreshSynthesisNumberController(targetFormulaInfo);
        // A null formula passes null here, and refreshEquipment then returns at its own field
        // check without touching the icon.
        this.refreshEquipment(null == invFormulaInfo ? null : Util.confMan.invBaseConf.getInfoById(invFormulaInfo.finalInvCode));
        this.refreshMaterials(invFormulaInfo);
    }

    /// <summary>
    /// Lays the bag sub-panel out in 4 columns, hides the common sub-panel, places it, and hooks
    /// the choose bar's fold-over event. Removing the handler before adding it keeps a single
    /// subscription even if init and OnEnable both run.
    /// </summary>
    public void init(SmithyPanel2 smithyPanel)
    {
        this.smithyPanel = smithyPanel;
        smithyPanel.bagSubPanel.resetColNumber(4);
        smithyPanel.commonSubPanelGObj.SetActive(false);
        smithyPanel.commonSubPanelGObj.transform.localPosition = new Vector3(-226f, -29f, 0f);
        smithyPanel.commonSubPanelGObj.transform.FindAllChild<BagIconChoosePanel>("panel_choose_bar").pullToggleWidget.onFoldOverCallback -= this.onPullToggleWidgetFoldOverCallback;
        smithyPanel.commonSubPanelGObj.transform.FindAllChild<BagIconChoosePanel>("panel_choose_bar").pullToggleWidget.onFoldOverCallback += this.onPullToggleWidgetFoldOverCallback;
    }
    #endregion

    #region NGUIExtraBehaviour
    /// <summary>
    /// Resolves any references not set in the inspector by finding children by name, wires the
    /// click handlers, and finally shows an empty formula.
    /// </summary>
    protected override void initialize()
    {
        base.initialize();
        // Paired with unregisterNetworkMessage in terminate, so the handlers live exactly as long
        // as the widget.
        registerNetworkMessage();
        if (null == this.numberControllerPanel)
        {
            this.numberControllerPanel = this.CachedTr.FindAllChild<NumberControllerWidget>("number_controller_panel");
        }
        // The synthesis button is enabled only when the chosen quantity is above zero and no
        // synthesis response is pending. For example, a value of 2 while waiting keeps it
        // disabled.
        this.numberControllerPanel.onValueUpdate = value => { synthesisBtn.Enable = value > 0 && !isWaitSynthesisResponse; };

        if (null == this.equipBtn)
        {
            this.equipBtn = this.getChildControl<NGUIExtraIconButton>("btn_equip");
        }
        this.equipBtn.clickCallbacks.Add(MOLStorage.onBtnInventoryClicked);

        if (null == this.synthesisBtn)
        {
            synthesisBtn = this.getChildControl<NGUIExtraButton>("btn_synthesis");
        }
        synthesisBtn.clickCallbacks.Add(this.onBtnSynthesisClicked);

        if (null == this.mode4GObj)
        {
            this.mode4GObj = CachedTr.FindAllChild("mode4");
        }
        if (null == this.mode3GObj)
        {
            this.mode3GObj = CachedTr.FindAllChild("mode3");
        }
        if (null == this.mode2GObj)
        {
            this.mode2GObj = CachedTr.FindAllChild("mode2");
        }
        if (null == this.mode1GObj)
        {
            this.mode1GObj = CachedTr.FindAllChild("mode1");
        }

        // This loop overwrites every entry, whatever the inspector assigned, so children
        // btn_material0 to btn_material3 must exist.
        for (int i = 0; i < btnMaterialArr.Length; ++i)
        {
            btnMaterialArr[i] = getChildControl<NGUIExtraIconButton>("btn_material" + i);
            btnMaterialArr[i].clickCallbacks.Add(this.onMaterialBtnClicked);
        }

        // Starts from a cleared state: result and material buttons are emptied, layouts are hidden
        // and the controller is reset to 0,0,0.
        refreshTargetFormula(null);
        displayTipGetBtn = true;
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

    #region 辅助函数
    /// <summary>
    /// Resets the quantity to zero on every activation. The smithy hooks are restored only once
    /// init has supplied smithyPanel.
    /// </summary>
    void OnEnable()
    {
        this.numberControllerPanel.reset(0, 0, 0);
        if (null != smithyPanel)
        {
            smithyPanel.funcTab.toggleGesture = true;
            // This re-adds the fold-over handler that ResetSynthesis removes, again removing it
            // first to avoid a double subscription.
            smithyPanel.commonSubPanelGObj.transform.FindAllChild<BagIconChoosePanel>("panel_choose_bar").pullToggleWidget.onFoldOverCallback -= this.onPullToggleWidgetFoldOverCallback;
            smithyPanel.commonSubPanelGObj.transform.FindAllChild<BagIconChoosePanel>("panel_choose_bar").pullToggleWidget.onFoldOverCallback += this.onPullToggleWidgetFoldOverCallback;
        }
    }

    /// <summary>
    /// Puts the shared smithy layout back to the geometry used while the bag list is closed.
    /// openBag's delayed step uses bag_point x 167 and spr_bg2 width 453, and this method restores
    /// 154 and 437. It returns immediately if init was never called.
    /// </summary>
    public void ResetSynthesis()
    {
        if (smithyPanel == null)
        {
            return;
        }
        smithyPanel.bagSubPanel.transform.localPosition = Vector3.zero;

        smithyPanel.commonSubPanelGObj.transform.FindAllChild<UIPanel>("bag_point").SetRect(154f, -200f, 466f, 504f);
        smithyPanel.commonSubPanelGObj.transform.FindAllChild<UIPanel>("null_obj").SetRect(-136f, -133f, 1034f, 510f);
        UISprite sprite = smithyPanel.commonSubPanelGObj.transform.FindAllChild<UISprite>("spr_bg2");
        sprite.pivot = UIWidget.Pivot.TopLeft;
        sprite.width = 437;

        smithyPanel.commonSubPanelGObj.transform.FindAllChild<BagIconChoosePanel>("panel_choose_bar").reset();
        // Unhooks the fold-over handler so that folding the choose bar outside this module no
        // longer hides the common sub-panel.
        smithyPanel.commonSubPanelGObj.transform.FindAllChild<BagIconChoosePanel>("panel_choose_bar").pullToggleWidget.onFoldOverCallback -= onPullToggleWidgetFoldOverCallback;
    }

    /// <summary>
    /// Fills the result button from invBase. It guards on targetFormulaInfo, so invBase must be
    /// non-null whenever a formula is set.
    /// </summary>
    void refreshEquipment(InvBaseConf.Info invBase)
    {
        if (null == targetFormulaInfo)
        {
            return;
        }

        InvBaseConf.Info infoByInvId = invBase;
        // Loads the icon atlas asynchronously. The bundle path is prefabs/icons/ plus the file
        // name, and the asset name is the file name with ".unity3d" removed, so "a.unity3d"
        // becomes "a". Util.onUISpriteLoaded then applies the sprite to contentSpr.
        Util.resMan.loadResource("prefabs/icons/" + infoByInvId.iconFileName, infoByInvId.iconFileName.Replace(".unity3d", string.Empty),
            typeof(UIAtlas), 0,
            Util.onUISpriteLoaded, new Util.UISpriteLoadedUserData(equipBtn.contentSpr, infoByInvId.iconSpriteName),
            "Icon");
        equipBtn.frameSpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)infoByInvId.quality);
        equipBtn.showFrame();
        equipBtn.showContent();
        equipBtn.collider.enabled = true;
        // Setting the result id here is what lets onBtnSynthesisClicked get past its UserData null
        // check.
        equipBtn.UserData = infoByInvId.id;
        equipBtn.txtLayers[0].text = infoByInvId.name;
    }

    /// <summary>
    /// 刷新合成公式
    /// </summary>
    /// <param name="invFormulaInfo"></param>
    void refreshMaterials(InvFormulaConf.Info invFormulaInfo)
    {
        // Resolves the four material codes, treating a code of 0 as an empty slot (null), and
        // pairs each with its required count and the owned count from the bag.
        if (null == invFormulaInfo) { return; }
        var codeArr = new InvBaseConf.Info[] {
            invFormulaInfo.mtrlInvCode1 != 0 ? Util.confMan.invBaseConf.getInfoById(invFormulaInfo.mtrlInvCode1) : null,
            invFormulaInfo.mtrlInvCode2 != 0 ? Util.confMan.invBaseConf.getInfoById(invFormulaInfo.mtrlInvCode2) : null,
            invFormulaInfo.mtrlInvCode3 != 0 ? Util.confMan.invBaseConf.getInfoById(invFormulaInfo.mtrlInvCode3) : null,
            invFormulaInfo.mtrlInvCode4 != 0 ? Util.confMan.invBaseConf.getInfoById(invFormulaInfo.mtrlInvCode4) : null 
        };
        var countArr = new[] {invFormulaInfo.mtrlCount1, invFormulaInfo.mtrlCount2, invFormulaInfo.mtrlCount3, invFormulaInfo.mtrlCount4};
        // 各种材料可合成数目
        var matCountDetailArr = getSynthesisDetailCount(invFormulaInfo);
        // The number of non-empty codes picks the layout. For example, two materials select
        // mode2GObj.
        refreshMatBtnPosition(codeArr.Count(m=>m!=null));
        for (var i = 0; i < btnMaterialArr.Length; ++i)
        {
            // Slots whose code is 0 are left untouched here.
            if (null != codeArr[i])
            {
                // 如果是精品装备作为材料
                if (MOLStorage.isExclusiveEquip(invFormulaInfo.finalInvCode) && codeArr[i].type == 0)
                {
                    btnMaterialArr[i].UserData = invFormulaInfo.finalInvCode;
                    btnMaterialArr[i].txtLayers[0].text = codeArr[i].name;
                    btnMaterialArr[i].txtLayers[1].text = string.Empty;
                    btnMaterialArr[i].showFrame(false);
                    btnMaterialArr[i].showContent(false);
                    btnMaterialArr[i].clickCallbacks.Clear();
                    btnMaterialArr[i].clickCallbacks.Add(this.onMaterialBtnClicked);
                }
                else
                {
                    // The material id lets onMaterialBtnClicked look up trace info for obtaining
                    // it.
                    btnMaterialArr[i].UserData = codeArr[i].id;
                }
                // The same exclusive type-0 condition is checked again, this time by looking up
                // the type in config, to skip the icon and count display for that placeholder
                // slot.
                if (MOLStorage.isExclusiveEquip(invFormulaInfo.finalInvCode) && Util.confMan.invBaseConf.getInfoById(codeArr[i].id).type == 0)
                {
                    continue;
                }
                Util.resMan.loadResource("prefabs/icons/" + codeArr[i].iconFileName, codeArr[i].iconFileName.Replace(".unity3d", string.Empty),
                    typeof(UIAtlas), 0,
                    Util.onUISpriteLoaded, new Util.UISpriteLoadedUserData(btnMaterialArr[i].contentSpr, codeArr[i].iconSpriteName),
                    "Icon");
                btnMaterialArr[i].frameSpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)codeArr[i].quality);
                btnMaterialArr[i].showFrame();
                btnMaterialArr[i].showContent();
                // Shows owned over needed. For example, 3 owned of 5 needed reads "3/5".
                btnMaterialArr[i].txtLayers[1].text = string.Format("{0}/{1}", matCountDetailArr[i], countArr[i]);
                if (matCountDetailArr[i] < countArr[i]) { btnMaterialArr[i].txtLayers[1].color = Color.white; }
                btnMaterialArr[i].collider.enabled = true;
                btnMaterialArr[i].txtLayers[0].text = codeArr[i].name;
            }
        }
    }

    /// <summary>
    /// Puts an owned item picked from the bag popup into slot 0. It loads the item's icon, sets the
    /// button up through MOLStorage.setupInvButton with onExclusiveIconBtnClicked as its click
    /// handler, and shows the item's name.
    /// </summary>
    void refreshMaterialsForPutEquip(InventoryInfo inv) 
    {
        btnMaterialArr[0].CachedGo.SetActive(true);
        this.btnMaterialArr[0].showFrame();
        this.btnMaterialArr[0].showContent();
        btnMaterialArr[0].txtLayers[0].text = string.Empty;
        btnMaterialArr[0].txtLayers[1].text = string.Empty;

        Util.resMan.loadResource("prefabs/icons/" + inv.toInvBaseInfo().iconFileName, inv.toInvBaseInfo().iconFileName.Replace(".unity3d", string.Empty),
           typeof(UIAtlas), 0,
           Util.onUISpriteLoaded, new Util.UISpriteLoadedUserData(btnMaterialArr[0].contentSpr, inv.toInvBaseInfo().iconSpriteName),
           "Icon");
        MOLStorage.setupInvButton(btnMaterialArr[0], inv, inv.toInvBaseInfo(), onExclusiveIconBtnClicked, true);
        btnMaterialArr[0].txtLayers[0].text = inv.toInvBaseInfo().name;
        btnMaterialArr[0].dragCallbacks.Clear();
        // Dragging the placed item lifts its icon onto the tooltip cursor, but only if the cursor
        // is not already carrying something. Dropping it on empty space calls
        // onMaterialBtnDropEmptyCallback, which rebuilds the materials and so removes the item
        // from the slot.
        btnMaterialArr[0].dragCallbacks.Add( (NGUIExtraControl sender, Vector2 delta) =>
        {
            var sender2 = sender as NGUIExtraIconButton;
            if (sender != null && Util.nguiExtraMan.uiTooltip.cursor.UserData == null)
            {
                Util.nguiExtraMan.uiTooltip.cursor.setup(sender2.contentSpr.atlas, sender2.contentSpr.spriteName, sender.UserData,true, onMaterialBtnDropEmptyCallback);
            }
        });
        // Value[1] is the owned count of the second material. When none is owned, the button is
        // greyed out through a deferred call rather than immediately.
        if (formulaMakeCount(targetFormulaInfo).Value[1] == 0)
        {
            OtherExMethod.DelayInvoke(this, () =>
            {
                // 将合成装备按钮置灰
                this.synthesisBtn.Enable = false;
            });
        }
        // With a specific item placed, the quantity is fixed at one, since all three controller
        // arguments are 1.
        this.numberControllerPanel.reset(1, 1, 1);
    }

    /// <summary>
    /// A null formula gives 0,0,0. Otherwise the first and third arguments are 1 if at least one
    /// craft is possible and 0 if not, and the second is the craftable count. A count of 4 gives
    /// reset(1, 4, 1), and a count of 0 gives reset(0, 0, 0).
    /// </summary>
    private void refreshSynthesisNumberController(InvFormulaConf.Info invFormulaInfo)
    {
        if (null == invFormulaInfo)
        {
            this.numberControllerPanel.reset(0, 0, 0);
            return;
        }
        int syntCount = this.getSynthesisCount(invFormulaInfo);
        this.numberControllerPanel.reset(syntCount > 0 ? 1 : 0, syntCount, syntCount > 0 ? 1 : 0);
    }
    /// <summary>
    /// 根据装备个数，刷新gameObject和按钮的位置
    /// </summary>
    void refreshMatBtnPosition(int matNum)
    {
        // 先隐藏所有物品位置
        var matPointGos = new[] {mode1GObj, mode2GObj, mode3GObj, mode4GObj };
        // Every layout is hidden first so that only the selected one ends up active. A matNum of
        // -1 leaves them all hidden.
        matPointGos.ForEach(m => m.SetActive(false));
        if (matNum == -1)
        {
            return;
        }
        // matNum selects a layout by position: 1 selects mode1GObj and 4 selects mode4GObj.
        var selectedObj = matPointGos[matNum - 1];
        // The four position markers are searched by name among the transforms that ToEnumerableT
        // yields for the chosen layout.
        var posTran = selectedObj.transform.ToEnumerableT();
        var posTr0 = posTran.FirstOrDefault(m => m.name == "btn_material0_pos");
        var posTr1 = posTran.FirstOrDefault(m => m.name == "btn_material1_pos");
        var posTr2 = posTran.FirstOrDefault(m => m.name == "btn_material2_pos");
        var posTr3 = posTran.FirstOrDefault(m => m.name == "btn_material3_pos");
        if (posTr0 != null)
        {
            this.btnMaterialArr[0].transform.Set(posTr0);
        }
        if(posTr1 != null)
        {
            this.btnMaterialArr[1].transform.Set(posTr1);
        }
        if (posTr2 != null)
        {
            this.btnMaterialArr[2].transform.Set(posTr2);
        }
        if (posTr3 != null)
        {
            this.btnMaterialArr[3].transform.Set(posTr3);
        }
        // A button is shown only if the chosen layout contains its marker. Buttons without one are
        // hidden.
        this.btnMaterialArr[0].CachedGo.SetActive(posTr0 != null);
        this.btnMaterialArr[1].CachedGo.SetActive(posTr1 != null);
        this.btnMaterialArr[2].CachedGo.SetActive(posTr2 != null);
        this.btnMaterialArr[3].CachedGo.SetActive(posTr3 != null);
        selectedObj.SetActive(true);
    }

    /// <summary>
    /// Blanks the result button, including the UserData that gates synthesis, and hides all layouts
    /// and material buttons. It clears their UserData, counts, names and drag handlers, and
    /// disables the synthesis button until a refresh enables it again.
    /// </summary>
    void resetEquipmentMaterialDisplay()
    {
        this.equipBtn.UserData = null;
        this.equipBtn.frameSpr.color = Color.white;
        this.equipBtn.showFrame(false);
        this.equipBtn.txtLayers[0].text = string.Empty;
        this.equipBtn.contentSpr.atlas = null;
        this.equipBtn.contentSpr.spriteName = null;
        this.equipBtn.showContent(false);

        mode1GObj.SetActive(false);
        mode2GObj.SetActive(false);
        mode3GObj.SetActive(false);
        mode4GObj.SetActive(false);

        // Hiding the buttons here lets refreshMatBtnPosition re-show only the ones the new layout
        // positions.
        btnMaterialArr.ForEach(m=>m.CachedGo.SetActive(false));
        for (var i = 0; i < btnMaterialArr.Length; ++i)
        {
            btnMaterialArr[i].UserData = null;
            btnMaterialArr[i].frameSpr.color = Color.white;
            btnMaterialArr[i].showFrame(false);
            btnMaterialArr[i].contentSpr.spriteName = null;
            btnMaterialArr[i].showContent(false);
            btnMaterialArr[i].txtLayers[1].text = string.Empty;
            btnMaterialArr[i].txtLayers[1].color = Color.white;
            btnMaterialArr[i].txtLayers[0].text = string.Empty;
            // Drag handlers are removed so that a previously placed item can no longer be dragged
            // from an emptied slot.
            btnMaterialArr[i].dragCallbacks.Clear();
        }
        this.synthesisBtn.Enable = false;
    }

    /// <summary>
    /// Returns a pair. Key is a craftable count and Value holds the owned totals for the four
    /// material slots. Owned totals add up the Count of every bag inventory whose code matches a
    /// slot, skipping equipment with gems.
    /// </summary>
    KeyValuePair<int, int[]> formulaMakeCount(InvFormulaConf.Info invFormulaInfo)
    {
        var matInvCodes = new[] { invFormulaInfo.mtrlInvCode1, invFormulaInfo.mtrlInvCode2, invFormulaInfo.mtrlInvCode3, invFormulaInfo.mtrlInvCode4 };
        var matNeedsArr = new[] { invFormulaInfo.mtrlCount1, invFormulaInfo.mtrlCount2, invFormulaInfo.mtrlCount3, invFormulaInfo.mtrlCount4 };
        var matHasArr = new int[4];
        // 含有原材料的个数， 如{1， 3} == > 表示需要2种原材料
        var bagInvArr = Util.gameMan.storage.getInventories(MOLStorage.SlotType.BAG).Values;
        // 计算拥有的原材料个数
        for (var i = 0; i < matInvCodes.Length; ++i)
        {
            if (matInvCodes[i] > 0)
            {
                foreach (var inv in bagInvArr)
                {
                    // Equipment with gems inlaid is never counted as material.
                    if (Util.gameMan.storage.isEquipmentHasGem(inv))
                    {
                        continue;
                    }
                    if (inv.InvCode == matInvCodes[i])
                    {
                        matHasArr[i] += (int)inv.Count;
                    }
                }
            }
        }
        // The starting value uses slot 0's ratio directly, so the formula's first required count
        // must not be zero, because integer division by zero throws.
        int syntCount = matHasArr[0] / matNeedsArr[0];

        // Per-slot crafts are owned divided by needed, or 0 when a slot needs nothing.
        var tempArr = new[] { matNeedsArr[0] > 0 ? matHasArr[0] / matNeedsArr[0] : 0, matNeedsArr[1] > 0 ? matHasArr[1] / matNeedsArr[1] : 0,
            matNeedsArr[2] > 0 ? matHasArr[2] / matNeedsArr[2] : 0, matNeedsArr[3] > 0 ? matHasArr[3] / matNeedsArr[3] : 0 };
        // Adjacent pairs that are both positive replace syntCount with the smaller of the two. For
        // example, needs {2,3,0,0} and owned {5,7,0,0} give tempArr {2,2,0,0}. Only pair (0,1)
        // qualifies, so Key is 2.
        for (var i = 0; i < tempArr.Length - 1; ++i)
        {
            if (tempArr[i] > 0 && tempArr[i + 1] > 0)
            {
                if (tempArr[i] < tempArr[i + 1])
                {
                    syntCount = tempArr[i];
                }
                else
                {
                    syntCount = tempArr[i + 1];
                }
            }
        }
        return new KeyValuePair<int, int[]>(syntCount, matHasArr);
    }
    /// <summary>
    /// 获得可合成数量
    /// </summary>
    int getSynthesisCount(InvFormulaConf.Info invFormulaInfo)
    {
        int[] matNeedsArr = { invFormulaInfo.mtrlCount1, invFormulaInfo.mtrlCount2,
            invFormulaInfo.mtrlCount3, invFormulaInfo.mtrlCount4};
        int[] matHasArr = formulaMakeCount(invFormulaInfo).Value;

        // 获取合成公式的原材料数量种数，以合成idx进行确认
        var matKindCount = matNeedsArr.Count(m => m != 0);
        // The loop covers slots 0 to matKindCount-1. For example, needs {2,3,0,0} with owned
        // {5,2,0,0} give {2,0}, so the result is 0 because the second material is short.
        var synCountArr = new int[matKindCount];
        for (var i = 0; i < synCountArr.Length; ++i)
        {
            // 当前储存的材料不少于需求的材料数时
            if (matNeedsArr[i] != 0 && matHasArr[i] >= matNeedsArr[i])
            {
                // 存储这两种原材料可以合成的数量
                synCountArr[i] = matHasArr[i] / matNeedsArr[i];
            }
        }

        // 以所有合成公式值里最小的值为合成总数
        return synCountArr.Min();
    }
    /// <summary>
    /// Finds how to obtain an item. It first tries the key (invCode, hero level rounded down to a
    /// multiple of 10), so level 37 looks up 30. It then falls back to (invCode, 0), and returns
    /// null if neither exists. isZeroLv skips straight to the level-0 key.
    /// </summary>
    InvMaterialTraceConf.Info getInvMaterialTraceConfInfo(int invCode, bool isZeroLv = false)
    {
        InvMaterialTraceConf.JoinKey key = null;
        if (!isZeroLv)
        {
            key = new InvMaterialTraceConf.JoinKey(invCode, Util.gameMan.hero.level / 10 * 10);
            if (Util.confMan.invMtrlTraceConf.getJoinMap().ContainsKey(key))
            {
                return Util.confMan.invMtrlTraceConf.getInfoByJoin(key);
            }
        }
        key = new InvMaterialTraceConf.JoinKey(invCode, 0);
        if (Util.confMan.invMtrlTraceConf.getJoinMap().ContainsKey(key))
        {
            return Util.confMan.invMtrlTraceConf.getInfoByJoin(key);
        }

        return null;
    }
    /// <summary>
    /// 获得每种材料可合成的数量
    /// </summary>
    int[] getSynthesisDetailCount(InvFormulaConf.Info formulaInfo)
    {
        return formulaMakeCount(formulaInfo).Value;
    }
    // isOnlyRefresh：是否部分刷新：对背包不进行刷新
    void openBag(NGUIExtraIconButton clickedBtn, int exclusiveEquipInvCode, bool isOnlyRefresh = false)
    {
        var formula = Util.confMan.invFormulaConf.getUniqueIdMap().FirstOrDefault(m => m.Value.finalInvCode == exclusiveEquipInvCode);
        // Only non-zero material codes whose base type is 0 are eligible for the list.
        var mtrlArr = new[] { formula.Value.mtrlInvCode1, formula.Value.mtrlInvCode2, formula.Value.mtrlInvCode3, formula.Value.mtrlInvCode4 }.Where(m => m > 0).Where(m=> Util.confMan.invBaseConf.getInfoById(m).type == 0);
        // 待排序
        var needShowList = new List<InventoryInfo>();
        needShowList.AddRange(Util.gameMan.storage.getInventoriesByFilter(MOLStorage.SlotType.BAG, mtr => mtrlArr.Any(m2 => m2 == mtr.InvCode))
            .Where(m => m.GemInvCodes.All(m2 => m2 <= 0)));
        if (needShowList.Count == 0 && !isOnlyRefresh)
        {
            // 如果没有上面的材料的话，需要追踪材料
            int playerLev = 1;
            int price = 1;
            string tokenTitle = string.Empty;
            InvMaterialTraceConf.Info mtrlConfInfo = null;
            // If the first material is itself the result of another formula, tracing targets that
            // formula's first material. Otherwise it targets the material directly.
            var invFormula = Util.confMan.invFormulaConf.getUniqueIdMap().FirstOrDefault(m => m.Value.finalInvCode == formula.Value.mtrlInvCode1).Value;
            if (invFormula != null)
	        {
                mtrlConfInfo = getInvMaterialTraceConfInfo(invFormula.mtrlInvCode1);
	        }
            else
            {
                mtrlConfInfo = getInvMaterialTraceConfInfo(formula.Value.mtrlInvCode1);
            }
            // Without trace info, the method just shows the first material's tooltip and returns,
            // without refreshing the bag.
            if (null == mtrlConfInfo)
            {
                InvBaseConf.Info invBase = Util.confMan.invBaseConf.getInfoById(formula.Value.mtrlInvCode1);
                MOLStorage.setupInventoryTip(MOLStorage.TooltipFrontSpriteType.NONE, clickedBtn.contentSpr.atlas, clickedBtn.contentSpr.spriteName, invBase);
                Util.nguiExtraMan.uiTooltip.tooltips[0].showWithMouse(Vector2.zero, Vector2.zero, false);
                return;
            }
            // If the trace parameter is not a shop id, popupQuestTrackInfo handles the material
            // through its trace type, and the method returns.
            if (!Util.confMan.invShopConf.getUniqueIdMap().ContainsKey(mtrlConfInfo.traceParam))
            {
                this.popupQuestTrackInfo(clickedBtn, mtrlConfInfo.invId);
                return;
            }
            var invShopInfo = Util.confMan.invShopConf.getInfoById(mtrlConfInfo.traceParam);
            // playerLev receives the shop price and price receives the player's balance of that
            // token. They fill {0} and {1} in the prompt, with {2} as the token name.
            playerLev = (int)invShopInfo.price;
            tokenTitle = MOLTokens.getTokenName((MOLTokens.TokenType)invShopInfo.priceTokenType);
            price = (int)Util.gameMan.tokens.values[invShopInfo.priceTokenType];
            // 獲取銀貨抑或金貨的整數
            formula = Util.confMan.invFormulaConf.getUniqueIdMap().FirstOrDefault(m => m.Value.finalInvCode == exclusiveEquipInvCode);
            var msgBoxMsg = string.Format(Util._("You don't have the item, whether to buy the item of the scroll. The item need to{0}{2}(existing{2}{1})?"), playerLev, price, tokenTitle);
            // 弹出购买对话框
            if (displayTipGetBtn)
            {
                Debug.Log("exclusiveEquipInvCode: " + exclusiveEquipInvCode);
                Util.nguiExtraMan.uiNotice.showPrompt(msgBoxMsg, false, true, Color.clear, Color.clear,
                (userData2) =>
                {
                    // On confirmation, the level-0 trace of the first material is tried. If there
                    // is none, the first material is treated as a formula result and its own first
                    // material is tracked and remembered in jumpSynthesisFormula.
                    // onShopBuyGoodsResponse later compares a purchase against it and offers to
                    // switch to that formula.
                    formula = Util.confMan.invFormulaConf.getUniqueIdMap().FirstOrDefault(m => m.Value.finalInvCode == exclusiveEquipInvCode);
                    if (formula.Value != null)
                    {
                        var traceConfInfo = getInvMaterialTraceConfInfo(formula.Value.mtrlInvCode1, true);
                        if (null == traceConfInfo)
                        {
                            var invFormulaConfInfo = Util.confMan.invFormulaConf.getUniqueIdMap().FirstOrDefault(m => m.Value.finalInvCode == formula.Value.mtrlInvCode1).Value;
                            if (null != invFormulaConfInfo)
                            {
                                popupQuestTrackInfo(clickedBtn, invFormulaConfInfo.mtrlInvCode1, false, false, false);
                                jumpSynthesisFormula = invFormulaConfInfo.mtrlInvCode1;
                            }
                        }
                        else
                        {
                            popupQuestTrackInfo(clickedBtn, formula.Value.mtrlInvCode1, false, false, true);
                        }
                    }
                });
            }
        }
        // Maps an equipment slotType, used as the index, to a sort rank, where lower ranks sort
        // first. For example, slotType 12 ranks 0 and slotType 0 ranks 5. The 22 entries cover
        // slot types 0 to 21.
        var slotType2SortIdx = new [] {
                5, 4, 6, 7,
                3, 8, 9, 10,
                11, 12, 2, 1,
                0, 13, 14, 15,
                16, 17, 18, 19,
                20, 21,
        };

        // The ordering is base type ascending, then quality descending, then slot rank ascending,
        // then id descending. Among items with the same id, equipment sorts by Star descending and
        // other items by Count ascending. For example, two copies with Star 1 and Star 3 return
        // 3-1 > 0 when the Star 1 copy is on the left, so the Star 3 copy comes first.
        needShowList.Sort((InventoryInfo invL, InventoryInfo invR) =>
        {
            var invLBaseInfo = Util.confMan.invBaseConf.getInfoById(invL.InvCode);
            var invRBaseInfo = Util.confMan.invBaseConf.getInfoById(invR.InvCode);
            if (invLBaseInfo.type == invRBaseInfo.type)
            {
                int slotTypeL = (int)MOLStorage.SlotType.BAG;
                int slotTypeR = (int)MOLStorage.SlotType.BAG;
                if (invLBaseInfo.type == 0) {
                    var equipInfoL = Util.confMan.invEquipConf.getInfoById(invL.InvCode);
                    slotTypeL = equipInfoL.slotType;
                }
                if (invRBaseInfo.type == 0)
                {
                    var equipInfoR = Util.confMan.invEquipConf.getInfoById(invR.InvCode);
                    slotTypeR = equipInfoR.slotType;
                }
                if (invLBaseInfo.quality == invRBaseInfo.quality)
                {
                    if (slotTypeL == slotTypeR)
                    {
                        if (invLBaseInfo.id == invRBaseInfo.id)
                        {
                            if (invRBaseInfo.type == 0 && invLBaseInfo.type == 0)
                            {
                                return (int)invR.Star - (int)invL.Star;
                            }
                            if (invL.Count < invR.Count)
                            {
                                // 左边小，说明他会在右边
                                return -1;
                            }
                            else if (invL.Count > invR.Count)
                            {
                                // 左边大，说明这个会在左边
                                return 1;
                            }
                            return 0;
                        }
                        else
                        {
                            return invRBaseInfo.id - invLBaseInfo.id;
                        }
                    }
                    else
                    {
                        return slotType2SortIdx[slotTypeL] - slotType2SortIdx[slotTypeR];
                    }
                }
                return invRBaseInfo.quality - invLBaseInfo.quality;
            }
            return invLBaseInfo.type - invRBaseInfo.type;
        });
        smithyPanel.bagSubPanel.resetColNumber(4);
        // Clicking an entry calls onBtnBagPopupClicked, which places the chosen item into slot 0.
        smithyPanel.bagSubPanel.refresh(needShowList, this.onBtnBagPopupClicked,true, true);
        smithyPanel.bagSubPanel.refreshUnavailableInventoriesToDefault();
        // The common sub-panel opens only when there is something to show. The geometry is
        // adjusted after a 0.5 second delay, and unfolding the choose bar means a later fold-over
        // hides the panel again through onPullToggleWidgetFoldOverCallback.
        if (needShowList.Count > 0)
        {
            smithyPanel.commonSubPanelGObj.SetActive(true);
            smithyPanel.bagSubPanel.transform.localPosition = new Vector3(6f, 0f, 0f);
            this.DelayInvoke(()=>
            {
                smithyPanel.commonSubPanelGObj.transform.FindAllChild<UIPanel>("bag_point").SetRect(167f, -200f, 466f, 504f);
                smithyPanel.commonSubPanelGObj.transform.FindAllChild<UIPanel>("null_obj").SetRect(-128f, -133f, 1050f, 510f);
                UISprite sprite = smithyPanel.commonSubPanelGObj.transform.FindAllChild<UISprite>("spr_bg2");
                sprite.pivot = UIWidget.Pivot.TopLeft;
                sprite.width = 453;
            },0.5f);
            smithyPanel.commonSubPanelGObj.transform.FindAllChild<BagIconChoosePanel>("panel_choose_bar").pullToggleWidget.unfold(true);
        }
    }

    void onPullToggleWidgetFoldOverCallback()
    {
        smithyPanel.commonSubPanelGObj.SetActive(false);
    }

    /// <summary>
    /// Handles clicks on an item placed in slot 0. Nothing happens while any of the first three
    /// tooltips is visible.
    /// </summary>
    public void onExclusiveIconBtnClicked(NGUIExtraControl sender)
    {
        if (Util.nguiExtraMan.uiTooltip.tooltips[0].CachedGo.activeSelf ||
           Util.nguiExtraMan.uiTooltip.tooltips[1].CachedGo.activeSelf ||
           Util.nguiExtraMan.uiTooltip.tooltips[2].CachedGo.activeSelf)
        {
            return;
        }
        var senderIconBtn = sender as NGUIExtraIconButton;
        if (senderIconBtn != null)
        {
            var inv = senderIconBtn.UserData as InventoryInfo;
            if (null != inv)
            {
                var invBase = Util.confMan.invBaseConf.getInfoById(inv.InvCode);
                // The tooltip's Take Off action looks up the formula whose second material equals
                // slot 1's UserData and rebuilds the materials from it. This resets slot 0 to its
                // placeholder and removes the placed item.
                MOLStorage.setupInventoryTip(MOLStorage.TooltipFrontSpriteType.NONE, senderIconBtn.contentSpr.atlas, senderIconBtn.contentSpr.spriteName, inv, invBase, Util._("Take Off"),(userData) =>
                    {
                        int finalCode = (int)btnMaterialArr[1].UserData;
                        var invFormula = Util.confMan.invFormulaConf.getUniqueIdMap().Values.FirstOrDefault(m => m.mtrlInvCode2 == finalCode);
                        refreshMaterials(invFormula);
                    });
                Util.nguiExtraMan.uiTooltip.tooltips[0].showWithMouse(Vector2.zero, Vector2.zero, false);
            }
        }
    }

    /// <summary>
    /// The checks run in order. An exclusive code opens the bag. Missing trace info on a formula
    /// whose clazz is not 6 shows the plain tooltip, as does displayTipGetBtn being false.
    /// Otherwise a tooltip with a Get button is shown.
    /// </summary>
    public void onMaterialBtnClicked(NGUIExtraControl sender)
    {
        // 如果位置不为空，点击显示位置信息
        var clickedBtn = sender as NGUIExtraIconButton;
        var invCode = (int)sender.UserData;
        if (MOLStorage.isExclusiveEquip(invCode))
        {
            openBag(clickedBtn, invCode);
            return;
        }
        if (null == getInvMaterialTraceConfInfo(invCode))
        {
            if (targetFormulaInfo.clazz != 6)
            {
                MOLStorage.onBtnInventoryClicked(clickedBtn);
                return;
            }
        }
        if (!this.displayTipGetBtn)
        {
            MOLStorage.onBtnInventoryClicked(clickedBtn);
            return;
        }
        var invBase = Util.confMan.invBaseConf.getInfoById(invCode);
        MOLStorage.setupInventoryTip(MOLStorage.TooltipFrontSpriteType.NONE, clickedBtn.contentSpr.atlas, clickedBtn.contentSpr.spriteName, invBase, Util._("Get"),
        (userData) =>
        {
            // For clazz 6, Get opens the shop panel on the TIME_LIMITED_0 tab. For any other
            // clazz, it starts material tracking with a buy confirmation enabled.
            if (targetFormulaInfo.clazz == 6)
            {
                Util.nguiExtraMan.showWidgetWithLoading("UI/panel_shop", "shop", (NGUIExtraWidget w) =>
                {
                    (w as ShopPanel).setup(MOLStorage.ShopType.TIME_LIMITED_0, smithyPanel, 0);
                });
            }
            else
            {
                popupQuestTrackInfo(clickedBtn, invCode, true, false, false);
            }
        });
        Util.nguiExtraMan.uiTooltip.tooltips[0].showWithMouse(Vector2.zero, Vector2.zero, false);
    }

    /// <summary>
    /// Called when the dragged slot-0 item is dropped on empty space. It rebuilds the materials
    /// exactly as the Take Off action does.
    /// </summary>
    private void onMaterialBtnDropEmptyCallback(object userData)
    {
        int finalCode = (int)btnMaterialArr[1].UserData;
        var invFormula = Util.confMan.invFormulaConf.getUniqueIdMap().Values.FirstOrDefault(m => m.mtrlInvCode2 == finalCode);
        refreshMaterials(invFormula);
    }

    /// <summary>
    /// Acts on the item's trace info when tips are enabled or mustBuy is set, and otherwise shows
    /// the plain inventory tooltip. Trace type 0 leads to a challenge-map party and type 1 to a
    /// shop item. Other types do nothing, and without trace info the method returns at once.
    /// </summary>
    void popupQuestTrackInfo(NGUIExtraIconButton sender, int targetInvCode, bool popupBuyDialouge = false, bool mustBuy = false, bool isFindZeroLv = false)
    {
        var mtrlConfInfo = getInvMaterialTraceConfInfo(targetInvCode, isFindZeroLv);
        if (null == mtrlConfInfo) { return; }
        var invBase = Util.confMan.invBaseConf.getInfoById(targetInvCode);

        if (displayTipGetBtn || mustBuy)
        {
            switch(mtrlConfInfo.traceType)
            {
                case 0:
                    #region 副本
                    // A missing party id is only logged, and the lookup below proceeds anyway.
                    if (!Util.confMan.challengeTeamConf.getUniquePartyIdMap().ContainsKey(mtrlConfInfo.traceParam))
                    {
                        Debug.LogError("inv:  " + mtrlConfInfo.invId + "mtrlConfInfo.traceParam: " + mtrlConfInfo.traceParam + " mtrlConfInfo.traceType: " + mtrlConfInfo.traceType);
                    }
                    var challengeTeamInfo = Util.confMan.challengeTeamConf.getInfoByPartyId(mtrlConfInfo.traceParam);
                    // The party is blocked if the hero's level is below requireLevel, or if a
                    // prerequisite party is set and not yet in challengeExploits.
                    if (challengeTeamInfo.requireLevel > Util.gameMan.hero.level || (challengeTeamInfo.requirePartyId != 0 && !Util.gameMan.player.challengeExploits.ContainsKey(challengeTeamInfo.requirePartyId)))
                    {
                        Util.nguiExtraMan.uiNotice.showNotice(Util._("Related dungeon yet unlocked"), Color.clear, Color.clear);
                    }
                    else
                    {
                        // The panel the player came from is destroyed before the challenge map
                        // opens. In the main city, the hero first walks to NPC 0 and the map opens
                        // in that callback.
                        Util.nguiExtraMan.destroyWidget(parentPanel);

                        if (Util.sceneMan.CurrentSceneTypes[0] == SceneMan.SceneType.MainCity)
                        {
                            // 去角色NPC处挑战。
                            var scene = Util.sceneMan.CurrentScenes[0].scene as MainScene;
                            scene.gotoNPC(0, () =>
                            {
                                var widgetChallengeMap = Util.nguiExtraMan.showWidget("UI/panel_challenge_map", "panel_challenge_map") as ChallengeMapPanel;
                                widgetChallengeMap.setup(challengeTeamInfo.chapterId, challengeTeamInfo.partyId);
                            });
                        }
                        else
                        {
                            var widgetChallengeMap = Util.nguiExtraMan.showWidget("UI/panel_challenge_map", "panel_challenge_map") as ChallengeMapPanel;
                            widgetChallengeMap.setup(challengeTeamInfo.chapterId, challengeTeamInfo.partyId);
                        }

                    }
                    break;
                #endregion
                case 1:
                    #region 商城
                    var invShopInfo = Util.confMan.invShopConf.getInfoById(mtrlConfInfo.traceParam);
                    // The purchase is possible only when the balance of the price token covers the
                    // price. Otherwise the player is prompted with ways to earn that token.
                    if (Util.gameMan.tokens.values[invShopInfo.priceTokenType] < invShopInfo.price)
                    {
                        // isCancel starts true. The third callback acts only while it is still
                        // true, that is, if the second callback has not set it to false.
                        bool isCancel = true;
                        // 显示提示信息
                        if (invShopInfo.priceTokenType == (int)MOLTokens.TokenType.HONOR)
                        {
                            // 荣耀值兑换物品
                            var noticePrompt = Util.nguiExtraMan.uiNotice.showPrompt(string.Format(Util._("The item need {0} honor (currently has {1} points),attack and arena can earn great amount of honor"), invShopInfo.price, Util.gameMan.tokens.values[(int)MOLTokens.TokenType.HONOR]), true, true,
                            Color.clear, Color.clear, (userData) =>
                            {
                                if (Util.gameMan.isSingleArenaUnlocked())
                                {
                                    Util.nguiExtraMan.destroyWidget(parentPanel);
                                    otherHidePanelArr.SkipWhere(m => m == null).ForEach(m => Util.nguiExtraMan.destroyWidget(m.GetComponent<NGUIExtraWidget>()));
                                    if (Util.sceneMan.CurrentSceneTypes[0] == SceneMan.SceneType.MainCity)
                                    {
                                        var scene = Util.sceneMan.CurrentScenes[0].scene as MainScene;
                                        scene.gotoNPC(4, () =>
                                        {
                                            var widgetChallengeMap = Util.nguiExtraMan.showWidget("UI/panel_single_arena", "panel_single_arena");
                                        });
                                    }
                                    else
                                    {
                                        Util.nguiExtraMan.showWidget("UI/panel_single_arena", "panel_single_arena");
                                    }
                                }
                                else
                                {
                                    Util.nguiExtraMan.uiNotice.showNotice(Util._("The function is unlocked"), Color.clear, Color.clear);
                                }
                            }, null, (userData) =>
                            {
                                isCancel = false;
                            }, null, (userData) =>
                            {
                                if (isCancel)
                                {
                                    if (GameMan.isFuncUnlock((int)GameMan.FuncId.SEND_FLOWER))
                                    {
                                        if (Util.sceneMan.CurrentSceneTypes[0] == SceneMan.SceneType.MainCity)
                                        {
                                            if (smithyPanel != null)
                                            {
                                                Util.nguiExtraMan.destroyWidget(smithyPanel);
                                            }
                                            Util.nguiExtraMan.showWidgetWithLoading("UI/panel_leaderboard2", "panel_leaderboard2", (NGUIExtraWidget w) =>
                                            {
                                                (w as LeaderboardPanel2).setup(4, smithyPanel, true);
                                            });
                                        }
                                        else
                                        {
                                            Util.nguiExtraMan.showWidgetWithLoading("UI/panel_leaderboard2", "panel_leaderboard2", (NGUIExtraWidget w) =>
                                            {
                                                (w as LeaderboardPanel2).setup(4, smithyPanel, true);
                                            });
                                        }
                                    }
                                    else
                                    {
                                        Util.nguiExtraMan.uiNotice.showNotice(Util._("The function is unlocked"), Color.clear, Color.clear);
                                    }
                                }
                            });
                            noticePrompt.okBtn.GetComponent<NGUIExtraButton>().textLab.text = Util._("Go to arena");
                            noticePrompt.cancelBtn.GetComponent<NGUIExtraButton>().textLab.text = Util._("Send Flower");
                            noticePrompt.titleLab.text = Util._("Lack of honor");
                        }
                        else
                        {
                            // Any token type other than HONOR gets the ruin prompt, which has a
                            // single exploration action.
                            var noticePrompt = Util.nguiExtraMan.uiNotice.showPrompt(string.Format(Util._("The item need {0} ruin token (currently has {1} points),explore ruin can earn great amount of ruin token"), invShopInfo.price, Util.gameMan.tokens.values[(int)MOLTokens.TokenType.RUIN_COINS]), true, false,
                            Color.clear, Color.clear, (userData) =>
                            {
                                if (Util.gameMan.isRuinUnlocked())
                                {
                                    Util.nguiExtraMan.destroyWidget(parentPanel);
                                    otherHidePanelArr.SkipWhere(m => m == null).ForEach(m => Util.nguiExtraMan.destroyWidget(m.GetComponent<NGUIExtraWidget>()));
                                    if (Util.sceneMan.CurrentSceneTypes[0] == SceneMan.SceneType.MainCity)
                                    {
                                        var scene = Util.sceneMan.CurrentScenes[0].scene as MainScene;
                                        scene.gotoNPC(5, () =>
                                        {
                                            var widgetChallengeMap = Util.nguiExtraMan.showWidget("UI/panel_ruin", "panel_ruin");
                                        });
                                    }
                                    else
                                    {
                                        Util.nguiExtraMan.showWidget("UI/panel_ruin", "panel_ruin");
                                    }
                                }
                                else
                                {
                                    Util.nguiExtraMan.uiNotice.showNotice(Util._("The function is unlocked"), Color.clear, Color.clear);
                                }
                            });
                            noticePrompt.okBtn.GetComponent<NGUIExtraButton>().textLab.text = Util._("Explore now");
                            noticePrompt.titleLab.text = Util._("Lack of ruin token");
                        }
                    }
                    else
                    {
                        var id = mtrlConfInfo.traceParam;
                        // Sends a ShopBuyGoodsRequest for the traced goods code. The result comes
                        // back through onShopBuyGoodsResponse.
                        Action buyItemAct = () =>
                            {
                                var req = new ShopBuyGoodsRequest();
                                req.GoodsCode = id;
                                Util.gameMan.msgMan.send((byte)req.MajorId, (int)req.MinorId, req, ThriftSerializerPool.getInstance().getSerializer<ShopBuyGoodsRequest>());
                            };

                        if (popupBuyDialouge)
                        {
                            Util.nguiExtraMan.uiNotice.showPrompt(string.Format(Util._("Immediately get {0}? Just {1} honor!"),invBase.name, invShopInfo.price), false, true, Color.clear, Color.clear, (userData) => 
                            {
                                buyItemAct();
                            });
                        }
                        else
                        {
                            buyItemAct();
                        }
                    }
                    break;
                #endregion
            }
        }
        else
        {
            MOLStorage.onBtnInventoryClicked(sender);
        }
    }

    /// <summary>
    /// Validates before sending. The checks are, in order: an in-flight synthesis, no result shown,
    /// no formula, too little silver (prompting only if no notice prompt is already open), bag
    /// space, and an empty slot 0.
    /// </summary>
    public void onBtnSynthesisClicked(NGUIExtraControl sender)
    {
        if (Util.gameMan.isDoing(GameMan.DoingThing.INVENTORY_SYNTHESIS))
        {
            return;
        }
        if (null == equipBtn.UserData)
        {
            return;
        }
        if (null == targetFormulaInfo)
        {
            return;
        }
        if (Util.gameMan.tokens.values[(int)MOLTokens.TokenType.SILVER_COIN] < targetFormulaInfo.price)
        {
            if (Util.nguiExtraMan.uiNotice.rootTr.GetComponentInChildren<NGUIExtraNoticePrompt>() == null)
            {
                Util.gameMan.tokens.onNoMoreSilverCoins();
            }
            return;
        }

        var formula = Util.confMan.invFormulaConf.getInfoById(targetFormulaInfo.id);
        var equip = Util.confMan.invBaseConf.getInfoById(formula.finalInvCode);

        if (equip.maxOfStack <= 1)
        {
            // Each non-stackable result takes its own bag slot. For example, 28 used slots, a
            // capacity of 30 and a quantity of 3 give 31 > 30, so the request is blocked.
            if (Util.gameMan.storage.getInventories(MOLStorage.SlotType.BAG).Count + numberControllerPanel.value > Util.gameMan.storage.capacities[(int)MOLStorage.SlotType.BAG])
            {
                Util.gameMan.storage.onOperationNoMoreBagCapacity();
                return;
            }
        }
        else 
        {
            //计算需要占用背包格子数量
            int count = 1;
            if (numberControllerPanel.value > equip.maxOfStack)
            {
                // Stackable results need ceil(quantity / maxOfStack) slots. For example, a
                // quantity of 25 with a stack size of 10 needs 3, and any quantity up to the stack
                // size needs 1.
                count = (int)Mathf.Ceil((float)numberControllerPanel.value / (float)equip.maxOfStack);
            }
            //如果不能合成，提示用户
            if (Util.gameMan.storage.getInventories(MOLStorage.SlotType.BAG).Count + count > Util.gameMan.storage.capacities[(int)MOLStorage.SlotType.BAG])
            {
                Util.gameMan.storage.onOperationNoMoreBagCapacity();
                return;
            }
        }
        // Slot 0's icon must be active. For exclusive results this means an owned item has been
        // placed, since the placeholder slot has its content hidden.
        if (!btnMaterialArr[0].contentSpr.cachedGameObject.activeInHierarchy)
        {
            Util.nguiExtraMan.uiNotice.showNotice(Util._("Please insert the corresponding basic equipment"), Color.clear, Color.clear);
            return;
        }
        Action synthesisAct = () =>
            {
                //合成所需的物品数量
                InventorySynthesisRequest req = new InventorySynthesisRequest();
                req.FormulaCode = targetFormulaInfo.id;

                // 优先合成背包里的装备
                var inventoryInfo = btnMaterialArr[0].UserData as InventoryInfo;
                // When an owned item sits in slot 0, its Id is sent as a material, followed by the
                // first inventory from any slot whose base id matches slot 1's UserData.
                if (inventoryInfo != null)
                {
                    req.Materials = new List<PID>();
                    req.Materials.Add(inventoryInfo.Id);

                    var bagInventoryInfo = OtherExMethod.findInventorysFromAllSlots(Util.gameMan.storage, mf => mf.toInvBaseInfo().id == (int)btnMaterialArr[1].UserData).FirstOrDefault();
                    if (bagInventoryInfo != null)
                    {
                        req.Materials.Add(bagInventoryInfo.Id);
                    }
                }
                req.Count = numberControllerPanel.value;

                Util.gameMan.msgMan.send((byte)req.MajorId, (int)req.MinorId, req, ThriftSerializerPool.getInstance().getSerializer<InventorySynthesisRequest>());

                if (null != this.synthesisActCallback)
                {
                    this.synthesisActCallback();
                }

                // The waiting flag is set only together with disabling the button.
                // onInventorySynthesisResponse clears the flag and re-enables the button.
                if (this.synthesisBtn.Enable)
                {
                    this.synthesisBtn.Enable = false;
                    this.isWaitSynthesisResponse = true;
                }
                // Marks the synthesis as in progress for 5 seconds. The isDoing check at the top
                // of this method consults that mark.
                Util.gameMan.setDoing(GameMan.DoingThing.INVENTORY_SYNTHESIS, 5.0f);
            };

        // Placing improved equipment (Star above 0) as material first asks for confirmation,
        // quoting MOLStorage.calcStrengthenTotalCost for it.
        if (btnMaterialArr[0].UserData is InventoryInfo && (btnMaterialArr[0].UserData as InventoryInfo).Star > 0)
        {
            var ul = btnMaterialArr[0].UserData as InventoryInfo;
            int Cost = MOLStorage.calcStrengthenTotalCost(ul);
            Util.nguiExtraMan.uiNotice.showPrompt(string.Format(Util._("You have improved equipment, to as {0} synthetic materials?"), Cost), false, true, Color.clear, Color.clear, userData => { synthesisAct(); });
        }
        else
        {
            synthesisAct();
        }
    }

    void onBtnCloseClicked(NGUIExtraControl sender)
    {
        Util.nguiExtraMan.destroyWidget(this);
    }

    void onBtnAreaClicked(NGUIExtraControl sender)
    {
        exclusiveEquipBagGO.SetActive(false);
    }

    void onBtnBagPopupClicked(NGUIExtraControl sender)
    {
        var inv = sender.UserData as InventoryInfo;
        this.refreshMaterialsForPutEquip(inv);
    }

    protected override void terminate()
    {
        // Handlers are removed before the base teardown.
        unregisterNetworkMessage();
        base.terminate();
    }

    private void registerNetworkMessage()
    {
        // Both responses arrive under the MOL major id and are deserialized with the matching
        // Thrift serializer before the handler runs.
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.SHOP_BUY_GOODS_RES, this.onShopBuyGoodsResponse, ThriftSerializerPool.getInstance().getSerializer<ShopBuyGoodsResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_SYNTHESIS_RES, this.onInventorySynthesisResponse, ThriftSerializerPool.getInstance().getSerializer<InventorySynthesisResponse>().deserialize);
    }

    private void unregisterNetworkMessage()
    {
        // Unregistering is skipped when the game manager or its message manager is already gone.
        if (Util.gameMan == null || Util.gameMan.msgMan == null)
        {
            return;
        }
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.SHOP_BUY_GOODS_RES, this.onShopBuyGoodsResponse, ThriftSerializerPool.getInstance().getSerializer<ShopBuyGoodsResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_SYNTHESIS_RES, this.onInventorySynthesisResponse, ThriftSerializerPool.getInstance().getSerializer<InventorySynthesisResponse>().deserialize, true);
    }

    /// <summary>
    /// Returns false without refreshing when no formula is shown or the purchase failed. Otherwise
    /// it refreshes the whole view from the current formula and returns true.
    /// </summary>
    bool onShopBuyGoodsResponse(byte majorId, int minorId, object msg)
    {
        if (null == targetFormulaInfo)
        {
            return false;
        }
        var response = msg as ShopBuyGoodsResponse;
        if (response.ErrorCode != ShopBuyGoodsErrorCode.OK)
        {
            return false;
        }
        var shopInfo = Util.confMan.invShopConf.getInfoById(response.GoodsInfo.GoodsCode);
        // When the purchase matches the material remembered by openBag, the player is offered a
        // switch to the formula whose first material is that item. jumpSynthesisFormula is cleared
        // only when that prompt's callback runs.
        if (shopInfo.invCode == jumpSynthesisFormula)
        {
            Util.nguiExtraMan.uiNotice.showPrompt(string.Format(Util._("Whether the goods to synthesis {0}"), Util.confMan.invBaseConf.getInfoById(jumpSynthesisFormula).name), false, true, Color.clear, Color.clear, (userData) =>
                {
                    var invFormula = Util.confMan.invFormulaConf.getUniqueIdMap().Values.FirstOrDefault(m => m.mtrlInvCode1 == jumpSynthesisFormula);
                    if (invFormula != null)
                    {
                        refreshTargetFormula(invFormula);
                    }
                    jumpSynthesisFormula = 0;
                });
        }

        refreshMaterials(targetFormulaInfo);
        this.refreshEquipment(Util.confMan.invBaseConf.getInfoById(targetFormulaInfo.finalInvCode));
        this.refreshSynthesisNumberController(targetFormulaInfo);

        if (MOLStorage.isExclusiveEquip(targetFormulaInfo.finalInvCode))
        {
            // For exclusive results, the bag list is rebuilt in refresh-only mode, which skips the
            // purchase prompt when the list is empty.
            this.openBag(null, targetFormulaInfo.finalInvCode, true);
        }

        if (this.synthesisRefreshCallback != null)
        {
            this.synthesisRefreshCallback();
        }
        return true;
    }

    /// <summary>
    /// An inactive module just clears the waiting flag and returns false. Otherwise the button
    /// state is restored and the view is refreshed from the current formula.
    /// </summary>
    bool onInventorySynthesisResponse(byte majorId, int minorId, object msg)
    {
        if (!this.gameObject.activeSelf) { isWaitSynthesisResponse = false; return false; }

        //稍等片刻后再允许合成
        if (gameObject.activeInHierarchy)
        {
            // While visible, re-enabling waits 0.4 seconds. The button comes back only if the
            // quantity is still above zero.
            OtherExMethod.DelayInvoke(this, () =>
            {
                synthesisBtn.Enable = this.numberControllerPanel.value > 0;
                isWaitSynthesisResponse = false;
            }, 0.4f);
        }
        else 
        {
            synthesisBtn.Enable = this.numberControllerPanel.value > 0;
            isWaitSynthesisResponse = false;
        }

        // refreshMaterials handles a null formula itself, so this call is not inside the null
        // check below.
        this.refreshMaterials(targetFormulaInfo);
        if (null != targetFormulaInfo)
        {
            this.refreshEquipment(Util.confMan.invBaseConf.getInfoById(targetFormulaInfo.finalInvCode));
            this.refreshSynthesisNumberController(targetFormulaInfo);
        }

        if (null != targetFormulaInfo && MOLStorage.isExclusiveEquip(targetFormulaInfo.finalInvCode))
        {
            this.openBag(null, targetFormulaInfo.finalInvCode, true);
        }

        if (this.synthesisRefreshCallback != null)
        {
            this.synthesisRefreshCallback();
        }
        return true;
    }
    #endregion
}
