/*
 * Shows the inventory bag as a grid of icon buttons with a fixed number of columns and fills the
 * grid a slot at a time. refresh stores the item list and its options in refreshArgPack and starts
 * the WaterFallLoaderWidget; the loader then pulls createInvItems through IWaterFallCreater and
 * advances it, so the work is spread out. setup must run before refresh, because it creates
 * invBtnList and scrollCull, which most methods use. Clicking a filled slot opens a tooltip, and
 * for equipment with a compareId it also opens tooltips for the items already worn. Network
 * messages are registered in initialize and removed in terminate; move, sell and use responses
 * clear the highlight, and a capacity notice refreshes the grid without moving the scroll view.
 */
using System;
using System.Collections.Generic;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Fenbemex.ExMethod.Collection;
using Fenbemex.ExMethod.IOSSafeLinq;
using UnityEngine;
using U = MoeOfLegends.Util;

public sealed class BagSubPanel : NGUIExtraSubWidget, IWaterFallCreater
{
    /// <summary>
    /// Keeps the arguments of the latest refresh so that getCreateEnumerator, which the loader
    /// calls later, builds the slots with them; max is already rounded up to a whole number of
    /// rows.
    /// </summary>
    public class RefreshBagArgPack
    {
        public NGUIExtraControl.ClickCallback clickCB;
        public bool isFilter;
        public int max;
        public InventoryInfo currSelected;
        public bool displayUnavailable;

        public RefreshBagArgPack(NGUIExtraControl.ClickCallback clickCB, bool isFilter, int max, InventoryInfo currSelected, bool displayUnavailable)
        {
            this.clickCB = clickCB;
            this.isFilter = isFilter;
            this.max = max;
            this.currSelected = currSelected;
            this.displayUnavailable = displayUnavailable;
        }
    }

    public NGUIExtraIconButton invBtnTemplate;
    public InstantiateList<NGUIExtraIconButton> invBtnList;
    public RangeCull<NGUIExtraIconButton> scrollCull;
    public WaterFallLoaderWidget waterFallLoaderWidget;
    public UISprite sprLabBackground;

    /// <summary>
    /// Spacing of one grid cell in local units; used for slot positions, for the loading button's
    /// position and for its width.
    /// </summary>
    public int offsetX = 107;
    public int offsetY = 102;
    /// <summary>
    /// When null, clicks go to MOLStorage's default handler; when set, clicks show the Equip
    /// tooltip and the comparison tooltips for this id.
    /// </summary>
    public PID compareId;
    public Transform bagScrollPointTfm;
    private RefreshBagArgPack refreshArgPack;

    #region private 成员

    /// <summary>
    /// Set by setup or resetColNumber; the layout divides by it (i / cols, max / cols), so it must
    /// be at least 1.
    /// </summary>
    private int cols;
    private Action onInventoryMovePri;
    /// <summary>
    /// The list passed to the last refresh; the parameterless refresh and the capacity notice reuse
    /// it.
    /// </summary>
    private List<InventoryInfo> invs;
    #endregion

    #region public 成员

    /// <summary>
    /// The add accessor skips a delegate that already sits in the invocation list, so subscribing
    /// the same handler twice still fires it once per move. A multicast value never equals a single
    /// entry, so it is always added.
    /// </summary>
    public event Action onInventoryMove
    {
        add
        {
            if (onInventoryMovePri != null)
            {
                foreach (Delegate i in onInventoryMovePri.GetInvocationList())
                {
                    if (i == (Delegate)value)
                    {
                        return;
                    }
                }
            }

            onInventoryMovePri += value;
        }
        remove
        {
            onInventoryMovePri -= value;
        }
    }

    /// <summary>
    /// Puts the loading button one row below the last used row, centered across the columns. For
    /// cols 4: x = (2 - 0.5) * 107 = 160.5. For 10 used buttons: rows = ceil(10/4) = 3, so y = -3 *
    /// 102 + (102 - collider height) / 2. With no buttons used, rows stays 1.
    /// </summary>
    Vector3 IWaterFallCreater.loadingMoreBtnPosition
    {
        get
        {
            BoxCollider collider = waterFallLoaderWidget.loadingMoreBtn.collider as BoxCollider;
            return new Vector3
            (
                (float)(cols / 2f - 0.5f) * offsetX,
                -Math.Max(Mathf.CeilToInt((float)invBtnList.usedCount / (float)cols), 1) * offsetY + (offsetY - collider.size.y) / 2,
                0
            );
        }
    }

