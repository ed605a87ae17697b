/*
 * Fills a smithy strengthen result panel from a StrengthenResultArg: a level line, two attribute
 * lines that animate from old to new values, and a silver cost line. initialize binds every label
 * field by child object name, so it has to run before setup. setup resets the animated labels,
 * writes the texts, hides the second attribute row when it has no name, and then restacks the rows
 * that are still visible.
 */
using UnityEngine;
using Fenbemex.ExMethod.Collection;
using Fenbemex.ExMethod.IOSSafeLinq;
using MoeOfLegends;


public sealed class SmithyStrengthenResultPanel : NGUIExtraSubWidget
{
    public UILabel line1OldLvLab;
    public NGUIExtraAnimNumLabel line1TargetLvLab;
    
    public UILabel line2OriValueLab;
    public NGUIExtraAnimNumLabel line2TargetValueLab;

    public UILabel line3OriValueLab;
    public NGUIExtraAnimNumLabel line3TargetValueLab;

    public UILabel line4CostSilverLab;

    public void setup(StrengthenResultArg arg)
    {
        // The animated labels are zeroed first so that each call starts fresh rather than from the
        // previous result's numbers.
        this.line3TargetValueLab.setValue(0);
        this.line2TargetValueLab.setValue(0);
        this.line1TargetLvLab.setValue(0);

        this.line1OldLvLab.text = string.Format("{0}+{1}", Util._("Strengthen"), arg.oldEquipLv);
        this.line1TargetLvLab.prefixString = Util._("Strengthen") +"+";
        this.line1TargetLvLab.setValue(arg.targetEquipLv);
        this.line2OriValueLab.text = string.Format("{0} [fce09e]{1}[-]", arg.attr1Name, arg.attr1OldValue);
        this.line2TargetValueLab.prefixString = string.Empty;
        this.line2TargetValueLab.setValue(arg.attr1OldValue);
        // The attribute label shows the old value, then animates toward the new value set on the
        // next line.
        this.line2TargetValueLab.setAnimSourceValue(arg.attr1OldValue,5.0f);
        this.line2TargetValueLab.setAnimTargetValue(arg.attr1NewValue,2.6f);

        this.line3OriValueLab.text = string.Format("{0} [fce09e]{1}[-]", arg.attr2Name, arg.attr2OldValue);
        this.line3TargetValueLab.prefixString = string.Empty;
        this.line3TargetValueLab.setValue(arg.attr2OldValue);
        this.line3TargetValueLab.setAnimSourceValue(arg.attr2OldValue, 5.0f);
        this.line3TargetValueLab.setAnimTargetValue(arg.attr2NewValue, 2.6f);
        // The whole row is hidden when attr2Name is null or empty, for equipment with only one
        // attribute.
        this.line3TargetValueLab.transform.parent.gameObject.SetActive(!string.IsNullOrEmpty(arg.attr2Name));

        this.line4CostSilverLab.text = string.Format("{0}   [fce09e]{1}[-]",Util._("Consumption"), arg.costSilver);

        // This has to come after the SetActive call above, because resetLinePos picks rows by
        // activeInHierarchy.
        resetLinePos();
    }

    protected override void initialize()
    {
        base.initialize();
        // Each lookup uses a child name, so these strings must match the names in the panel's
        // hierarchy.
        this.line1OldLvLab = this.transform.FindAllChild<UILabel>("lab_line1_strengthen_lv_ori");
        this.line1TargetLvLab = this.transform.FindAllChild<NGUIExtraAnimNumLabel>("lab_line1_strengthen_lv_target");

        this.line2OriValueLab = this.transform.FindAllChild<UILabel>("lab_line2_info_old_lab1");
        this.line2TargetValueLab = this.transform.FindAllChild<NGUIExtraAnimNumLabel>("lab_line2_info_target_lab1");

        this.line3OriValueLab = this.transform.FindAllChild<UILabel>("lab_line3_info_old_lab2");
        this.line3TargetValueLab = this.transform.FindAllChild<NGUIExtraAnimNumLabel>("lab_line3_info_target_lab2");

        this.line4CostSilverLab = this.transform.FindAllChild<UILabel>("lab_line4_info_silver_cost");
    }

    protected override void starting()
    {
        base.starting();

    }

    protected override void terminate()
    {
        base.terminate();
    }

    private void resetLinePos()
    {
        Transform tans1 = this.line2OriValueLab.transform.parent;
        Transform tans2 = this.line3OriValueLab.transform.parent;
        Transform tans3 = this.line4CostSilverLab.transform.parent;

        // Only active rows are stacked, so a hidden attribute 2 row leaves no gap and the cost row
        // moves up; the level row is not repositioned.
        Transform[] validItems = new[] { tans1, tans2, tans3 }.Where(m => m.gameObject.activeInHierarchy).ToArray();

        validItems.PositionGridVSort(new Vector2(0,4),0,-28, 1);
    }
}
