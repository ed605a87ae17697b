/*
 * Runs the battle report screen. The sub tab picks a report category, a request goes to the
 * server, and the reply rebuilds the list by cloning a template row per report. Network callbacks
 * are added in initialize and removed in terminate. starting hides the parent widget and closing
 * shows it again. A successful area rob attack reply closes the panel and reopens a fresh one on
 * the rob sub tab.
 */
using System;
using System.Collections.Generic;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Org.ValvoLix.Roc;
using UnityEngine;

public sealed class BattleReportPanel : NGUIExtraWidget
{
	/// <summary>
	/// Vertical spacing between cloned rows: row i sits i*100 below the template, so row 3 is 300
	/// lower.
	/// </summary>
	private const Int32 BATTLE_REPORT_OFFSET_Y = 100;

	public BattleReportItem battleReportTemplate;

	public NGUIExtraButton closeBtn;

	public NGUIExtraTab funcTab;

	public NGUIExtraTab subFuncTab;

	public UIScrollView battleReportScrollView;

	private NGUIExtraWidget parentWidget;

	/// <summary>
	/// hideOther hides every function tab, then moves tab 2 into tab 0's slot and shows it alone.
	/// subTabIndex picks the starting category tab.
	/// </summary>
	public void setup (Int32 category, NGUIExtraWidget parentWidget, Boolean hideOther = false, Int32 subTabIndex = 0)
	{
		this.parentWidget = parentWidget;
		this.subFuncTab.selectedIndex = subTabIndex;
		if (hideOther) {
			Array.ForEach<NGUIExtraControl> (this.funcTab.tabs, delegate (NGUIExtraControl m) {
				m.gameObject.SetActive (false);
				return;
			});
			this.funcTab.tabs [2].transform.localPosition = this.funcTab.tabs [0].transform.localPosition;
			this.funcTab.tabs [2].gameObject.SetActive (true);
		}
		return;
	}

	protected override void initialize ()
	{
		base.initialize ();
		this.funcTab.onTabChangeE += onTabFunctionChanged;
		this.subFuncTab.onTabChangeE += onSubTabFunctionChanged;
		registerNetworkMessage ();
	}

	protected override void terminate ()
	{
		unregisterNetworkMessage ();
		base.terminate ();
	}

	private void registerNetworkMessage ()
	{
		// Both reply handlers must be removed with the same ids in unregisterNetworkMessage, or
		// they outlive the panel.
		MoeOfLegends.Util.gameMan.msgMan.addMessageCallback ((Byte)GameServerMajorId.MOL, (Int32)GameServerMinorId.BATTLE_REPORT_GET_RES, this.onBattleReportGetResponse, ThriftSerializerPool.getInstance ().getSerializer<BattleReportGetResponse> ().deserialize);
		MoeOfLegends.Util.gameMan.msgMan.addMessageCallback ((Byte)GameServerMajorId.MOL, (Int32)GameServerMinorId.AREA_ROB_ATTACK_RES, this.onAreaRobAttackResponse, ThriftSerializerPool.getInstance ().getSerializer<AreaRobAttackResponse> ().deserialize);
	}

	private void unregisterNetworkMessage ()
	{
		// Returns early when the game manager or its message manager is already gone.
		if (MoeOfLegends.Util.gameMan == null || MoeOfLegends.Util.gameMan.msgMan == null) {
			return;
		}
		MoeOfLegends.Util.gameMan.msgMan.removeMessageCallback ((Byte)GameServerMajorId.MOL, (Int32)GameServerMinorId.BATTLE_REPORT_GET_RES, this.onBattleReportGetResponse, ThriftSerializerPool.getInstance ().getSerializer<BattleReportGetResponse> ().deserialize, true);
		MoeOfLegends.Util.gameMan.msgMan.removeMessageCallback ((Byte)GameServerMajorId.MOL, (Int32)GameServerMinorId.AREA_ROB_ATTACK_RES, this.onAreaRobAttackResponse, ThriftSerializerPool.getInstance ().getSerializer<AreaRobAttackResponse> ().deserialize, true);
	}

	protected override void starting ()
	{
		base.starting ();
		// Tab 2 is this panel's own tab, so the tab handler opens nothing for it.
		this.funcTab.SelectedIndex = 2;
		if (this.parentWidget != null) {
			this.parentWidget.CachedGo.SetActive (false);
		}
		return;
	}

	internal override void closing ()
	{
		if (this.parentWidget != null) {
			this.parentWidget.CachedGo.SetActive (true);
		}
		base.closing ();
		return;
	}

	internal override void pushing (Boolean isIn, Single delay)
	{
		base.pushing (isIn, delay);
		return;
	}

	internal override void popping (Boolean isIn, Single delay)
	{
		base.popping (isIn, delay);
		return;
	}

	private void getBattleReports (BattleReportCategory category)
	{
		BattleReportGetRequest battleReportGetRequest = new BattleReportGetRequest ();
		battleReportGetRequest.Category = category;
		MoeOfLegends.Util.gameMan.msgMan.send<BattleReportGetRequest> ((Byte)battleReportGetRequest.MajorId, (Int32)battleReportGetRequest.MinorId, battleReportGetRequest, ThriftSerializerPool.getInstance ().getSerializer<BattleReportGetRequest> (null));
		return;
	}

