/*
 * Defines the Mine War NPC. Clicking it opens the mine map with a loading screen once mining is
 * unlocked. Otherwise it shows a not-unlocked tip. Its chat bubble lines are written into six FSM
 * string variables, currentText0 through currentText5, on the chat_bubble under the name panel.
 */
using UnityEngine;

using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

using u = MoeOfLegends.Util;

public class NPCAreaMine : NPCBase {

	public NPCAreaMine() {
	}

	public override string getName() {
		return string.Format("[FFFFFF]{0}[-]", u._("Mine War"));
	}

	protected override bool isUnlocked() {
		return u.gameMan.isMineUnlocked();
	}

	public override void onClicked() {
		// The same unlock check backs isUnlocked, so the NPC's state and the click result stay
		// consistent.
		if (u.gameMan.isMineUnlocked()) {
			u.nguiExtraMan.showWidgetWithLoading("UI/panel_mine_map", "panel_mine_map");
		}
		else {
			u.nguiExtraMan.uiNotice.showNotice(GameMan.getNotUnlockTipTxt(36, u._("Mine War")), Color.clear, Color.clear);
		}
	}

	protected override void updateDialogue() {
		// Assumes the name panel has a chat_bubble child with a PlayMakerObject. Each slot gets
		// one of six lines, and the FSM picks among them.
		PlayMakerObject chatBbl = u.getChildBone(namePanel.CachedTr, "chat_bubble").GetComponent<PlayMakerObject>();
		chatBbl.PlayMakerFSM.Fsm.GetFsmString("currentText0").Value = u._("Mine is defended by me!");
		chatBbl.PlayMakerFSM.Fsm.GetFsmString("currentText1").Value = u._("Shine silver is begin from coal!");
		chatBbl.PlayMakerFSM.Fsm.GetFsmString("currentText2").Value = u._("Watch your hill, rob mine is lawful!");
		chatBbl.PlayMakerFSM.Fsm.GetFsmString("currentText3").Value = u._("What you face, is the pure power!");
		chatBbl.PlayMakerFSM.Fsm.GetFsmString("currentText4").Value = u._("My hammer is huge, but i am not Big Hammer.");
		chatBbl.PlayMakerFSM.Fsm.GetFsmString("currentText5").Value = u._("Your contract will expire soon~");
	}

}
