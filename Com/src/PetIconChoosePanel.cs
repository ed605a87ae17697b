/*
 * Shows a foldable strip of pet icon buttons with a background grid of cells behind them.
 * Selection, icon lists, locking and the selected inventory all live in the child
 * ScrollIconSubPanel, and this class forwards to it. The fold state comes from a
 * PullToggleBaseWidget, and this class turns unfold and fold into tweens of the background width,
 * the scroll clip width and the open button. initialize finds the children and starting wires the
 * tweens and culling, so both must run before init or refreshIcons lays out the buttons.
 */
using UnityEngine;
using Fenbemex.ExMethod.Collection;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using System.Collections.Generic;
using System;
using System.Linq;


public sealed class PetIconChoosePanel : NGUIExtraWidget
{
    /// <summary>
    /// This forwards to the sub panel's selection-change event, the same one onSelectChange uses,
    /// so a handler fires when the selection changes, not on every raw click.
    /// </summary>
    public event NGUIExtraControl.ClickCallback onClickBtnCallback
    {
        add { this.scrollIconSubPanel.onSelectChange += value; }
        remove { this.scrollIconSubPanel.onSelectChange -= value; }
    }

    /// <summary>
    /// The handler is added to or removed from each button in the list at the moment of
    /// subscribing, so buttons created later by a refresh don't carry it.
    /// </summary>
    public event NGUIExtraControl.DropCallback onDropBtnCallback
    {
        add
        {
            for (int i = 0; i < this.scrollIconSubPanel.iconBtnList.Count; i++)
            {
                this.scrollIconSubPanel.iconBtnList[i].dropCallbacks.Add(value);
            }
        }
        remove
        {
            for (int i = 0; i < this.scrollIconSubPanel.iconBtnList.Count; i++)
            {
                this.scrollIconSubPanel.iconBtnList[i].dropCallbacks.Remove(value);
            }
        }
    }

    /// <summary>
    /// Like the drop event, this binds only to the buttons present when it is subscribed or
    /// unsubscribed.
    /// </summary>
    public event NGUIExtraControl.DragCallback onDragBtnCallback
    {
        add
        {
            for (int i = 0; i < this.scrollIconSubPanel.iconBtnList.Count; i++)
            {
                this.scrollIconSubPanel.iconBtnList[i].dragCallbacks.Add(value);
            }
        }
        remove
        {
            for (int i = 0; i < this.scrollIconSubPanel.iconBtnList.Count; i++)
            {
                this.scrollIconSubPanel.iconBtnList[i].dragCallbacks.Remove(value);
            }
        }
    }

    public event NGUIExtraControl.ClickCallback onSelectChange
    {
        add { this.scrollIconSubPanel.onSelectChange += value; }
        remove { this.scrollIconSubPanel.onSelectChange -= value; }
    }

    public bool LockHeroToggle
    {
        set { this.scrollIconSubPanel.lockHeroToggle = value; }
        get { return this.scrollIconSubPanel.lockHeroToggle; }
    }

    public IList<NGUIExtraIconButton> iconBtnList
    {
        get { return this.scrollIconSubPanel.iconBtnList; }
    }

    public GameObject iconBgTemplate;
    public UIPanel scrollPanel;
    public UIScrollView scrollView;
    public GameObject maskBoard;

    private UISprite bgBoard;
    private NGUIExtraButton openBtn;
    private PullToggleBaseWidget pullToggleWidget;

    private ScrollIconSubPanel scrollIconSubPanel;

    public InventoryInfo currSelectedInv
    {
        get { return this.scrollIconSubPanel.CurrSelectedInv; }
        set { this.scrollIconSubPanel.CurrSelectedInv = value; }
    }

    /// <summary>
    /// These hold the layout as it was when starting ran; the fold tween reads them to return to
    /// the closed layout.
    /// </summary>
    private Vector3 bottomTipOriValue;