	private void refreshBattleReports (List<BattleReportInfo> battleReports)
	{
		// Every sibling of the template except the template itself is destroyed, and the template
		// stays as the source for clones. Unity defers Destroy to the end of the frame, so this
		// child loop is not disturbed.
		foreach (Transform transform in this.battleReportTemplate.CachedTr.parent) {
			if (!transform.Equals (this.battleReportTemplate.CachedTr)) {
				UnityEngine.Object.Destroy (transform.gameObject);
			}
		}
		if (this.battleReportTemplate != null) {
			if (battleReports != null && battleReports.Count > 0) {
				Int32 i = 0;
				Int32 count = battleReports.Count;
				while (i < count) {
					BattleReportInfo battleReportInfo = battleReports [i];
					// Each clone goes under the template's parent with identity rotation and unit
					// scale, is made active and is handed its report.
					BattleReportItem battleReportItem = UnityEngine.Object.Instantiate (this.battleReportTemplate) as BattleReportItem;
					battleReportItem.name = "battle_report_" + i;
					battleReportItem.CachedTr.parent = this.battleReportTemplate.CachedTr.parent;
					battleReportItem.CachedTr.localPosition = new Vector3 (this.battleReportTemplate.CachedTr.localPosition.x, this.battleReportTemplate.CachedTr.localPosition.y - (Single)(BATTLE_REPORT_OFFSET_Y * i), this.battleReportTemplate.CachedTr.localPosition.z);
					battleReportItem.CachedTr.localRotation = Quaternion.identity;
					battleReportItem.CachedTr.localScale = Vector3.one;
					battleReportItem.CachedGo.SetActive (true);
					battleReportItem.setup (battleReportInfo);
					i++;
				}
				// Once the rows are placed, the scroll view position is reset.
				this.battleReportScrollView.ResetPosition ();
			}
		} else {
			Debug.LogError ("You must set battle report template first.");
		}
		return;
	}

	private void onBtnCloseClicked (NGUIExtraControl sender)
	{
		MoeOfLegends.Util.nguiExtraMan.destroyWidget (this);
		return;
	}

	private void onTabFunctionChanged (NGUIExtraControl oldTab, NGUIExtraControl newTab)
	{
		Int32 tabIndex = this.funcTab.getTabIndex (newTab);
		// Indexes 0, 1, 3 and 4 open chat, settings, mail or the gm panel. Index 2 opens nothing.
		switch (tabIndex) {
		case 0:
			MoeOfLegends.Util.gameMan.mainPanel.chatPanel.openChatPanel (true);
			break;
		case 1:
			MoeOfLegends.Util.nguiExtraMan.showWidget ("UI/panel_settings", "panel_settings", "FunctionWidget", 0);
			break;
		case 2:
			break;
		case 3:
			MoeOfLegends.Util.nguiExtraMan.showWidget ("UI/panel_mail", "panel_mail", "FunctionWidget", 0);
			break;
		case 4:
			MoeOfLegends.Util.nguiExtraMan.showWidget ("UI/panel_gm", "panel_gm", "FunctionWidget", 0);
			break;
		}
		if (oldTab != null) {
			// No paging sound plays when no previous tab is given.
			AudioClip clip = Resources.Load ("Audio/paging", typeof(AudioClip)) as AudioClip;
			NGUITools.PlaySound (clip);
		}
		return;
	}

	private void onSubTabFunctionChanged (NGUIExtraControl oldTab, NGUIExtraControl newTab)
	{
		Int32 tabIndex = this.subFuncTab.getTabIndex (newTab);
		// Each sub tab index maps to one category request; any index outside 0 to 3 throws.
		switch (tabIndex) {
		case 0:
			this.getBattleReports (BattleReportCategory.AREA_MINE);
			break;
		case 1:
			this.getBattleReports (BattleReportCategory.AREA_ROB);
			break;
		case 2:
			this.getBattleReports (BattleReportCategory.SINGLE_ARENA);
			break;
		case 3:
			this.getBattleReports (BattleReportCategory.SEND_FOLLOWER);
			break;
		default:
			throw new NotImplementedException ("Unknown battle report category.");
		}
		return;
	}

	internal Boolean onBattleReportGetResponse (Byte majorId, Int32 minorId, object msg)
	{
		BattleReportGetResponse battleReportGetResponse = msg as BattleReportGetResponse;
		if (battleReportGetResponse != null) {
			// A nonzero error code leaves the current list untouched.
			if (battleReportGetResponse.ErrorCode == 0) {
				this.refreshBattleReports (battleReportGetResponse.BattleReports);
			}
		} else {
			Debug.LogError ("Receive an interrupted BattleReportGetResponse message.");
		}
		return true;
	}

	internal Boolean onAreaRobAttackResponse (Byte majorId, Int32 minorId, object msg)
	{
		AreaRobAttackResponse areaRobAttackResponse = msg as AreaRobAttackResponse;
		if (areaRobAttackResponse != null) {
			if (areaRobAttackResponse.ErrorCode == 0) {
				// On success this panel is destroyed and a new one is shown after a delay. The new
				// panel is set up with sub tab 1, which requests area rob reports, and with no
				// parent widget.
				MoeOfLegends.Util.nguiExtraMan.destroyWidget (this);
				Action<NGUIExtraWidget> func = delegate (NGUIExtraWidget w) {
					BattleReportPanel battleReportPanel = w as BattleReportPanel;
					battleReportPanel.setup (1, null, false, 1);
					return;
				};
				MoeOfLegends.Util.nguiExtraMan.delayShowWidget ("UI/panel_battle_report", "panel_battle_report", func, this.tag, 0);
			}
		} else {
			Debug.LogError ("Receive an interrupted AreaRobAttackResponse message.");
		}
		return true;
	}
}
