/*
 * Shows a two-page intro comic on a strip that slides left by 1136 units per page, then opens the
 * role creation panel. Clicking page i tweens the strip from i*-1136 to (i+1)*-1136 and disables
 * that page's collider so it counts once. Clicking the second page (index 1) also opens
 * panel_create_role and destroys this panel. When a move ends with the strip at -1136, the scale
 * tweens on the second page replay. initialize schedules autoMove after five seconds, and each
 * click cancels and reschedules it.
 */
using UnityEngine;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Org.ValvoLix.Roc;
using MoeOfLegends;

public sealed class ComicPanel : NGUIExtraWidget
{
	public NGUIExtraButton closeBtn = null;
	public TweenPosition comicMoveTween = null;
	public NGUIExtraButton[] comicClicked = new NGUIExtraButton[2];
	public ComicPanel ()
	{
	}

	protected override void initialize ()
	{
		base.initialize ();
		if (closeBtn == null) {
			closeBtn = this.getChildControl<NGUIExtraButton> ("btn_close");
		}
		if (comicMoveTween == null) {
			comicMoveTween = this.getChildControl<TweenPosition> ("comic_animation");
		}
		comicMoveTween.SetOnFinished (onComicMoveFinished);
		for (int i = 0; i<2; ++i) {
			if (comicClicked [i] == null) {
				// Buttons are named comic_1 and comic_2 and carry index 0 and 1 in UserData.
				// onComicClicked uses that index for the tween range.
				comicClicked [i] = this.getChildControl<NGUIExtraButton> ("comic_" + (i + 1).ToString ());
				comicClicked [i].clickCallbacks.Add (onComicClicked);
				comicClicked [i].UserData = i;
			}
		}
		Invoke ("autoMove", 5);
	}

	protected override void starting ()
	{
		base.starting ();
	}

	internal override void closing ()
	{
		base.closing ();
	}

	protected override void terminate ()
	{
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

	public void onComicMoveFinished ()
	{
		// An exact float compare. It matches after the first page's move, which ends at -1136. The
		// first three TweenScale components found then restart.
		if (comicMoveTween.gameObject.transform.localPosition.x == -1136f) {
			TweenScale[] tw = comicClicked [1].GetComponentsInChildren<TweenScale> ();
			for (int i = 0; i<3; ++i) {
				tw [i].ResetToBeginning ();
				tw [i].PlayForward ();
			}
		}
	}

	#region UI Callbacks
	private void onBtnCloseClicked (NGUIExtraControl sender)
	{
		Util.nguiExtraMan.showWidget ("UI/panel_create_role", "panel_create_role");
		Util.nguiExtraMan.destroyWidget (this);
	}

	private void onComicClicked (NGUIExtraControl sender)
	{
		Debug.Log ("panel_create_role  " + sender.collider.enabled + " index: " + sender.UserData);
		if (!sender.collider.enabled) {
			return;
		}
		sender.collider.enabled = false;
		int index = (int)sender.UserData;
		// CancelInvoke with no argument cancels every pending Invoke on this behaviour, here
		// autoMove.
		CancelInvoke ();
		comicMoveTween.from = new Vector3 (index * -1136f, 0, 0);
		comicMoveTween.to = new Vector3 ((index + 1) * -1136f, 0, 0);
		comicMoveTween.ResetToBeginning ();
		comicMoveTween.PlayForward ();
		Invoke ("autoMove", 5);
		if (index == 1) {
			Util.nguiExtraMan.showWidget ("UI/panel_create_role", "panel_create_role");
			Util.nguiExtraMan.destroyWidget (this);
		}
	}

	#endregion
}
