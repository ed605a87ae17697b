/*
 * Single-arena NPC whose lock display and click handling depend on the game manager's single-arena
 * unlock test. Its chat bubble receives six localized lines.
 */
using UnityEngine;

using MoeOfLegends;

//////////////////////////////////////////////////
// NPC_单人竞技场
//////////////////////////////////////////////////
public class NPCSingleArena : NPCBase {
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
        // Localized label wrapped in NGUI white colour markup.
        return string.Format("[FFFFFF]{0}[-]", Util._("Single Arena"));
    }

    /// <summary>
    /// Consulted by unLockDetection to choose between this NPC's icon and the lock sprite; the
    /// check runs again on each hero-info or quest-reward message.
    /// </summary>
    protected override bool isUnlocked() {
        return Util.gameMan.isSingleArenaUnlocked();
    }

    public override void onClicked() {
        // Checked afresh at click time. When unlocked, the single-arena panel opens through the
        // loading path; otherwise the not-unlocked tip for the SingleArena unlock type is shown.
        if (Util.gameMan.isSingleArenaUnlocked()) {
            Util.nguiExtraMan.showWidgetWithLoading("UI/panel_single_arena", "panel_single_arena", null, "FunctionWidget");
        }
        else {
            Util.nguiExtraMan.uiNotice.showNotice(GameMan.getNotUnlockTipTxt((int)GameMan.QuestUnlockType.SingleArena, Util._("Single Arena")), Color.clear, Color.clear);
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
        // Called by loadResources once the name panel exists. It writes six localized strings into
        // the FSM variables currentText0 through currentText5, which the bubble's PlayMakerFSM
        // must define.
        PlayMakerObject chatBubble = Util.getChildBone(namePanel.CachedTr, "chat_bubble").GetComponent<PlayMakerObject>();
        chatBubble.PlayMakerFSM.Fsm.GetFsmString("currentText0").Value = Util._("Control yourself, control of the enemy");
        chatBubble.PlayMakerFSM.Fsm.GetFsmString("currentText1").Value = Util._("Sprinkle the household hands to achieve your dreams!");
        chatBubble.PlayMakerFSM.Fsm.GetFsmString("currentText2").Value = Util._("No matter the outcome you will obtain the arena rewards");
        chatBubble.PlayMakerFSM.Fsm.GetFsmString("currentText3").Value = Util._("The League will change, either!");
        chatBubble.PlayMakerFSM.Fsm.GetFsmString("currentText4").Value = Util._("Sorry, my eye is not for sale!");
        chatBubble.PlayMakerFSM.Fsm.GetFsmString("currentText5").Value = Util._("Fight, fight, fight!");
    }
    #endregion
}
