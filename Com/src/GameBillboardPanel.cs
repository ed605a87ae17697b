/*
 * Shows a closable billboard whose HTML body is set through addNewMessage, and the close button
 * destroys the widget.
 */
using UnityEngine;
using Org.ValvoLix.Roc;
using MoeOfLegends;

public sealed class GameBillboardPanel : NGUIExtraWidget
{
	public NGUIExtraButton closeBtn;
	public NGUIHTML htmlMessage;
	
	protected override void initialize() {
		base.initialize();
		
		if (this.closeBtn == null) {
			this.closeBtn = this.getChildControl<NGUIExtraButton>("btn_close", 0, null, false);
		}
		this.closeBtn.clickCallbacks.Add(this.onBtnCloseClicked);
	}
	
	protected override void starting ()
	{
		base.starting ();
	}
	
	public void addNewMessage(string message) {
		// Assignment replaces the whole body, so each call shows only the latest message.
		// htmlMessage is not looked up in initialize and has to be assigned beforehand.
		this.htmlMessage.html = message;
	}
	 
	internal override void closing ()
	{
		base.closing();
	}
	
	protected override void terminate ()
	{
		base.terminate();
	}
	
	internal override void pushing (bool isIn, float delay)
	{
		base.pushing(isIn, delay);
	}
	
	internal override void popping (bool isIn, float delay)
	{
		base.popping(isIn, delay);
	}
	
	private void onBtnCloseClicked(NGUIExtraControl sender) {
		Util.nguiExtraMan.destroyWidget(this);
	}

}
