/*
 * A button with an icon, a name label and an experience slider; fields left unset in the inspector
 * are found by child name during initialize, and the setters write straight to those controls.
 */
using System;

using UnityEngine;

using Object = UnityEngine.Object;

using MoeOfLegends;

public sealed class LinkButton : NGUIExtraSubWidget {
	public UISprite iconSpr;
	public UILabel nameLab;
	
	public UISlider exprinceSli;
	public UILabel maxLab;


	protected override void initialize() {
		base.initialize();
		if (iconSpr == null) {
			iconSpr = getChildControl<UISprite>("spr_icon", 0, null, false);
		}
		if (nameLab == null) {
			nameLab = getChildControl<UILabel>("lab_name", 0, null, false);
		}
		if (maxLab == null) {
			maxLab = getChildControl<UILabel>("lab_max", 0, null, false);
		}
		// The max label starts hidden, and only setExpValue shows it.
		maxLab.gameObject.SetActive(false);
		
		if (exprinceSli == null) {
			exprinceSli = getChildControl<UISlider>("exp_process", 0, null, false);
		}
	}
	
	protected override void starting() {
		base.starting();
	}
	
	protected override void terminate() {
		base.terminate();
	}
	
	private void onBtnFooClicked(NGUIExtraControl sender) {
	}
	
	public void setBtnIcon(string spriteName) {
		iconSpr.spriteName = spriteName;
	}
	
	public void setBtnName(string btnName) {
		nameLab.text = btnName;
	}
	
	public void setExpValue(float value) {
		// The slider shows the remainder: value 0.25 fills it to 0.75, while value 1 empties it
		// and reveals the max label, which nothing here hides again.
		exprinceSli.value = 1 - value;
		
		if( exprinceSli.value == 0 ){
			maxLab.gameObject.SetActive(true);
		}
	}
}
