/*
 * Runs a feedback panel with a tab strip and four report categories. On start it selects tab 4,
 * titles the form "Bug Report", highlights the bug button, and shows the mail mark when the mail
 * inventory has entries. Each category button sets its own sprite to ui_sprscale_anniu1 and the
 * other three to ui_sprscale_anniu2, so exactly one looks selected, and it swaps the topic label.
 * The other tabs open chat, settings, battle report or mail widgets. Send clears the input and
 * shows a notice, and the close button destroys the whole widget.
 */
using UnityEngine;
using Org.ValvoLix.Roc;
using MoeOfLegends;

public sealed class GMPanel : NGUIExtraWidget
{
	public NGUIExtraButton closeBtn;
	public NGUIExtraButton bugBtn;
	public NGUIExtraButton rechargeBtn;
	public NGUIExtraButton suggestionBtn;
	public NGUIExtraButton otherBtn;
	public NGUIExtraButton sendBtn;
	public UILabel topicLab;
	public UIInput messageTxt;
	public NGUIExtraTab funcTab;
	/// <summary>
	/// Tab index chosen in starting. Its case in onBtnFunctionTabChanged does nothing, so the panel
	/// stays on the form.
	/// </summary>
	private int initCategory = 4;
	
	protected override void initialize() {
		base.initialize();
		
		if (this.closeBtn == null) {
			this.closeBtn = this.getChildControl<NGUIExtraButton>("btn_close", 0, null, false);
		}
		this.closeBtn.clickCallbacks.Add(this.onBtnCloseClicked);
		if (this.bugBtn == null) {
			this.bugBtn = this.getChildControl<NGUIExtraButton>("btn_bug_report", 0, null, false);
		}
		this.bugBtn.clickCallbacks.Add(this.onBtnBugClicked);
		if(this.rechargeBtn == null) {
			this.rechargeBtn = this.getChildControl<NGUIExtraButton>("btn_recharge_report", 0, null, false);
		} 
		this.rechargeBtn.clickCallbacks.Add(this.onBtnRechargeClicked);
		if(this.suggestionBtn == null) {
			this.suggestionBtn = this.getChildControl<NGUIExtraButton>("btn_suggestion_report", 0, null, false);
		} 
		this.suggestionBtn.clickCallbacks.Add(this.onBtnSuggestionClicked);
		if (this.otherBtn == null) {
			this.otherBtn = this.getChildControl<NGUIExtraButton>("btn_other_report", 0, null, false);
		}
		this.otherBtn.clickCallbacks.Add(this.onBtnOtherClicked);
		if (this.sendBtn == null) {
			this.sendBtn = this.getChildControl<NGUIExtraButton>("btn_send_report", 0, null, false);
		}
		this.sendBtn.clickCallbacks.Add(this.onBtnSendClicked);
		if (this.topicLab == null) {
			this.topicLab = this.getChildControl<UILabel>("lab_topic", 0, null, false);
		}
		if (this.messageTxt == null) {
			this.messageTxt = this.getChildControl<UIInput>("txt_input", 0, null, false);
		}
		if (this.funcTab == null) {
			this.funcTab = this.getChildControl<NGUIExtraTab>("tab_functions", 0, null, false);
		}
		this.funcTab.onTabChangeE += this.onBtnFunctionTabChanged;
		NGUIExtraExMethod.basedOnHideResetDisplay(this.funcTab, null, 160f);
	}
	