    IEnumerator<bool> IWaterFallCreater.getCreateEnumerator()
    {
        // Each call builds a new enumerator from the pack stored by the latest refresh.
        return createInvItems(refreshArgPack);
    }

    UIScrollView IWaterFallCreater.bagScrollView
    {
        get
        {
            // Expects the UIScrollView to sit on this panel's direct parent.
            return transform.parent.GetComponent<UIScrollView>();
        }
    }

    Rect IWaterFallCreater.loadingMoreBtnDetectionRect
    {
        get
        {
            // Without a scroll point the rect has zero size; otherwise it is 1000 x 200 and
            // centered on the point's local position.
            if (bagScrollPointTfm == null)
            {
                return new Rect(0, 0, 0, 0);
            }
            else
            {
                return new Rect
                (
                    bagScrollPointTfm.localPosition.x - 500,
                    bagScrollPointTfm.localPosition.y - 100,
                    1000,
                    200
                );
            }
        }
    }

    Vector2 IWaterFallCreater.loadingMoreBtnWH
    {
        get
        {
            // Spans every column; the height is fixed at 40.
            return new Vector2(offsetX * cols, 40);
        }
    }

    public void setCompareId(PID compareId)
    {
        this.compareId = compareId;
    }

    public void hideHighlightFrame()
    {
        // Clears every pooled button, including those past usedCount.
        invBtnList.ForEach(b =>
        {
            b.GetComponent<UIToggle>().SetValueEx(false);
        });
    }

    /// <summary>
    /// Calling this again replaces the pool and the cull, so the buttons created earlier are no
    /// longer in invBtnList. The cull's position lambda returns the parent's local position raised
    /// by 300.
    /// </summary>
    public void setup(int cols = 4, int minimumCapacity = -1, PID compareId = null, Transform bagScrollPointTfm = null)
    {
        this.cols = cols;
        this.compareId = compareId;
        this.bagScrollPointTfm = bagScrollPointTfm;
        invBtnList = new InstantiateList<NGUIExtraIconButton>(invBtnTemplate, minimumCapacity);
        scrollCull = new RangeCull<NGUIExtraIconButton>
        (
            invBtnList,
            1,
            () => { return transform.parent.localPosition + new Vector3(0, 300, 0); },
            400
        );
    }

    public void resetColNumber(int cols)
    {
        // Only stores the value; the layout changes on the next refresh.
        this.cols = cols;
    }

    /// <summary>
    /// Every button gets onBtnInventoryClicked as its only callback, which drops a clickCB given to
    /// refresh and the buy-capacity callback on locked slots.
    /// </summary>
    public void resetInvBtnClickCallback(PID compareId = null)
    {
        setCompareId(compareId);
        for (int i = 0; i < invBtnList.Count; ++i)
        {
            invBtnList[i].clickCallbacks.Clear();
            invBtnList[i].clickCallbacks.Add(onBtnInventoryClicked);
        }
    }

    /// <summary>
    /// Does nothing until a list has been passed once, since refresh returns on a null list. It
    /// passes a null clickCB, so the buttons use onBtnInventoryClicked.
    /// </summary>
    public void refresh(bool isFilter = false)
    {
        this.refresh(invs, null, isFilter);
    }

