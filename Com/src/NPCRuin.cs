/*
 * Ruin NPC whose lock state and click action both follow the game manager's ruin unlock check. Its
 * chat bubble is given six localized lines.
 */
using UnityEngine;

using MoeOfLegends;

//////////////////////////////////////////////////
// NPC_遗迹
//////////////////////////////////////////////////
public class NPCRuin : NPCBase {
    //--------------------------------------------------
    // 来自Inspector面板的变量
    //--------------------------------------------------

    //--------------------------------------------------
    // 常量定义
    //--------------------------------------------------

    //--------------------------------------------------
    // 私有变量
    //--------------------------------------------------

    //--------------------------------------------------
    // 公共方法
    //--------------------------------------------------
    #region methods
    public override string getName() {
        // Localized label shown on the name panel, coloured white by NGUI markup.
        return string.Format("[FFFFFF]{0}[-]", Util._("Ruin"));
    }

    /// <summary>
    /// Drives the icon swap in unLockDetection, which runs again on hero-info and quest-reward
    /// messages.
    /// </summary>
    protected override bool isUnlocked() {
        return Util.gameMan.isRuinUnlocked();
    }

    public override void onClicked() {
        // The unlock state is queried again on each click. When locked, a notice built from the
        // Ruin unlock type and its localized name is shown instead of the panel.
        if (Util.gameMan.isRuinUnlocked()) {
            Util.nguiExtraMan.showWidgetWithLoading("UI/panel_ruin", "panel_ruin", null, "FunctionWidget");
        }
        else {
            Util.nguiExtraMan.uiNotice.showNotice(GameMan.getNotUnlockTipTxt((int)GameMan.QuestUnlockType.Ruin, Util._("Ruin")), Color.clear, Color.clear);
        }
    }
    #endregion
    
    //--------------------------------------------------
    // Unity回调方法
    //--------------------------------------------------
    #region Unity modular callback
    #endregion
    
    //--------------------------------------------------
    // 私有方法
    //--------------------------------------------------
    #region privates
    protected override void updateDialogue() {
        // Fills the FSM string variables currentText0 to currentText5 on the bubble's
        // PlayMakerFSM. The FSM must declare all six names, and the panel must already have a
        // chat_bubble child, as it does when loadResources calls this.
        PlayMakerObject chatBubble = Util.getChildBone(namePanel.CachedTr, "chat_bubble").GetComponent<PlayMakerObject>();
        chatBubble.PlayMakerFSM.Fsm.GetFsmString("currentText0").Value = Util._("As handsome as I usually is the protagonist!");
        chatBubble.PlayMakerFSM.Fsm.GetFsmString("currentText1").Value = Util._("Is the time to show real technology!");
        chatBubble.PlayMakerFSM.Fsm.GetFsmString("currentText2").Value = Util._("What remains hidden in some good stuff?");
        chatBubble.PlayMakerFSM.Fsm.GetFsmString("currentText3").Value = Util._("Climb over the ruins? Reset and then continue!");
        chatBubble.PlayMakerFSM.Fsm.GetFsmString("currentText4").Value = Util._("Adventure is really satisfying!");
        chatBubble.PlayMakerFSM.Fsm.GetFsmString("currentText5").Value = Util._("If it were not for appearance fees I would go on an adventure!");
    }
    #endregion
}
