/*
 * Shows a help screen whose close button destroys the widget, while its item tweens play in a
 * loop. `starting` restarts every tween from its beginning. When the last tween in the array
 * finishes, all of them restart again.
 */
using UnityEngine;
using MoeOfLegends;

public sealed class HelpPanel : NGUIExtraWidget
{
    public NGUIExtraButton closeBtn;
    public TweenScale[] itemTween;

    public HelpPanel()
    {
    }

    protected override void initialize()
    {
        base.initialize();
        if (closeBtn == null)
        {
            closeBtn = getChildControl<NGUIExtraButton>("btn_close");
        }
        closeBtn.clickCallbacks.Add(onBtnCloseClicked);
        // Needs at least one tween in the array. Only the last entry's finish triggers the loop
        // restart, so it should be the one that ends last.
        itemTween[itemTween.Length - 1].SetOnFinished(new EventDelegate.Callback(onAllAnimationFinished));
    }

	protected override void starting()
	{
		base.starting();
        for (int i = 0, length = itemTween.Length; i < length; i++)
        {
            itemTween[i].ResetToBeginning();
            itemTween[i].PlayForward();
        }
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

    void onBtnCloseClicked(NGUIExtraControl sender)
    {
        Util.nguiExtraMan.destroyWidget(this);
    }

    public void onAllAnimationFinished()
    {

        for (int i = 0, length = itemTween.Length; i < length; i++)
        {
            itemTween[i].ResetToBeginning();
            itemTween[i].PlayForward();
        }
    }
}