    public void refresh(List<InventoryInfo> invs, NGUIExtraControl.ClickCallback clickCB = null, bool isFilter = false, bool resetScrollView = true, int minLineNum = -1, InventoryInfo currSelectPet = null, bool displayUnavailable = false)
    {
        if (invs == null)
        {
            return;
        }

        // The body runs through OtherExMethod.TimeLock with 0.3f and is not called inline.
        OtherExMethod.TimeLock(this, () =>
        {
            // Each loader group is seven rows, e.g. 28 buttons for 4 columns.
            waterFallLoaderWidget.perGroupCreaterCount = cols * 7;
            // Without filtering, the grid is sized to the inventory maximum rather than the item
            // count, so empty and locked slots appear. It is then rounded up to whole rows: 10
            // items with cols 4 gives ceil(2.5) * 4 = 12. With minLineNum 5 this becomes max(20,
            // 12) = 20.
            int max = isFilter ? invs.Count : MOLStorage.MAX_VALUE[(int)MOLStorage.SlotType.INVENTORY];
            max = (int)Math.Ceiling(max / (float)cols) * cols;
            if (minLineNum != -1)
            {
                max = Math.Max(minLineNum * cols, max);
            }

            this.invs = invs;
            // The selected button is found before the rebuild, because createInvItems resets every
            // pooled button. The old selection is remembered by its UserData.
            scrollCull.HideItemDict.Clear();
            object prevUserData = null;
            NGUIExtraIconButton oldToggle = invBtnList.FirstOrDefault(m => m.GetComponent<UIToggle>().value);
            if (oldToggle != null)
            {
                prevUserData = oldToggle.UserData;
            }
            invBtnList.ForEach(m => scrollCull.HideItemDict.Add(m, false));
            invBtnList.EndCreateBlock();

            refreshArgPack = new RefreshBagArgPack(clickCB, isFilter, max, currSelectPet, displayUnavailable);
            // Hides pooled buttons past usedCount, so the spare slots of a longer earlier grid
            // stay hidden.
            waterFallLoaderWidget.onRefreshOver = () =>
            {
                for (int i = invBtnList.usedCount; i < invBtnList.Count; ++i)
                {
                    invBtnList[i].CachedGo.SetActive(false);
                }
            };
            // The scroll view is reset once the first group is built, and only when
            // resetScrollView is true.
            waterFallLoaderWidget.onFirstloadGroupFinish = () =>
            {
                if (resetScrollView)
                {
                    transform.parent.GetComponent<UIScrollView>().ResetPosition();
                }
            };

            // start(max) rebuilds from the top; refresh() is used when the scroll position should
            // stay, as after a capacity notice.
            if (resetScrollView)
            {
                waterFallLoaderWidget.start(max);
            }
            else
            {
                waterFallLoaderWidget.refresh();
            }

            // Selects the button whose item Id matches the previous selection. Any exception is
            // swallowed, which leaves nothing selected.
            if (prevUserData != null && prevUserData is InventoryInfo)
            {
                InventoryInfo currInv = prevUserData as InventoryInfo;
                try
                {
                    NGUIExtraIconButton newToggle = invBtnList
                        .Where(m => m != null && m.UserData != null && m.UserData is InventoryInfo)
                        .FirstOrDefault(m => (m.UserData as InventoryInfo).Id.Compare(currInv.Id));
                    if (newToggle != null)
                    {
                        newToggle.GetComponent<UIToggle>().value = true;
                    }
                }
                catch
                {

                }
            }
        }, 0.3f);
    }

