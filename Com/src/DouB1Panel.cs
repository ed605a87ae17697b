/*
 * A story-step panel that closes when its continue button is pressed or a guide completes. Closing
 * also pops the 2D story scene layer and switches to the main city. Guide callbacks are added on
 * initialize and removed on terminate, but only while the game manager still exists.
 */
using UnityEngine;

using MoeOfLegends;

public sealed class DouB1Panel : NGUIExtraWidget
{
	public NGUIExtraButton continueBtn;
	public GameObject contentGo;

	public GuideModelSubPanel selfModel;

	/*********
	 *	interface method
	 ********/
	public void onShow(){
		contentGo.SetActive(true);
	}

	override protected void initialize ()
	{
		base.initialize ();

		// Falls back to the child control named btn_continue when no button was assigned.
		if (continueBtn == null)
			continueBtn						= getChildControl<NGUIExtraButton> ("btn_continue");

		continueBtn.clickCallbacks.Add (onBtnContinueClicked);

		Util.gameMan.guide.guideTriggeredCallbacks.Add (onGuideTriggered);
		Util.gameMan.guide.guideCompletedCallbacks.Add (onGuideCompleted);
	}

	override protected void starting ()
	{
		base.starting ();
	}

	internal override void closing ()
	{
		base.closing ();

	}

	protected override void terminate ()
	{
		if (Util.gameMan != null && Util.gameMan.gameObject)
		{
			Util.gameMan.guide.guideTriggeredCallbacks.Remove (onGuideTriggered);
			Util.gameMan.guide.guideCompletedCallbacks.Remove (onGuideCompleted);
		}
		
		base.terminate ();
	}

	internal override void pushing (bool isIn, float delay)
	{
		base.pushing (isIn, delay);
	}

	internal override void popping (bool isIn, float delay)
	{
		base.popping (isIn, delay);
	}

	/*********
	 *	private method
	 ********/

	void onGuideTriggered (int guideId)
	{
		Debug.Log (string.Format ("{0} guide triggered: {1}", name, guideId));
	}

	void onGuideCompleted (int guideId)
	{
		Debug.Log (string.Format ("{0} guide completed: {1}", name, guideId));
		onBtnContinueClicked (continueBtn);
	}

	/// <summary>
	/// The panel is destroyed first, and only then is the story layer popped and the scene changed
	/// to the main city.
	/// </summary>
	void onBtnContinueClicked (NGUIExtraControl sender)
	{
		Util.nguiExtraMan.destroyWidget (this);
		Util.sceneMan.pop (SceneMan.PopDepth.STORY_2D);
		Util.sceneMan.changeTo (SceneMan.SceneType.MainCity);
	}
}
