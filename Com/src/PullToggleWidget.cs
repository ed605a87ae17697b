/*
 * Adds movement to the base toggle. Unfolding activates pullScrollTarget and tweens it to endPos;
 * folding tweens it back to originPos, both over duration with easyType. An optional close-click
 * area is shown while the widget is unfolded and folds it when clicked. An optional
 * disableAreaBoard is shown only during each animation.
 */
using UnityEngine;
using Fenbemex.ExMethod;
using MoeOfLegends;
using Fenbemex;

public class PullToggleWidget : PullToggleBaseWidget {
	
	public Vector3 originPos;
	public Vector3 endPos;
	/// <summary>
	/// Tween length only; the base timer that fires the end events uses the time given to setup, so
	/// the two can differ.
	/// </summary>
	public float duration;
	public GoEaseType easyType;
	//target,the target will pull down
	public GameObject pullScrollTarget;
	public NGUIExtraButton closeClickAreaBtn;
	public GameObject disableAreaBoard;

	protected override void initialize ()
	{
		base.initialize();
		
		if(closeClickAreaBtn == null)
			closeClickAreaBtn = TransformExMothod.FindAllChild<NGUIExtraButton>(transform, "close_click_area");
		if(closeClickAreaBtn != null)					
		{
			closeClickAreaBtn.clickCallbacks.Add(onCloseClickAreaClicked);
			// Hidden until the first unfold.
			closeClickAreaBtn.CachedGo.SetActive(false);
		}
	}

	protected override void terminate()
	{
		base.terminate();
		// Disposes what GoHelper holds for this widget, the same owner passed to each GoHelper.to
		// call.
		GoHelper.dispose(this);
	}

	protected override void OnUnFold ()
	{
		base.OnUnFold ();
        pullScrollTarget.SetActive(true);

		if(closeClickAreaBtn != null)
		{
            closeClickAreaBtn.CachedGo.SetActive(true);
		}
        
        GoHelper.to(this, pullScrollTarget.transform, duration,
                    new GoTweenConfig()
                    .localPosition(endPos, false)
                    .setEaseType(easyType));
		
		if(disableAreaBoard != null)
		{
			disableAreaBoard.gameObject.SetActive(true);
		}
	}

	protected override void OnFold ()
	{
		base.OnFold ();
        GoHelper.to(this, pullScrollTarget.transform, duration,
                    new GoTweenConfig()
                    .localPosition(originPos, false)
                    .setEaseType(easyType));

		if(disableAreaBoard != null)
		{
			disableAreaBoard.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// The close area is hidden only once folding ends, so it stays clickable during the fold
	/// animation, though a click then is refused because the timer is running.
	/// </summary>
	protected override void OnFoldOver(){
		base.OnFoldOver();
		if(closeClickAreaBtn != null)
		{
			closeClickAreaBtn.CachedGo.SetActive(false);
		}

		if(disableAreaBoard != null)
		{
			disableAreaBoard.gameObject.SetActive(false);
		}
	}
	protected override void OnUnFoldOver(){
		base.OnUnFoldOver();
		if(disableAreaBoard != null)
		{
			disableAreaBoard.gameObject.SetActive(false);
		}
	}

	void onCloseClickAreaClicked(NGUIExtraControl sender)
	{
		unfold(false);
	}
}