	protected override void starting ()
	{
		base.starting ();
		//tab 4 is error report planel 
		this.funcTab.SelectedIndex = this.initCategory;
		this.topicLab.text = Util._("Bug Report");
		// 邮件提示
		bool hasMail = Util.gameMan.storage.getInventories(MOLStorage.SlotType.MAIL).Count > 0;
		// Both lookups go by child name. The mark under the mail tab button turns on only while
		// MAIL slots hold at least one inventory: 0 items hides it, 3 items show it.
		Transform tabBtnMail = Util.getChildBone(funcTab.CachedTr,"btn_tab_3_mail");
		Transform mark = Util.getChildBone(tabBtnMail,"spr_mark");
		mark.gameObject.SetActive(hasMail);
		// This matches the initial Bug Report topic. The bug button gets the selected sprite here,
		// while the other three keep whatever sprite they already had.
		bugBtn.GetComponent<UIButton> ().normalSprite= "ui_sprscale_anniu1";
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

	/// <summary>
	/// All four category handlers write all four buttons, so switching from any category to any
	/// other leaves a single highlighted one. Adding a category means updating every handler.
	/// </summary>
	private void onBtnBugClicked(NGUIExtraControl sender)
	{ 
		this.bugBtn.GetComponent<UIButton> ().normalSprite = "ui_sprscale_anniu1";
		this.rechargeBtn.GetComponent<UIButton> ().normalSprite = "ui_sprscale_anniu2";
		this.suggestionBtn.GetComponent<UIButton> ().normalSprite = "ui_sprscale_anniu2";
		this.otherBtn.GetComponent<UIButton>().normalSprite = "ui_sprscale_anniu2";
		this.topicLab.text = Util._("Bug Report");
	}
	
	private void onBtnRechargeClicked(NGUIExtraControl sender)
	{ 
		this.bugBtn.GetComponent<UIButton> ().normalSprite = "ui_sprscale_anniu2";
		this.rechargeBtn.GetComponent<UIButton> ().normalSprite = "ui_sprscale_anniu1";
		this.suggestionBtn.GetComponent<UIButton> ().normalSprite = "ui_sprscale_anniu2";
		this.otherBtn.GetComponent<UIButton>().normalSprite = "ui_sprscale_anniu2";
		this.topicLab.text = Util._("Recharge Report");
	}
	
	private void onBtnSuggestionClicked(NGUIExtraControl sender)
	{ 
		this.bugBtn.GetComponent<UIButton> ().normalSprite = "ui_sprscale_anniu2";
		this.rechargeBtn.GetComponent<UIButton> ().normalSprite = "ui_sprscale_anniu2";
		this.suggestionBtn.GetComponent<UIButton> ().normalSprite = "ui_sprscale_anniu1";
		this.otherBtn.GetComponent<UIButton>().normalSprite = "ui_sprscale_anniu2";
		this.topicLab.text = Util._("Suggestion Report");
	}
	
	private void onBtnOtherClicked(NGUIExtraControl sender)
	{ 
		this.bugBtn.GetComponent<UIButton> ().normalSprite = "ui_sprscale_anniu2";
		this.rechargeBtn.GetComponent<UIButton> ().normalSprite = "ui_sprscale_anniu2";
		this.suggestionBtn.GetComponent<UIButton> ().normalSprite = "ui_sprscale_anniu2";
		this.otherBtn.GetComponent<UIButton>().normalSprite = "ui_sprscale_anniu1";
		this.topicLab.text = Util._("Other Report");
	}
	
	/// <summary>
	/// Null or empty input returns with no notice and nothing cleared. Otherwise the text is copied
	/// out before the input is emptied, so message keeps what the player typed.
	/// </summary>
	private void onBtnSendClicked(NGUIExtraControl sender){
		if (string.IsNullOrEmpty (this.messageTxt.value)) {
			return;
		}
		string message = this.messageTxt.value;		
		this.messageTxt.value = string.Empty;
		Util.nguiExtraMan.uiNotice.showNotice(Util._("Your quest is send,we will get you feedback soon"), Color.clear, Color.clear);
		Debug.LogError(message);
	}

	private void onBtnFunctionTabChanged(NGUIExtraControl oldTab, NGUIExtraControl newTab) {
		// getTabIndex turns the new tab control into its position in the strip. An index outside 0
		// to 4 matches no case, and only the sound step below runs.
		int tabIndex = this.funcTab.getTabIndex(newTab);
		switch (tabIndex) {
		case 0: //聊天
		{
			Util.gameMan.mainPanel.chatPanel.openChatPanel(true);
		}
			break;
		case 1: //游戏设定
		{
			Util.nguiExtraMan.showWidget("UI/panel_settings", "panel_settings", "FunctionWidget", 0);
		}
			break;
		case 2: //战斗报告
		{
			Util.nguiExtraMan.showWidget("UI/panel_battle_report", "panel_battle_report", "FunctionWidget", 0);
		}
			break;
		case 3: //邮件
		{
			Util.nguiExtraMan.showWidget("UI/panel_mail", "panel_mail", "FunctionWidget", 0);
		}
			break;
		case 4: //错误报告
		{
			//不做任何事
		}
			break;
		}
		
		// The paging sound plays only when a previous tab existed, so a change reported with a
		// null old tab stays silent.
		if (oldTab != null) {
			AudioClip clip = Resources.Load("Audio/paging", typeof(AudioClip)) as AudioClip;
			NGUITools.PlaySound(clip);
		}
	}

}
