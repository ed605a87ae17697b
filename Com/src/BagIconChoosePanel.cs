/*
 * A pull-out icon strip. When unfolded, the background widens to 438, the scroll panel's clip
 * width grows to 1034, and the open button moves to x = −10 and then flips horizontally. Folding
 * tweens all of these back to values recorded at the end of initialize. onResetDefaultState sets
 * them back without a tween. The toggle widget fires all three callbacks, and they all read the
 * recorded fields.
 */
using MoeOfLegends;
using UnityEngine;

public sealed class BagIconChoosePanel : NGUIExtraWidget
{
	#region	子类控件对象
	//开关按钮
	public UIPanel scrollPanel;
    public UIScrollView scrollView;
    private UISprite bgBoard;
    private NGUIExtraButton openBtn;
    /// <summary>
    /// Found on the same "btn_open" child as openBtn, which is the button that moves.
    /// </summary>
    public PullToggleBaseWidget pullToggleWidget;
    ScrollIconSubPanel scrollIconSubPanel;

    #endregion

    #region 私有变量

    private float ANI_BTN_X_END_VALUE = -10;
	private float ANI_UIPANEL_REGION_W_END_VALUE = 1034;

	/// <summary>
	/// Target width of the background sprite when unfolded. It is tweened through its "width" int
	/// property.
	/// </summary>
	private int ANI_BG_VALUE_END_VALUE = 438;
	private float ANI_TIME = 0.5f;

	private Vector3 bottomTipOriValue;
	private Vector3 openBtnOriValue;
	/// <summary>
	/// The recorded clip region is (x, y, width, height). Only the width part changes when
	/// unfolding.
	/// </summary>
	private Vector4 uiPanelOriValue;
	private int bgWidthOriValue;

    public void init()
    {
     }

    /// <summary>
    /// Forwards to the toggle widget, so initialize must already have set pullToggleWidget.
    /// </summary>
    public void reset()
    {
        this.pullToggleWidget.reset();
    }

    #endregion

    protected override void initialize()
    {
        base.initialize();

        if(this.pullToggleWidget == null)
        {
            this.pullToggleWidget = this.getChildControl<PullToggleBaseWidget>("btn_open");
        }
        if (this.bgBoard == null)
        {
            this.bgBoard = this.getChildControl<UISprite>("spr_bg1");
        }

        if (this.scrollPanel == null)
        {
            this.scrollPanel = this.getChildControl<UIPanel>("null_obj");
        }
        if (this.openBtn == null)
        {
            this.openBtn = this.getChildControl<NGUIExtraButton>("btn_open");
        }

        //l 恢复初始状态
        this.pullToggleWidget.onResetDefaultState = () =>
            {
                // Assigned with = rather than +=, so it replaces any earlier handler. It sets the
                // recorded values directly with no tween, and scale one undoes the flip.
                this.bgBoard.width = this.bgWidthOriValue;
                this.scrollPanel.baseClipRegion = this.uiPanelOriValue;
                this.openBtn.transform.localPosition = this.openBtnOriValue;
                this.openBtn.transform.localScale = Vector3.one;
            };

        //l 面板打开
        this.pullToggleWidget.onUnFoldCallback += () =>
            {
                // The first child of the scroll panel must carry a UIScrollView. A small scroll
                // delta is applied before the tweens start.
                UIScrollView scrollViewer = this.scrollPanel.transform.GetChild(0).GetComponent<UIScrollView>();
                scrollViewer.Scroll(0.01f);

                //背景动画
                GoHelper.to(this, this.bgBoard, ANI_TIME, new GoTweenConfig().intProp("width", ANI_BG_VALUE_END_VALUE).setEaseType(GoEaseType.BackInOut));

                //图标列表
                Vector4 regionValue = this.scrollPanel.baseClipRegion;
                // Only the width is tweened; the centre and height are kept from the current
                // region.
                GoHelper.to(this, this.scrollPanel, ANI_TIME, new GoTweenConfig().vector4Prop("baseClipRegion", new Vector4(regionValue.x, regionValue.y, ANI_UIPANEL_REGION_W_END_VALUE, regionValue.w)).setEaseType(GoEaseType.BackInOut));

                //关闭按钮
                GoHelper.to(this, this.openBtn.transform, ANI_TIME, new GoTweenConfig().localPosition(Vector3ExMothod.Set(this.openBtn.transform.localPosition).SetX(ANI_BTN_X_END_VALUE))
                    .setEaseType(GoEaseType.BackInOut)
                    .onComplete((tween) =>
                    {
                        // The mirror tween starts only after the move completes. A scale of (−1,
                        // 1, 1) flips the button horizontally.
                        GoHelper.to(this, this.openBtn.transform, 0.5f, new GoTweenConfig().scale(new Vector3(-1, 1, 1)).setEaseType(GoEaseType.BackInOut));
                    }));
            };

        //l 面板关闭
        this.pullToggleWidget.onFoldCallback += () =>
            {
                GoHelper.to(this, this.bgBoard, ANI_TIME, new GoTweenConfig().intProp("width", this.bgWidthOriValue).setEaseType(GoEaseType.BackInOut));
                GoHelper.to(this, this.scrollPanel, ANI_TIME, new GoTweenConfig().vector4Prop("baseClipRegion", this.uiPanelOriValue).setEaseType(GoEaseType.BackInOut));
                // Folding moves the button back first, then restores its scale to one, so the flip
                // undoes in the reverse order.
                GoHelper.to(this, this.openBtn.transform, ANI_TIME, new GoTweenConfig().localPosition(this.openBtnOriValue).setEaseType(GoEaseType.BackInOut)
                    .onComplete((tween) =>
                    {
                        GoHelper.to(this, this.openBtn.transform, 0.5f, new GoTweenConfig().scale(Vector3.one).setEaseType(GoEaseType.BackInOut));
                    }));
            };

        // Recorded after the callbacks are attached, but before any of them can run, so the
        // callbacks read the starting layout.
        this.openBtnOriValue = this.openBtn.transform.localPosition;
        this.uiPanelOriValue = this.scrollPanel.baseClipRegion;
        this.bgWidthOriValue = this.bgBoard.width;
        
    }

    protected override void starting()
    {
        base.starting();

        this.pullToggleWidget.setup(1.0f);
    }

    protected override void terminate()
    {
        base.terminate();

        // Disposes the tweens started with this widget as owner, including any still running from
        // a fold or unfold.
        GoHelper.dispose(this);
    }
}