    private Vector3 openBtnOriValue;
    private Vector4 uiPanelOriValue;
    private int bgWidthOriValue;

    /// <summary>
    /// This is the pool of background cells cloned from iconBgTemplate; btnListRefresh rebuilds it
    /// and iconBgScrollCull updates it.
    /// </summary>
    private InstantiateList<Transform> iconBgList;

    private RangeCull<Transform> iconBgScrollCull;
    private RangeCull<NGUIExtraIconButton> iconScrollCull;

    /// <summary>
    /// Icon spacing is 102 across and -123 down, so rows grow toward negative y.
    /// </summary>
    private int ICON_WIDTH_SPACING = 102;
    private int ICON_HEIGHT_SPACING = -123;
    /// <summary>
    /// These are the end values the unfold tween moves to; fold returns to the captured originals
    /// instead.
    /// </summary>
    private float ANI_BTN_X_END_VALUE = -10f;
    private float ANI_UIPANEL_REGION_W_END_VALUE = 780f;
    private int ANI_BG_VALUE_END_VALUE = 438;
    private float ANI_TIME = 0.5f;
    /// <summary>
    /// This is the number of rows in the fixed formation block; btnListRefresh derives its 5, 15
    /// and 20 button counts from it.
    /// </summary>
    private int LEFT_PET_ICON_NUM = 5;

    public bool isUnFoldState{
        get{ return this.pullToggleWidget.isUnfoldState; }
    }

    public bool isAniPlaying{
        get{ return this.pullToggleWidget.isAniPlaying; }
    }

    /// <summary>
    /// setup runs before init so the sub panel has its formation type before it fills its icons;
    /// buttons are then laid out again.
    /// </summary>
    public void init(int formationType = 0)
    {
        if (this.scrollIconSubPanel != null)
        {
            this.scrollIconSubPanel.setup(formationType);
            this.scrollIconSubPanel.init(this.scrollView, null, false, true);
        }
        this.btnListRefresh();
    }

    public void resetScrollPosition()
    {
        this.scrollIconSubPanel.resetScrollPosition();
    }

    public void resetToDefaultSelected(bool detectionLockHero = true, bool selectChangeNotify = true)
    {
        this.scrollIconSubPanel.resetToDefaultSelected(detectionLockHero, selectChangeNotify);
    }

    /// <summary>
    /// The sub panel rebuilds its icons first, so btnListRefresh positions the new button set
    /// before the pet info is refreshed.
    /// </summary>
    public void refreshIcons(InventoryInfo currSelectedNewInv = null, bool isDelNewInv = false, bool isDelPet = false)
    {
        this.scrollIconSubPanel.refreshIconList(currSelectedNewInv, isDelNewInv, false, isDelPet);
        this.btnListRefresh();
        this.scrollIconSubPanel.refreshPetInfo();
    }

    public void select(InventoryInfo inv, bool triggerNotify = true, bool triggerSelect = false)
    {
        this.scrollIconSubPanel.select(inv, triggerNotify, triggerSelect);
    }

    public void unfold(bool toggle){
        this.pullToggleWidget.unfold (toggle);
    }

