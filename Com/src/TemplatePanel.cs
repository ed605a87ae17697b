/*
 * Sets up a panel that finds or keeps its close button and destroys itself through the widget
 * manager when that button is clicked; the other lifecycle overrides only call the base.
 */
using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Org.ValvoLix.Roc;
using UnityEngine;
using Rect = UnityEngine.Rect;

public sealed class TemplatePanel : NGUIExtraWidget {
    public NGUIExtraButton closeBtn;
	
    protected override void initialize() {
		base.initialize();
		
		// A button assigned in the inspector is kept; otherwise the child named btn_close is
		// looked up.
		if(closeBtn == null) {
		closeBtn = getChildControl<NGUIExtraButton>("btn_close", 0, null, false);
		}
		closeBtn.clickCallbacks.Add(onBtnCloseClicked);
    }
	
	protected override void starting() {
		base.starting();
		
	}
	
	internal override void closing() {
		base.closing();
		
	}
	
	protected override void terminate() {
		base.terminate();
		
	}
	
	internal override void pushing(bool isIn, float delay) {
		base.pushing(isIn, delay);
		
	}
	
	internal override void popping(bool isIn, float delay) {
		base.popping(isIn, delay);
		
	}
	
    void onBtnCloseClicked(NGUIExtraControl sender) {
	Util.nguiExtraMan.destroyWidget(this);
    }
}