    /// <summary>
    /// An iterator that the loader advances: each step fills one slot and yields false, and the
    /// last slot yields straight into the final true. Slot i goes to column i mod cols and row i /
    /// cols; with cols 4 and i = 6, the position is (2*107, -1*102) = (214, -102).
    /// </summary>
    private IEnumerator<bool> createInvItems(RefreshBagArgPack createInvItemUserData)
    {
        NGUIExtraControl.ClickCallback clickCB = createInvItemUserData.clickCB;
        bool isFilter = createInvItemUserData.isFilter;
        int max = createInvItemUserData.max;
        InventoryInfo currSelected = createInvItemUserData.currSelected;
        bool displayUnavailable = createInvItemUserData.displayUnavailable;

        // Every pooled button is reset before reuse, so stale icons, data and callbacks from the
        // previous list do not carry over.
        invBtnList.BeginCreateBlock();
        invBtnList.ForEach(m =>
        {
            MOLStorage.resetInventoryButton(m);
        });

        for (int i = 0; i < max; ++i)
        {
            NGUIExtraIconButton btn = invBtnList.Create();
            GameObject requireLvGO = btn.transform.Find("require_lv").gameObject;
            btn.showContent(false);
            btn.transform.localPosition = new Vector3(Mathf.Repeat((float)i, (float)cols) * offsetX, (float)(i / cols) * -offsetY, 0);
            // Records the button's current active state in the cull's map, adding an entry for a
            // button created for the first time.
            if (scrollCull.HideItemDict.ContainsKey(btn))
            {
                scrollCull.HideItemDict[btn] = btn.CachedGo.activeSelf;
            }
            else
            {
                scrollCull.HideItemDict.Add(btn, btn.CachedGo.activeSelf);
            }

            // Slot past the item list. When not filtering and the index is at or past the
            // inventory capacity, the slot is locked: it shows a sprite from the frame atlas, and
            // its UserData is the 1-based slot number (capacity 20, i = 20 gives 21), which the
            // buy-capacity click handler receives.
            if (i >= invs.Count)
            {
                requireLvGO.SetActive(false);
                btn.showFrame(false);
                if (!isFilter && i >= U.gameMan.storage.capacities[(int)MOLStorage.SlotType.INVENTORY])
                {
                    btn.showContent(true);
                    btn.contentSpr.atlas = btn.frameSpr.atlas;
                    btn.contentSpr.spriteName = "ui_spr_suo_xiao";
                    btn.UserData = i + 1;
                    btn.clickCallbacks.Add(MOLStorage.onBtnInventoryClickedForBuyBagCapcity);
                }
            }
            else if (i < invs.Count)
            {
                // Always reached when the first branch is not taken; here i indexes a real item.
                InventoryInfo inv = invs[i];
                InvBaseConf.Info invBaseInfo = inv.toInvBaseInfo();
                btn.showFrame(true);
                btn.showContent(true);

                // Only type 0 (equipment, as noted in refreshUnavailable) shows the required level
                // label.
                if (inv.toInvBaseInfo().type == 0)
                {
                    requireLvGO.SetActive(true);
                    UILabel lab = requireLvGO.transform.FindAllChild<UILabel>("lab_require_lv");
                    lab.text = invBaseInfo.requireLevel.ToString();
                }
                else
                {
                    requireLvGO.SetActive(false);
                }

                // A clickCB passed to refresh replaces the default handler for item slots only.
                MOLStorage.setupInvButton(btn, inv, invBaseInfo, clickCB == null ? onBtnInventoryClicked : clickCB);

                // The icon atlas is loaded only when the sprite name differs, so an unchanged icon
                // is not loaded again. The content sprite and icon name are passed as user data
                // for U.onUISpriteLoaded.
                if (btn.contentSpr.spriteName != invBaseInfo.iconSpriteName)
                {
                    U.resMan.loadResource
                    (
                        "prefabs/icons/" + invBaseInfo.iconFileName,
                        invBaseInfo.iconFileName.Replace(".unity3d", string.Empty),
                        typeof(UIAtlas),
                        0,
                        U.onUISpriteLoaded,
                        new U.UISpriteLoadedUserData(btn.contentSpr, invBaseInfo.iconSpriteName),
                        "Icon"
                    );
                }
            }

            if (displayUnavailable)
            {
                refreshUnavailable(btn, currSelected);
            }

            // 性能相关
            if (i + 1 < max)
            {
                yield return false;
            }
        }

        // Turns off every item button's toggle and turns on the one whose Id matches currSelected,
        // leaving at most the matches selected.
        if (currSelected != null)
        {
            for (int i = 0; i < invBtnList.Count; ++i)
            {
                if (invBtnList[i] == null) continue;
                if (!(invBtnList[i].UserData is InventoryInfo)) continue;
                UIToggle tog = invBtnList[i].GetComponent<UIToggle>();
                InventoryInfo invInfo = invBtnList[i].UserData as InventoryInfo;
                if (tog != null)
                {
                    tog.SetValueEx(false);
                }

                if (invInfo.Id.Compare(currSelected.Id) && tog != null)
                {
                    tog.SetValueEx(true);
                }
            }
        }

        // Same hiding of spare pooled buttons as onRefreshOver, done at the end of the
        // enumeration.
        for (int i = invBtnList.usedCount; i < invBtnList.Count; ++i)
        {
            invBtnList[i].CachedGo.SetActive(false);
        }

        yield return true;
    }

