/*
 * Shows one battle report as a list row. It formats the report text with the attacker, defender
 * and date. For an area rob report made by another player, it offers a button that sends an area
 * rob attack back at that attacker. setup must be called before starting, because starting reads
 * the stored report.
 */
using System;
using System.Collections.Generic;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Org.ValvoLix.Roc;
using UnityEngine;

public sealed class BattleReportItem : NGUIExtraSubWidget
{
	public UILabel contentLab;

	public NGUIExtraButton robBtn;

	private BattleReportInfo battleReportInfo;

	public void setup (BattleReportInfo battleReportInfo)
	{
		this.battleReportInfo = battleReportInfo;
		return;
	}

	protected override void initialize ()
	{
		base.initialize ();
		if (contentLab == null) {
			contentLab = this.getChildControl<UILabel> ("lab_content", 0, null, false);
		}
		if (robBtn == null) {
			robBtn = this.getChildControl<NGUIExtraButton> ("btn_rob", 0, null, false);
		}
		robBtn.clickCallbacks.Add (new NGUIExtraControl.ClickCallback (this.onBtnRobClicked));
		return;
	}

	protected override void starting ()
	{
		base.starting ();
		DateTime dateTimeByUnixTime = MoeOfLegends.Util.unixTimeInMillisToDateTime (battleReportInfo.Time);
		String text = battleReportInfo.Content;
		// For send-follower reports, everything from the first occurrence of the localized
		// "SEND_FLOWER_TRIM" text to the end is cut off. If that text is absent, the content is
		// kept whole.
		if (battleReportInfo.Category == BattleReportCategory.SEND_FOLLOWER) {
			Int32 num = battleReportInfo.Content.IndexOf (MoeOfLegends.Util.@_ ("SEND_FLOWER_TRIM"));
			text = ((num <= -1) ? battleReportInfo.Content : battleReportInfo.Content.Remove (num, battleReportInfo.Content.Length - num));
		}
		// The content acts as the format string: {0} is the attacker name, {1} the defender name
		// and {2} the report date as a short date.
		String str = String.Format (text, battleReportInfo.AttackerName, battleReportInfo.DefenderName, dateTimeByUnixTime.ToShortDateString ());
		// Where the player's own role name appears inside this color tag, it is replaced by the
		// localized "you".
		contentLab.text = str.Replace ("[ffd629]" + MoeOfLegends.Util.gameMan.hero.roleName + "[-]", MoeOfLegends.Util.@_ ("you"));
		// The rob button is hidden and the label widened to 732 for any report that is not an area
		// rob, or a rob the player made. Otherwise the label shrinks to 570 to leave room for the
		// button.
		if (battleReportInfo.Category != BattleReportCategory.AREA_ROB || battleReportInfo.AttackerName.Equals (MoeOfLegends.Util.gameMan.hero.roleName)) {
			contentLab.width = 732;
			robBtn.CachedGo.SetActive (false);
		} else {
			contentLab.width = 570;
			robBtn.CachedGo.SetActive (true);
		}
		return;
	}

	protected override void terminate ()
	{
		base.terminate ();
		return;
	}

	private void onBtnRobClicked (NGUIExtraControl sender)
	{
		// The busy flag set below blocks repeat sends for 5f after a request.
		if (MoeOfLegends.Util.gameMan.isDoing (GameMan.DoingThing.ROB_OPERATION)) {
			return;
		}
		// With token slot 8 at zero or below, the no-more-area-rob handler runs and nothing is
		// sent.
		if (MoeOfLegends.Util.gameMan.tokens.values [8] <= 0L) {
			MoeOfLegends.Util.gameMan.tokens.onNoMoreAreaRobCount ();
			return;
		}
		AreaRobAttackRequest areaRobAttackRequest = new AreaRobAttackRequest ();
		areaRobAttackRequest.TargetId = battleReportInfo.AttackerId;
		MoeOfLegends.Util.gameMan.msgMan.send<AreaRobAttackRequest> ((Byte)areaRobAttackRequest.MajorId, (Int32)areaRobAttackRequest.MinorId, areaRobAttackRequest, ThriftSerializerPool.getInstance ().getSerializer<AreaRobAttackRequest> (null));
		MoeOfLegends.Util.gameMan.setDoing (GameMan.DoingThing.ROB_OPERATION, 5f);
		return;
	}
}
