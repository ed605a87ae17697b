/*
 * Opens a widget loaded from "UI/" plus resPath when the button is clicked, through the shared
 * widget manager.
 */
using UnityEngine;
using MoeOfLegends;

public class PopupPanelBtnWidget : NGUIExtraSubWidget {
	public NGUIExtraButton btn;
	/// <summary>
	/// Also passed on its own as the second argument to showWidgetWithLoading.
	/// </summary>
	public string resPath;
	// Use this for initialization
	protected override void initialize ()
	{
		base.initialize();
		btn.clickCallbacks.Add(onBtnClicked);
	}
	

	void onBtnClicked(NGUIExtraControl sender)
	{
		Util.nguiExtraMan.showWidgetWithLoading("UI/" + resPath, resPath, null, "FunctionWidget", 0);
	}
}