    /// <summary>
    /// Only equipment is checked. If compareId is the player's id, the hero's class and level are
    /// tested; otherwise the pet with that id is found in the PET slot, and its class and pet level
    /// are tested. A class bit mismatch (clazz 2 tests bit value 4 in the mask) disables tooltip
    /// 0's right button with a red message; the level message appears only when the class fits.
    /// </summary>
    public void canEquipDetection(InventoryInfo inv, PID compareId)
    {
        InvBaseConf.Info invBaseInfo = inv.toInvBaseInfo();
        NGUIExtraTooltipItem tooltip0 = U.nguiExtraMan.uiTooltip.tooltips[0];
        if (invBaseInfo.type != 0)
        {
            return;
        }

        if (U.gameMan.player.id.Compare(compareId))
        {
            if ((invBaseInfo.requireClazzMask & (1 << (int)U.gameMan.hero.clazz)) == 0)
            {
                tooltip0.rightBtn.Enable = false;
                tooltip0.rightLab.text = string.Format(U._("[FF0000]Require {0} class[-]"),
                    invBaseInfo.requireClazzMask == 21 ? U._("Physical") : U._("Magical")
                );
            }
            else if (invBaseInfo.requireLevel > U.gameMan.hero.level)
            {
                tooltip0.rightBtn.Enable = false;
                tooltip0.rightLab.text = string.Format(U._("[FF0000]Lv.{0} can equip[-]"), invBaseInfo.requireLevel);
            }
        }
        else
        {
            InventoryInfo pet = U.gameMan.storage.findInventory(MOLStorage.SlotType.PET, m => { return m.Id.Compare(compareId); });
            int clazz = U.confMan.mobHeroConf.getInfoById(pet.InvCode).clazz;
            if ((invBaseInfo.requireClazzMask & (1 << clazz)) == 0)
            {
                tooltip0.rightBtn.Enable = false;
                tooltip0.rightLab.text = string.Format(U._("[FF0000]Require {0} class[-]"),
                    invBaseInfo.requireClazzMask == 21 ? U._("Physical") : U._("Magical")
                );
            }
            else if (invBaseInfo.requireLevel > MOLStorage.getPetLevel(pet.InvCode))
            {
                tooltip0.rightBtn.Enable = false;
                tooltip0.rightLab.text = string.Format(U._("[FF0000]Lv.{0} can equip[-]"), invBaseInfo.requireLevel);
            }
        }
    }

    /// <summary>
    /// Applies refreshUnavailable to every pooled button against the given selection.
    /// </summary>
    public void refreshUnavailableInventories(InventoryInfo currSelection)
    {
        foreach (NGUIExtraIconButton btn in invBtnList)
        {
            refreshUnavailable(btn, currSelection);
        }
    }

