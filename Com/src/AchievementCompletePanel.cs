using UnityEngine;
using MoeOfLegends;

/// <summary>
/// Popup naming an achievement that was just completed.
/// </summary>
public class AchievementCompletePanel : NGUIExtraWidget
{
    /// <summary>
    /// 名称标签.
    /// </summary>
    public UILabel nameLab;

    /// <summary>
    /// 销毁自己.
    /// </summary>
    public void destroyThis()
    {
        // Removal goes through the widget manager rather than destroying the object directly.
        Util.nguiExtraMan.destroyWidget(this);
    }

    /// <summary>
    /// 初始化勋章完成标题.
    /// </summary>
    /// <param name="questName">名称</param>
    public void setup(string questName)
    {
        nameLab.text = questName;
    }

    /// <summary>
    /// 初始化.
    /// </summary>
    protected override void initialize()
    {
        base.initialize();
        // A label set in the inspector is kept; otherwise it is found by the child name
        // "lab_text".
        if (nameLab == null)
        {
            nameLab = this.getChildControl<UILabel>("lab_text");
        }
    }

    /// <summary>
    /// 组件状态开始.
    /// </summary>
    protected override void starting()
    {
        base.starting();
    }

    /// <summary>
    /// 组件在关闭.
    /// </summary>
    internal override void closing()
    {
        base.closing();
    }

    /// <summary>
    /// 组件状态终止.
    /// </summary>
    protected override void terminate()
    {
        base.terminate();
    }
}
