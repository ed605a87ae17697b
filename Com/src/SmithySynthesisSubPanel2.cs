/*
 * Synthesis sub-panel that links a category list to a formula view. init must run first: it
 * initializes both children, hides the parent's common sub-panel and hooks the left tab. setup
 * then clears the formula view and wires callbacks. A third-level click shows that formula, any
 * other click clears it, and a finished synthesis refreshes the second-level list. Children are
 * located by name only when they were not assigned beforehand.
 */
using System;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

public sealed class SmithySynthesisSubPanel2 : NGUIExtraSubWidget, IDynamicLoadMessage
{
    #region IDynamicLoadMessage

    /// <summary>
    /// Invoked from starting when set, after the base start logic.
    /// </summary>
    public Action startMessageCallback { get; set; }

    #endregion

    #region 公开字段

    public SynthesisCategory synthesisCategory;
    public SynthesisFormula synthesisFormula;
    public SmithyPanel2 smithy;
    #endregion

    #region 方法

    public void init(SmithyPanel2 parent)
    {
        this.smithy = parent;
        synthesisCategory.init();
        synthesisFormula.parentPanel = parent;
        synthesisFormula.init(parent);
        parent.commonSubPanelGObj.SetActive(false);
        synthesisCategory.leftTypeSubTab.onTabChangeE += onLeftTypeSubTabTabChangeE;
    }

    public void setup()
    {
        synthesisCategory.setup();
        // Passing null shows no formula until a third-level entry is clicked.
        synthesisFormula.refreshTargetFormula(null);

        //绑定事件
        synthesisCategory.onClickLv3BtnCallback = (c) =>
        {
            synthesisFormula.refreshTargetFormula(c);
        };

        synthesisCategory.onClickOtherBtnCallback = () =>
        {
            synthesisFormula.refreshTargetFormula(null);
        };

        // After a synthesis the bag has changed, so the category counts are rebuilt. The false
        // argument is passed straight to refreshCategoryLv2List.
        synthesisFormula.synthesisRefreshCallback = () =>
        {
            //刷新界面
            synthesisCategory.refreshCategoryLv2List(false);
        };
    }

    #endregion

    #region NGUIExtraSubPanel
    protected override void initialize()
    {
        base.initialize();
        if (synthesisCategory == null)
        {
            synthesisCategory = CachedTr.FindAllChild<SynthesisCategory>("synthesis_category_sub_panel");
        }
        if (synthesisFormula == null)
        {
            synthesisFormula = CachedTr.FindAllChild<SynthesisFormula>("synthesis_formula_sub_panel");
        }
    }

    protected override void starting()
    {
        base.starting();

        if (startMessageCallback != null)
        {
            startMessageCallback();
        }
    }

    protected override void terminate()
    {
        base.terminate();
    }
    #endregion


    #region 私有方法

    private void onLeftTypeSubTabTabChangeE(NGUIExtraControl oldTab, NGUIExtraControl newTab)
    {
        int tabIndex = synthesisCategory.leftTypeSubTab.getTabIndex(newTab);

        // The number controller is hidden only on tab 5 and shown on every other tab.
        synthesisFormula.numberControllerPanel.CachedGo.SetActive(tabIndex != 5);
        switch (tabIndex)
        {
            case 4:
                // On tab 4, each material button's click handlers are replaced with
                // onMaterialBtnClicked. Clearing first keeps the handler from piling up when the
                // tab is chosen repeatedly.
                for (int i = 0; i < synthesisFormula.btnMaterialArr.Length; i++)
                {
                    synthesisFormula.btnMaterialArr[i].clickCallbacks.Clear();
                    synthesisFormula.btnMaterialArr[i].clickCallbacks.Add(synthesisFormula.onMaterialBtnClicked);
                }
                break;
            default:
                break;
        }
    }
    #endregion
}
