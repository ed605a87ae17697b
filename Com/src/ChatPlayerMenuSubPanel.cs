/*
 * Pops up a small menu of actions on the chat player named by playerName, placed at the height of
 * the mouse. show moves the menu and activates it. Each button either sends a friend-add request,
 * switches the chat panel to private chat with that player, or only closes, and all three then
 * hide the menu. The caller sets playerName before a button is pressed. When it is null or empty,
 * the actions are skipped and the menu just hides.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Com.BradeRio.MoeOfLegends.GameServer;
using Org.ValvoLix.Roc;
using MoeOfLegends;

public sealed class ChatPlayerMenuSubPanel : NGUIExtraSubWidget
{
	public NGUIExtraButton addFriendBtn;
	public NGUIExtraButton privateChatBtn;
	public NGUIExtraButton closeBtn;

	public string playerName = null;

	public ChatPlayerMenuSubPanel ()
	{
	}
	#region Public Methods

	public void show ()
	{
		// The mouse position is converted to viewport space through the main camera, then to world
		// space through the UI camera. Only y is used, so the menu keeps its x and z and lines up
		// vertically with the click.
		Vector3 vp = Camera.main.ScreenToViewportPoint (Input.mousePosition);

		Vector3 worldPoint = Util.gameMan.uiCamera.camera.ViewportToWorldPoint (vp);
		CachedTr.position = new Vector3 (CachedTr.position.x, worldPoint.y, CachedTr.position.z);

		// mainly for orthoGraphic camera, stop this widget in integer place.
		if (Util.gameMan.uiCamera.camera.isOrthoGraphic) {
			// Local x and y are rounded to whole units and z is set to 0.
			Vector3 newLocPos = CachedTr.localPosition;
			newLocPos.x = Mathf.Round (newLocPos.x);
			newLocPos.y = Mathf.Round (newLocPos.y);
			newLocPos.z = 0.0f;
			CachedTr.localPosition = newLocPos;
		}

		CachedGo.SetActive (true);
	}

	public void hide () {
		CachedGo.SetActive (false);
	}
	#endregion

	#region NGUIExtra Methods
	protected override void initialize ()
	{
		base.initialize ();

		if (addFriendBtn == null) {
			addFriendBtn = this.getChildControl<NGUIExtraButton> ("btn_add_friend");
		}
		addFriendBtn.clickCallbacks.Add ((NGUIExtraControl sender) => {
			if (!string.IsNullOrEmpty (playerName)) {	
				// The request takes a list of names, here holding one.
				List<string> roleNameList = new List<string> ();
				roleNameList.Add (playerName);

				FriendOperationRequest request = new FriendOperationRequest ();
				request.Op = FriendOperation.ADD;
				request.RoleName = roleNameList;

				Util.gameMan.msgMan.send ((byte)request.MajorId, (int)request.MinorId, request, ThriftSerializerPool.getInstance ().getSerializer<FriendOperationRequest> ());
				// Marks a friend operation as in progress with a value of 5. No reply is handled
				// in this class.
				Util.gameMan.setDoing (GameMan.DoingThing.FRIEND_OPERATION, 5);
			}
			hide ();
		});

		if (privateChatBtn == null) {
			privateChatBtn = this.getChildControl<NGUIExtraButton> ("btn_private_chat");
		}
		privateChatBtn.clickCallbacks.Add ((NGUIExtraControl sender) => {
			if (!string.IsNullOrEmpty (playerName)) {

				// Get chat panel
				ChatPanel chatPanel = Util.gameMan.mainPanel.chatPanel.chatPanel;

				// The panel is reached through the main panel's reference, which
				// ChatPanel.terminate sets to null. intoPrivateCh stores the name and redraws the
				// target label.
				chatPanel.intoPrivateCh (playerName);
			}
			hide ();
		});

		if (closeBtn == null) {
			closeBtn = this.getChildControl<NGUIExtraButton> ("btn_close_menu");
		}
		closeBtn.clickCallbacks.Add ((NGUIExtraControl sender) => {
			hide ();
		});
	}
	#endregion
}
