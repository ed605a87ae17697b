/*
 * Shows one broadcast message rendered as HTML and destroys itself through the widget manager
 * twenty seconds after each message is set.
 */
using UnityEngine;

/// <summary>
/// 自己用的喇叭面板
/// </summary>
public sealed class SpeakerPanel : NGUIExtraWidget
{
    public NGUIHTML htmlMessage;

    public void addNewMessage(string message)
    {
        htmlMessage.html = message;

        // The method is scheduled by its string name, so renaming DestroyThis would stop the panel
        // from closing. Each call schedules another destruction.
        Invoke("DestroyThis", 20);
    }

    #region NGUIExtraWidget

    protected override void initialize()
    {
        base.initialize();
    }

    protected override void starting()
    {
        base.starting();
    }

    internal override void closing()
    {
        base.closing();
    }

    protected override void terminate()
    {
        base.terminate();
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

    public void DestroyThis()
    {
        // Destruction goes through the widget manager, so the manager's own bookkeeping for this
        // widget is kept consistent.
        MoeOfLegends.Util.nguiExtraMan.destroyWidget(this);
    }
}
