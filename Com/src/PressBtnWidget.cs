/*
 * Shows popupGO while the button is held down and hides it on release or when this component is
 * disabled; defaultState sets its visibility at initialization.
 */
using UnityEngine;
using MoeOfLegends;

public class PressBtnWidget : NGUIExtraSubWidget {
	
	public NGUIExtraButton btn;
	public GameObject popupGO;
	public bool defaultState = false;
	// Use this for initialization
	protected override void initialize ()
	{
		base.initialize();
		if(btn == null)
			btn = getChildControl<NGUIExtraButton>("btn_read_me");
		
		btn.pressCallbacks.Add(onBtnPress);
		
		popupGO.SetActive(defaultState);
	}

	void OnDisable()
	{
		popupGO.SetActive(false);
	}
	

	void onBtnPress(NGUIExtraControl sender, bool toggle)
	{

		popupGO.SetActive(toggle);
	}
}
