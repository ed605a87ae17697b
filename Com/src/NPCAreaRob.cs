/*
 * Defines the Rob NPC. When robbing is unlocked, a click opens the rob panel with a loading screen
 * in the FunctionWidget group. Otherwise it shows a not-unlocked tip. updateDialogue fills the six
 * chat bubble text slots read by the bubble's FSM.
 */
using UnityEngine;

using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

using u = MoeOfLegends.Util;

public class NPCAreaRob : NPCBase {

	public NPCAreaRob() {
	}

	public override string getName() {
		return string.Format("[FFFFFF]{0}[-]", u._("Rob"));
	}

	protected override bool isUnlocked() {
		return u.gameMan.isRobUnlocked();
	}

	public override void onClicked() {
		if (u.gameMan.isRobUnlocked()) {
			// Unlike the mine panel, this one passes a null callback and the FunctionWidget group
			// name.
			u.nguiExtraMan.showWidgetWithLoading("UI/panel_rob", "panel_rob", null, "FunctionWidget");
		}
		else {
			u.nguiExtraMan.uiNotice.showNotice(GameMan.getNotUnlockTipTxt(35, u._("Rob")), Color.clear, Color.clear);
		}
	}

	protected override void updateDialogue() {
		// Fills currentText0 through currentText5, which the bubble's FSM reads, with localised
		// lines.
		PlayMakerObject chatBbl = u.getChildBone(namePanel.CachedTr, "chat_bubble").GetComponent<PlayMakerObject>();
		chatBbl.PlayMakerFSM.Fsm.GetFsmString("currentText0").Value = u._("Play robbing? You can get silver coins!");
		chatBbl.PlayMakerFSM.Fsm.GetFsmString("currentText1").Value = u._("Begin to kill them all!");
		chatBbl.PlayMakerFSM.Fsm.GetFsmString("currentText2").Value = u._("Crude behavior, my favorite...");
		chatBbl.PlayMakerFSM.Fsm.GetFsmString("currentText3").Value = u._("Need honor? Come on robbing!");
		chatBbl.PlayMakerFSM.Fsm.GetFsmString("currentText4").Value = u._("Good luck, i am bodeful blade!");
		chatBbl.PlayMakerFSM.Fsm.GetFsmString("currentText5").Value = u._("Look really dou b, hahaha.");
	}

}