    public void refreshUnavailableInventoriesToDefault()
    {
        foreach (NGUIExtraIconButton btn in invBtnList)
        {
            // Turns off each button's spr_unavailable child.
            btn.transform.FindAllChild<UISprite>("spr_unavailable").cachedGameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Marks a slot when its item fails the class or level check for the current wearer. Type 6
    /// items are never marked.
    /// </summary>
    public void refreshUnavailable(NGUIExtraIconButton btn, InventoryInfo currSelection)
    {
        // Empty and locked slots carry no InventoryInfo, so their overlay is simply turned off.
        if (!(btn.UserData is InventoryInfo))
        {
            btn.overLayers[3].spr.cachedGameObject.SetActive(false);
            return;
        }

        InventoryInfo inv = btn.UserData as InventoryInfo;

        int currClazz = 0;
        int currLv = 0;

        // A null selection means the hero: hero class and level are used. Otherwise the class
        // always comes from the selection's mob hero conf, and the level comes from the pet only
        // for equipment; other items use the hero level.
        if (currSelection == null) // 选择的是正宫
        {
            currClazz = (int)U.gameMan.hero.clazz;
            currLv = U.gameMan.hero.level;
        }
        else
        {
            InvBaseConf.Info invBaseInfo = inv.toInvBaseInfo();
            if (invBaseInfo.type == 0)  // 是装备
            {
                // 取出宠物
                currLv = MOLStorage.getPetLevel(currSelection.InvCode);
            }
            else
            {
                currLv = U.gameMan.hero.level;
            }

            currClazz = U.confMan.mobHeroConf.getInfoById(currSelection.InvCode).clazz;
        }

        bool b0 = (inv.toInvBaseInfo().requireClazzMask & (1 << currClazz)) != 0;
        bool b1 = currLv >= inv.toInvBaseInfo().requireLevel;
        bool b2 = inv.toInvBaseInfo().type == 6;

        // Example: requireLevel 30 with currLv 25 gives b1 false, so the slot is marked unless its
        // type is 6. A marked slot also hides overlay 0.
        bool unavailable = !(b0 && b1) && !b2;
        btn.overLayers[3].spr.cachedGameObject.SetActive(unavailable);
        if (unavailable)
        {
            btn.overLayers[0].spr.cachedGameObject.SetActive(false);
        }
    }
    #endregion

    #region NGUIExtraSubWidget
    /// <summary>
    /// Registers network callbacks, finds the template and loader when they were not assigned, and
    /// links the loader to this panel. The template is hidden so it never appears as a slot.
    /// </summary>
    protected override void initialize()
    {
        base.initialize();
        registerNetworkMessage();

        if (invBtnTemplate == null)
        {
            invBtnTemplate = getChildControl<NGUIExtraIconButton>("btn_inv_template");
        }

        if (waterFallLoaderWidget == null)
        {
            waterFallLoaderWidget = GetComponent<WaterFallLoaderWidget>();
        }

        waterFallLoaderWidget.setup(this);

        invBtnTemplate.CachedGo.SetActive(false);
    }
    #endregion

    #region Unity messages
    /// <summary>
    /// Does nothing before setup. The scroll view is found once, from the ancestors of the first
    /// non-null button; if several ancestors have one, the last one visited wins. Every button is
    /// then tied to that scroll view and its toggle cleared, and the view is reset.
    /// </summary>
    private void OnEnable()
    {
        if (invBtnList == null)
        {
            return;
        }

        UIScrollView targetScrollView = null;
        for (int i = 0; i < invBtnList.Count; ++i)
        {
            if (invBtnList[i] == null)
            {
                continue;
            }

            if (targetScrollView == null)
            {
                invBtnList[i].transform.ParentForEach(m =>
                {
                    UIScrollView sv = m.GetComponent<UIScrollView>();
                    if (sv != null)
                    {
                        targetScrollView = sv;
                    }
                });
            }

            invBtnList[i].GetComponent<UIDragScrollView>().scrollView = targetScrollView;
            UIToggle toggle = invBtnList[i].GetComponent<UIToggle>();
            if (toggle != null)
            {
                toggle.SetValueEx(false);
            }
        }

        if (targetScrollView != null)
        {
            targetScrollView.ResetPosition();
        }
    }

    private void Update()
    {
        // The cull is updated each frame once setup has created it.
        if (scrollCull == null)
        {
            return;
        }

        scrollCull.Update();
    }
    #endregion

    #region NGUI handler
    /// <summary>
    /// Without a compareId, the click goes to MOLStorage's default handler. While any of the first
    /// three tooltips is showing, clicks are ignored, so an open tooltip is not replaced.
    /// </summary>
    public void onBtnInventoryClicked(NGUIExtraControl sender)
    {
        if (compareId == null)
        {
            MOLStorage.onBtnInventoryClicked(sender);
            return;
        }

        if (U.nguiExtraMan.uiTooltip.tooltips[0].CachedGo.activeSelf
            || U.nguiExtraMan.uiTooltip.tooltips[1].CachedGo.activeSelf
            || U.nguiExtraMan.uiTooltip.tooltips[2].CachedGo.activeSelf)
        {
            return;
        }

        NGUIExtraIconButton inventoryButton = sender as NGUIExtraIconButton;
        if (inventoryButton != null)
        {
            InventoryInfo inv = inventoryButton.UserData as InventoryInfo;
            if (inv != null)
            {
                InvBaseConf.Info baseInfo = U.confMan.invBaseConf.getInfoById(inv.InvCode);
                // Equipment gets Equip and Sell; Equip is skipped while a sell is in progress.
                if (baseInfo.type == 0)
                {
                    InvEquipConf.Info equipInfo = U.confMan.invEquipConf.getInfoById(inv.InvCode);

                    MOLStorage.setupInventoryTip
                    (
                        0,
                        inventoryButton.contentSpr.atlas,
                        inventoryButton.contentSpr.spriteName,
                        inv,
                        baseInfo,
                        U._("Equip"),
                        (userData) => { if (!U.gameMan.isDoing(GameMan.DoingThing.INVENTORY_SELL)) MOLStorage.equipInventory(inv, compareId); },
                        null,
                        U._("Sell"),
                        (userData) => { MOLStorage.sellInventory(inv, 1); },
                        null
                    );

                    // The equip check runs through DelayInvoke rather than inline, after tooltip 0
                    // has been filled.
                    OtherExMethod.DelayInvoke(this, () =>
                    {
                        canEquipDetection(inv, compareId);
                    });

                    // Items of the same slot type already worn by compareId, matched on both Time
                    // and ClockSeqAndNode.
                    List<InventoryInfo> invs = U.gameMan.storage.getInventoriesByFilter(
                        (MOLStorage.SlotType)equipInfo.slotType,
                        m => { return m.EquippedId.Time == compareId.Time && m.EquippedId.ClockSeqAndNode == compareId.ClockSeqAndNode; }
                    );

                    // The mouse position is converted to UI units, and room is made for 310 units
                    // per comparison tooltip. Right of 61.8% of the width: with x = 500 and one
                    // worn item, 500 - 310 - 310 = -120, so offset.x = -120. Otherwise: with x =
                    // 200 and one item, 200 - 310 = -110, so offset.x = 110. With no worn items
                    // the offset stays zero.
                    Vector2 mouseUiPos = Input.mousePosition;
                    mouseUiPos *= U.nguiExtraMan.uiRoot.pixelSizeAdjustment;
                    int screenUiWidth = (int)(Screen.width * U.nguiExtraMan.uiRoot.pixelSizeAdjustment);
                    Vector2 offset = Vector2.zero;
                    if (mouseUiPos.x > screenUiWidth * 0.618f)
                    {
                        if ((mouseUiPos.x - 310 - (310) * invs.Count) < 0)
                        {
                            offset.x = mouseUiPos.x - 310 - (310) * invs.Count;
                        }
                    }
                    else
                    {
                        if ((mouseUiPos.x - (310) * invs.Count) < 0)
                        {
                            offset.x = ((310) * invs.Count) - mouseUiPos.x;
                        }
                    }

                    U.nguiExtraMan.uiTooltip.tooltips[0].showWithMouse(offset);

                    // Worn item n uses tooltip n and is placed n tooltip widths to the left of
                    // tooltip 0; the point is converted from world to screen through the tooltip
                    // camera. Its icon is loaded into that tooltip's iconSpr.
                    int toolNo = 1;
                    foreach (InventoryInfo item in invs)
                    {
                        Vector3 tips = U.nguiExtraMan.uiTooltip.tooltips[0].CachedTr.TransformPoint(U.nguiExtraMan.uiTooltip.tooltips[0].size.x * -toolNo, 0, 0);
                        tips = U.nguiExtraMan.uiTooltip.uiCamera.cachedCamera.WorldToScreenPoint(tips);

                        InvBaseConf.Info invBaseInfo = U.confMan.invBaseConf.getInfoById(item.InvCode);

                        MOLStorage.setupInventoryTip
                        (
                            toolNo,
                            null,
                            string.Empty,
                            item,
                            invBaseInfo
                        );
                        U.nguiExtraMan.uiTooltip.tooltips[toolNo].showAtWithoutAutoPose(tips);

                        U.resMan.loadResource
                        (
                            "prefabs/icons/" + invBaseInfo.iconFileName,
                            invBaseInfo.iconFileName.Replace(".unity3d", string.Empty),
                            typeof(UIAtlas),
                            0,
                            U.onUISpriteLoaded,
                            new U.UISpriteLoadedUserData(U.nguiExtraMan.uiTooltip.tooltips[toolNo].iconSpr, invBaseInfo.iconSpriteName),
                            "Icon"
                        );

                        toolNo++;
                    }

                }
                else
                {
                    // Types 3 and 6 get Use and Sell, and Use is skipped while a move is in
                    // progress. Every other type gets only Sell.
                    switch (baseInfo.type)
                    {
                        case 3:
                        case 6:
                            MOLStorage.setupInventoryTip
                            (
                                0,
                                inventoryButton.contentSpr.atlas,
                                inventoryButton.contentSpr.spriteName,
                                inv,
                                baseInfo,
                                U._("Use"),
                                (userData) => { if (!U.gameMan.isDoing(GameMan.DoingThing.INVENTORY_MOVE)) MOLStorage.useInventory(inv); },
                                null,
                                U._("Sell"),
                                (userData) => { if (!U.gameMan.isDoing(GameMan.DoingThing.INVENTORY_SELL)) MOLStorage.sellInventory(inv, 1); },
                                null
                            );
                            break;
                        default:
                            MOLStorage.setupInventoryTip
                            (
                                0,
                                inventoryButton.contentSpr.atlas,
                                inventoryButton.contentSpr.spriteName,
                                inv,
                                baseInfo,
                                U._("Sell"),
                                (userData) => { if (!U.gameMan.isDoing(GameMan.DoingThing.INVENTORY_SELL)) MOLStorage.sellInventory(inv, 1); },
                                null
                            );
                            break;
                    }

                    U.nguiExtraMan.uiTooltip.tooltips[0].showWithMouse();
                }
            }
        }
    }
    #endregion

    #region handler
    /// <summary>
    /// Callbacks are removed before the base teardown.
    /// </summary>
    protected override void terminate()
    {
        unregisterNetworkMessage();
        base.terminate();
    }

    private void registerNetworkMessage()
    {
        MoeOfLegends.Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_CAPACITY_NTF, this.onInventoryCapacityNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<InventoryCapacityNotify>().deserialize);
        MoeOfLegends.Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_MOVE_RES, this.onInventoryMoveResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<InventoryMoveResponse>().deserialize);
        MoeOfLegends.Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_SELL_RES, this.onInventorySellResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<InventorySellResponse>().deserialize);
        MoeOfLegends.Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_USE_RES, this.onInventoryUseResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<InventoryUseResponse>().deserialize);
    }

    private void unregisterNetworkMessage()
    {
        // Skips removal when the game manager or its message manager is already gone.
        if (MoeOfLegends.Util.gameMan == null || MoeOfLegends.Util.gameMan.msgMan == null)
        {
            return;
        }
        MoeOfLegends.Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_CAPACITY_NTF, this.onInventoryCapacityNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<InventoryCapacityNotify>().deserialize, true);
        MoeOfLegends.Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_MOVE_RES, this.onInventoryMoveResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<InventoryMoveResponse>().deserialize, true);
        MoeOfLegends.Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_SELL_RES, this.onInventorySellResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<InventorySellResponse>().deserialize, true);
        MoeOfLegends.Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_USE_RES, this.onInventoryUseResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<InventoryUseResponse>().deserialize, true);
    }

    /// <summary>
    /// Only an entry for the INVENTORY slot triggers a refresh. The refresh reuses the first
    /// button's first callback as clickCB, keeps the scroll position and shows unavailable marks. A
    /// missing or empty capacity list logs an error.
    /// </summary>
    private bool onInventoryCapacityNotify(byte majorId, int minorId, object msg)
    {
        InventoryCapacityNotify notify = msg as InventoryCapacityNotify;
        if (notify != null && notify.Capacities != null && notify.Capacities.Count > 0)
        {
            for (int i = 0, c = notify.Capacities.Count; i < c; i++)
            {
                if (notify.Capacities[i].SlotType == (int)MOLStorage.SlotType.INVENTORY)
                {
                    this.refresh(invs, invBtnList[0].clickCallbacks.Count > 0 ? invBtnList[0].clickCallbacks[0] : null, false, false, -1, null, true);
                    break;
                }
            }
        }
        else
        {
            Debug.LogError("Receive an interrupted InventoryCapacityNotify message.");
        }

        return true;
    }

    /// <summary>
    /// On success, subscribers run before the highlight is cleared; failed moves change nothing
    /// here.
    /// </summary>
    private bool onInventoryMoveResponse(byte majorId, int minorId, object msg)
    {
        InventoryMoveResponse response = msg as InventoryMoveResponse;
        if (response.ErrorCode == InventoryMoveErrorCode.OK)
        {
            if (onInventoryMovePri != null)
            {
                onInventoryMovePri();
            }

            hideHighlightFrame();
        }

        return true;
    }

    private bool onInventorySellResponse(byte majorId, int minorId, object msg)
    {
        InventorySellResponse response = msg as InventorySellResponse;
        if (response.ErrorCode == InventorySellErrorCode.OK)
        {
            hideHighlightFrame();
        }

        return true;
    }

    private bool onInventoryUseResponse(byte majorId, int minorId, object msg)
    {
        InventoryUseResponse response = msg as InventoryUseResponse;
        if (response.ErrorCode == InventoryUseErrorCode.OK)
        {
            hideHighlightFrame();
        }

        return true;
    }
    #endregion
}