    /// <summary>
    /// A reference assigned in the inspector is kept; only null ones are looked up by child name.
    /// openBtn and pullToggleWidget share "btn_open", and scrollView and scrollPanel share
    /// "scroll_view".
    /// </summary>
    protected override void initialize()
    {
        base.initialize();
        if (this.iconBgTemplate == null)
        {
            this.iconBgTemplate = MoeOfLegends.Util.getChildBone(this.CachedTr, "icon_bg_template", 0).gameObject;
        }
        // The template stays hidden so only the cloned cells show.
        this.iconBgTemplate.SetActive(false);
        if (this.bgBoard == null)
        {
            this.bgBoard = this.getChildControl<UISprite>("spr_bg1");
        }
        if (this.scrollView == null)
        {
            this.scrollView = this.getChildControl<UIScrollView>("scroll_view");
        }
        if (this.scrollPanel == null)
        {
            this.scrollPanel = this.getChildControl<UIPanel>("scroll_view");
        }
        if (this.openBtn == null)
        {
            this.openBtn = this.getChildControl<NGUIExtraButton>("btn_open");
        }
        if (this.scrollIconSubPanel == null)
        {
            this.scrollIconSubPanel = this.getChildControl<ScrollIconSubPanel>("panel_scroll_icon_list");
        }
        if (this.pullToggleWidget == null) {
            this.pullToggleWidget = this.getChildControl<PullToggleBaseWidget> ("btn_open");
        }

        this.iconBgList = new InstantiateList<Transform>(this.iconBgTemplate.transform, -1);
    }

    protected override void starting()
    {
        base.starting();

        // The 0.5 second toggle time matches ANI_TIME and the literal 0.5f tween durations below.
        this.pullToggleWidget.setup (0.5f);
        this.pullToggleWidget.onUnFoldCallback += delegate {
            {
                if (this.maskBoard != null)
                    this.maskBoard.SetActive(true);
                // The width, clip and button tweens start together, and the button flips to a -1 x
                // scale only after its move completes.
                GoHelper.to(this, this.bgBoard, this.ANI_TIME, new GoTweenConfig().intProp("width", ANI_BG_VALUE_END_VALUE, false).setEaseType(GoEaseType.BackInOut));
                var clip = this.scrollPanel.baseClipRegion;
                GoHelper.to(this, this.scrollPanel, 0.5f, new GoTweenConfig().vector4Prop("baseClipRegion", new Vector4(clip.x, clip.y, ANI_UIPANEL_REGION_W_END_VALUE, clip.w), false).setEaseType(GoEaseType.BackInOut));
                GoHelper.to(this, this.openBtn.transform, this.ANI_TIME, new GoTweenConfig().localPosition(this.openBtn.transform.localPosition.Set().SetX(ANI_BTN_X_END_VALUE), false).setEaseType(GoEaseType.BackInOut).onComplete(delegate(AbstractGoTween tween)
                    {
					GoHelper.to(this, this.openBtn.transform, 0.5f, new GoTweenConfig().scale(new Vector3(-1, 1, 1), false).setEaseType(GoEaseType.BackInOut));
                }));
            }
        };

        // The fold callback mirrors the unfold one, tweening back to the values captured at the
        // end of starting and restoring unit scale after the move.
        this.pullToggleWidget.onFoldCallback += delegate {
			if (this.maskBoard != null)
				this.maskBoard.SetActive(false);
            GoHelper.to(this, this.bgBoard, this.ANI_TIME, new GoTweenConfig().intProp("width", this.bgWidthOriValue, false).setEaseType(GoEaseType.BackInOut));
            GoHelper.to(this, this.scrollPanel, 0.5f, new GoTweenConfig().vector4Prop("baseClipRegion", uiPanelOriValue, false).setEaseType(GoEaseType.BackInOut));
            GoHelper.to(this, this.openBtn.transform, this.ANI_TIME, new GoTweenConfig().localPosition(this.openBtnOriValue, false).setEaseType(GoEaseType.BackInOut).onComplete(delegate(AbstractGoTween tween)
                {
            GoHelper.to(this, this.openBtn.transform, 0.5f, new GoTweenConfig().scale(Vector3.one, false).setEaseType(GoEaseType.BackInOut));
            }));
        };

        
        int LEFT = 1;
        // The culls get the scroll view's local position through this delegate, so each Update
        // reads the current scroll offset.
        Func<Vector3> GOTWEEN_TRANSFORM = () => { return this.scrollView.transform.localPosition; };
        float LIMIT_EDGE = 400f;
        this.iconScrollCull = new RangeCull<NGUIExtraIconButton>(this.scrollIconSubPanel.iconBtnList, LEFT, GOTWEEN_TRANSFORM, LIMIT_EDGE);//遍历canvas上全部的button
        this.iconBgScrollCull = new RangeCull<Transform>(this.iconBgList, LEFT, GOTWEEN_TRANSFORM, LIMIT_EDGE);//遍历canvas上全部bg

        // These originals are read once here and not read again in this file; they are what fold
        // restores.
        this.openBtnOriValue = this.openBtn.transform.localPosition;
        this.uiPanelOriValue = this.scrollPanel.baseClipRegion;
        this.bgWidthOriValue = this.bgBoard.width;
    }

