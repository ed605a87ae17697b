/*
 * Second-level synthesis entry that owns one button and its third-level formula entries. It passes
 * image loading, showing and frame display on to those children. It builds its own label from
 * their synthesis counts, and the category panel's left tab decides how those counts are combined.
 */
using System;
using Fenbemex.ExMethod.Collection;
using Fenbemex.ExMethod.IOSSafeLinq;

public sealed class SmithySynthesisLv2Item
{
    #region 公开字段

    public SmithySynthesisLv3Item currSelection;
    public SmithySynthesisLv3Item[] lv3CategoryArr;

    public NGUIExtraIconButton btn;
    public SmithySynthesisLv1Item parent;

    public string labelName;
    #endregion

    #region 构造

    public SmithySynthesisLv2Item() { }

    #endregion

    #region 方法

    /// <summary>
    /// Call this before any other method, because they all dereference btn, lv3CategoryArr or
    /// parent.
    /// </summary>
    public void init(SmithySynthesisLv1Item parent, NGUIExtraIconButton btn, SmithySynthesisLv3Item[] lv3CategoryArr)
    {
        this.parent = parent;
        this.btn = btn;
        this.lv3CategoryArr = lv3CategoryArr;
    }

    public void loadImg()
    {
        lv3CategoryArr.ForEach(m => m.loadImg());
    }

    public bool toggle;
    /// <summary>
    /// When unfolding, images load before children become visible. isFilter lets trySetActive show
    /// only children that can be synthesized.
    /// </summary>
    public void select(bool isFilter, bool unfold, bool showFrame)
    {
        if (unfold)
        {
            loadImg();
        }

        Array.ForEach(lv3CategoryArr, m => m.trySetActive(isFilter, unfold));

        btn.showFrame(showFrame);
    }

    public void activeDisplay(bool isActive)
    {
        btn.showFrame(isActive);
        lv3CategoryArr.ForEach(m => m.activeDisplay(isActive));
    }

    public void refreshTxtTip()
    {
        // Reached through parent.categoryPanel, so parent must be the Lv1 item built with that
        // category.
        int toggleSelectedIndex = parent.categoryPanel.leftTypeSubTab.SelectedIndex;
        int synthesisLv3TipCount = 0;
        // On tab 0 the label shows the best single formula, and on other tabs it shows the total.
        // For example, child counts 2, 0 and 3 give 3 on tab 0 and 5 elsewhere.
        if (toggleSelectedIndex == 0)
        {
            synthesisLv3TipCount = lv3CategoryArr.Max(m => m.getSynthesisCount());
        }
        else
        {
            synthesisLv3TipCount = lv3CategoryArr.Sum(m => m.getSynthesisCount());
        }
        // A total of zero adds no suffix, so the label is just the white name.
        string synthesisCountTxt = (synthesisLv3TipCount > 0) ? string.Format("[43ff3e]({0})[-]", synthesisLv3TipCount) : string.Empty;
        btn.textLab.text = string.Format("[ffffff]{0}[-]{1}", labelName, synthesisCountTxt);
    }

    #endregion
}
