/*
 * Runs the chat window. It shows the latest announcement and a list of chat lines as HTML, keeps
 * track of the chosen channel and receiver, and sends typed messages to the game server as a
 * ChatSendRequest. The fields chType, receiverRoleName and saveRoleName hold the target.
 * intoPrivateCh and the world and private buttons all write these fields and then call
 * refreshTarget, which redraws the target label. initialize finds any unassigned child controls by
 * name and wires up the callbacks, and starting then selects initCategory's tab. The notice toggle
 * is loaded from the settings in initialize and written back on close and on send.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Org.ValvoLix.Roc;
using MoeOfLegends;

public sealed class ChatPanel : NGUIExtraWidget
{
	public delegate void clearNotice ();

	public NGUIExtraButton closeBtn = null;

	public NGUIHTML announcementHtml = null;

	public NGUIHTML messageHtml = null;

	public NGUIExtraButton worldBtn = null;

	public NGUIExtraButton privateBtn = null;

	public NGUIExtraButton sendBtn = null;

	public UILabel targetLab = null;

	public UIInput messageTxt = null;

	public UIToggle noticeTog = null;

	public NGUIExtraTab funcTab = null;

	/// <summary>
	/// Tab index that starting selects. It stays 0 here, so the panel opens on the first tab, whose
	/// case in onBtnFunctionTabChanged does nothing.
	/// </summary>
	private int initCategory = 0;

	// <<<< Setupped value keeping.
	private NGUIExtraWidget parentWidget = null;
	private ChatChannelType chType = ChatChannelType.WORLD;
	/// <summary>
	/// The default target is the world channel. The [43ff3e]...[-] wrapper is NGUI color markup, so
	/// the label shows the localized World name in that color, followed by a colon.
	/// </summary>
	private string receiverRoleName = string.Format("[43ff3e]{0}:[-]", Util._("World"));
	/// <summary>
	/// Bare receiver name with no markup. For private messages this value, not receiverRoleName, is
	/// put into the request. It stays null until a private target is chosen.
	/// </summary>
	private string saveRoleName = null;
	public string ServerTimeString {
		get { return Util.gameMan.player.ServerTimeString; }
	}
	// Setupped value keeping >>>>

	public void setup (string latestAnnouncement, List<string> chatMessage)
	{
		refresh (latestAnnouncement, chatMessage);

	}

	IEnumerator delayRefresh (string latestAnnouncement, List<string> chatMessage

	                          )
	{
		yield return new WaitForSeconds (1);

		refresh (latestAnnouncement, chatMessage);
	}

	public void refresh (string latestAnnouncement, List<string> chatMessage)
	{
		Debug.Log ("DON't remove this! issue hold place.");
		Debug.Log ("DON't remove this! issue hold place.");
		announcementHtml.html = latestAnnouncement;
		StringBuilder sb = new StringBuilder ();
		// Each message is followed by <br/> and a line break. For messages "a" and "b" the HTML
		// becomes "a<br/>" newline "b<br/>" newline. An empty list clears the view, and a null
		// list throws at Count.
		for (int i = 0, count = chatMessage.Count; i<count; ++i) {
			string m = chatMessage [i];

			sb.Append (m);
			sb.AppendLine ("<br/>");
		}
		messageHtml.html = sb.ToString ();
	}

	public void intoPrivateCh (string roleName)
	{
		// Stores the bare name for the request and a yellow-marked version for the label.
		// Switching back to world later leaves saveRoleName unchanged.
		saveRoleName = roleName;
		receiverRoleName = string.Format ("[ffd629]{0}:[-]", roleName);
		chType = ChatChannelType.PRIVATE;
		refreshTarget ();
	}

	protected override void initialize ()
	{
		base.initialize ();

		// Each control keeps its inspector assignment if it has one; otherwise it is looked up by
		// child name.
		if (closeBtn == null) {
			closeBtn = this.getChildControl<NGUIExtraButton> ("btn_close");
		}
		closeBtn.clickCallbacks.Add (onBtnCloseClicked);

		if (announcementHtml == null) {
			announcementHtml = this.getChildControl<NGUIHTML> ("html_announcement");
		}

		if (messageHtml == null) {
			messageHtml = this.getChildControl<NGUIHTML> ("html_message");
		}

		if (worldBtn == null) {
			worldBtn = this.getChildControl<NGUIExtraButton> ("btn_world");
		}
		worldBtn.clickCallbacks.Add (onBtnWorldClicked);

		if (privateBtn == null) {
			privateBtn = this.getChildControl<NGUIExtraButton> ("btn_private");
		}
		privateBtn.clickCallbacks.Add (onBtnPrivateClicked);

		if (sendBtn == null) {
			sendBtn = this.getChildControl<NGUIExtraButton> ("btn_send");
		}
		sendBtn.clickCallbacks.Add (onBtnSendClicked);

		if (targetLab == null) {
			targetLab = this.getChildControl<UILabel> ("lab_target");
		}

		if (messageTxt == null) {
			messageTxt = this.getChildControl<UIInput> ("txt_input");
		}

		if (noticeTog == null) {
			noticeTog = this.getChildControl<UIToggle> ("tog_notice");
		}

		if (funcTab == null) {
			funcTab = this.getChildControl<NGUIExtraTab> ("tab_functions");
		}
		funcTab.onTabChangeE += onBtnFunctionTabChanged;
		NGUIExtraExMethod.basedOnHideResetDisplay (funcTab, null, 160f);

		// The toggle starts from the saved chat-notice setting.
		noticeTog.value = Util.settingMan.enableChatNotice;
	}

	protected override void starting ()
	{
		base.starting ();

		funcTab.SelectedIndex = initCategory;
		refreshTarget ();
	}

	internal override void closing ()
	{
		base.closing ();
	}

	protected override void terminate ()
	{
		// Clears the reference the main panel holds to this panel, which ChatPlayerMenuSubPanel
		// reads to reach it for private chat.
		Util.gameMan.mainPanel.chatPanel.chatPanel = null;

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

	private void refreshTarget ()
	{
		// The label shows the marked-up receiver plus a trailing space, for example
		// "[ffd629]Knight:[-] ".
		targetLab.text = string.Format ("{0} ", receiverRoleName);
	}

	#region UI Callbacks

	private void onBtnFunctionTabChanged (NGUIExtraControl oldTab, NGUIExtraControl newTab)
	{
		// Index 0 is this chat tab itself. Indexes 1 to 4 each destroy this panel and open another
		// panel with the same trailing arguments. Any other index opens nothing.
		int btnIndex = funcTab.getTabIndex (newTab);

		switch (btnIndex) {
		case 0:
			break;
		case 1:
			Util.nguiExtraMan.destroyWidget (this);
			Util.nguiExtraMan.showWidget ("UI/panel_settings", "panel_settings", "FunctionWidget", 0);
			break;
		case 2:
			Util.nguiExtraMan.destroyWidget (this);
			Util.nguiExtraMan.showWidget ("UI/panel_battle_report", "panel_battle_report", "FunctionWidget", 0);
			break;
		case 3:
			Util.nguiExtraMan.destroyWidget (this);
			Util.nguiExtraMan.showWidget ("UI/panel_mail", "panel_mail", "FunctionWidget", 0);
			break;
		case 4:
			Util.nguiExtraMan.destroyWidget (this);
			Util.nguiExtraMan.showWidget ("UI/panel_gm", "panel_gm", "FunctionWidget", 0);
			break;
		}

		// The paging sound plays only when there was a previous tab, not when oldTab is null.
		if (oldTab != null) {
			AudioClip ac = Resources.Load ("Audio/paging", typeof(AudioClip)) as AudioClip;
			NGUITools.PlaySound (ac);
		}
	}

	private void onBtnCloseClicked (NGUIExtraControl sender)
	{
		Util.settingMan.enableChatNotice = noticeTog.value;

		Util.nguiExtraMan.destroyWidget (this);
	}

	private void onBtnWorldClicked (NGUIExtraControl sender)
	{
		// Only the channel and the label change. saveRoleName keeps the last private receiver.
		chType = ChatChannelType.WORLD;
		receiverRoleName = string.Format ("[43ff3e]{0}:[-]", Util._ ("World"));
		refreshTarget ();
	}

	private void onBtnPrivateClicked (NGUIExtraControl sender)
	{
		// Asks for a name in an input notice. The channel switches to private only inside the
		// callback, so nothing changes until a name is submitted, and the name is not checked for
		// being empty.
		Util.nguiExtraMan.uiNotice.showInput (Util._ ("Please input the receiver role name."), string.Empty, string.Empty, false, delegate (object userData, string msg) {
			chType = ChatChannelType.PRIVATE;
			receiverRoleName = string.Format ("[ffd629]{0}:[-]", msg);
			saveRoleName = msg;
			refreshTarget ();
		}, null, null, null, true);
	}

	private void onBtnSendClicked (NGUIExtraControl sender)
	{
		// The toggle is saved even when nothing gets sent.
		Util.settingMan.enableChatNotice = noticeTog.value;

		if (string.IsNullOrEmpty (messageTxt.value)) {
			return;
		}

		ChatSendRequest request = new ChatSendRequest ();
		request.ChannelType = chType;
		request.Message = messageTxt.value;
		// Private messages carry saveRoleName, and every other channel sends an empty receiver.
		switch (chType) {
		case ChatChannelType.PRIVATE:
			request.ReceiverRoleName = saveRoleName;
			break;
		default:
			request.ReceiverRoleName = string.Empty;
			break;
		}

		// The request goes out with its own major and minor ids and a pooled Thrift serializer. No
		// reply is handled in this class.
		Util.gameMan.msgMan.send ((byte)request.MajorId, (int)request.MinorId, request, ThriftSerializerPool.getInstance ().getSerializer<ChatSendRequest> ());

		// The input is cleared right after sending, not when a reply arrives.
		messageTxt.value = string.Empty;
	}
	#endregion
}
