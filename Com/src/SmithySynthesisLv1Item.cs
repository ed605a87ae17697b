/*
 * Groups the second-level synthesis entries under one category panel and passes display toggling
 * on to every entry it holds.
 */
using Fenbemex.ExMethod.Collection;

public class SmithySynthesisLv1Item
{
    public SynthesisCategory categoryPanel;
    public SmithySynthesisLv2Item currSelection;

    public SmithySynthesisLv2Item[] lv2CategoryArr;

    public string labName;
    #region 构造

    public SmithySynthesisLv1Item(SynthesisCategory category)
    {
        categoryPanel = category;
    }

    #endregion

    #region 方法

    public void activeDisplay(bool toggle)
    {
        // lv2CategoryArr is not set by the constructor, so it must be assigned before this runs.
        lv2CategoryArr.ForEach(m => m.activeDisplay(toggle));
    }

    #endregion
}