    internal override void closing()
    {
        base.closing();
    }

    protected override void terminate()
    {
        base.terminate();
        // The tweens in this class all pass this widget as their owner, which is what dispose is
        // given here.
        GoHelper.dispose(this);
    }

    internal override void pushing(bool isIn, float delay)
    {
        base.pushing(isIn, delay);
    }

    internal override void popping(bool isIn, float delay)
    {
        base.popping(isIn, delay);
    }

    internal override void fixedUpdate()
    {
        base.fixedUpdate();
        // Both culls are updated on each fixed step so buttons and background cells follow the
        // scroll position.
        this.iconBgScrollCull.Update();
        this.iconScrollCull.Update();
    }

    private void btnListRefresh()
    {
        InstantiateList<NGUIExtraIconButton> iconBtnList = this.scrollIconSubPanel.iconBtnList;
        // With 30 buttons: leftPetNum is 5 and rightPetNum is 15. Buttons 0 to 4 go in one column
        // at (1,1), buttons 5 to 19 go in a 3-wide block starting at x 102, and buttons 20 to 29
        // go in a 4-wide grid starting at y 5 × -123 = -615.
        int leftPetNum = Math.Min(LEFT_PET_ICON_NUM, iconBtnList.Count);
        int rightPetNum = Math.Min(LEFT_PET_ICON_NUM * 3, iconBtnList.Count);

        Vector2 RIGHT_FORMATION = new Vector2(ICON_WIDTH_SPACING, 1);
        Vector2 ROW_2_FORMATION = new Vector2(0, leftPetNum * ICON_HEIGHT_SPACING);

        //五个阵型位置
        iconBtnList.Take(leftPetNum).PositionGridVSort(new Vector2(1, 1), ICON_WIDTH_SPACING, ICON_HEIGHT_SPACING, 1);
        iconBtnList.Skip(leftPetNum).Take(rightPetNum).PositionGridVSort(RIGHT_FORMATION, ICON_WIDTH_SPACING, ICON_HEIGHT_SPACING, 3);
        // With fewer than 5 buttons leftPetNum equals the count, so this test fails and only the
        // first block is placed.
        if(iconBtnList.Count>leftPetNum*4)
            iconBtnList.Skip(leftPetNum*4).PositionGridVSort(ROW_2_FORMATION, ICON_WIDTH_SPACING, ICON_HEIGHT_SPACING, 4);//第二行
        //背景格子
        this.iconBgList.BeginCreateBlock();
        // The cell count is the button count rounded up to a full row of 4, with a minimum of 20.
        // For example, 30 buttons give 8 × 4 = 32 cells, and 6 buttons give 20.
        int requireIconBgNum = Math.Max((int)Math.Ceiling(iconBtnList.Count / (((float)4))) * 4,LEFT_PET_ICON_NUM * 4);
        for (int i = 0; i < requireIconBgNum; i++)
        {
            this.iconBgList.Create();
        }
        // The cells use the same spacing and (1,1) start in a 4-wide grid, so they line up under
        // the 1 + 3 formation and the 4-wide rows.
        this.iconBgList.PositionGridVSort(new Vector2(1, 1), ICON_WIDTH_SPACING, ICON_HEIGHT_SPACING, 4);
    }
}
