/*
 * NPC for the Shoot Wild feature. Its lock display and click action follow the game manager's
 * shot-wild unlock test, and its chat bubble gets six localized lines.
 */
using UnityEngine;

using MoeOfLegends;

//////////////////////////////////////////////////
// NPC_追击悬赏
//////////////////////////////////////////////////
public class NPCWanted : NPCBase {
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
        // Label text is Shoot Wild, rendered white through NGUI colour markup.
        return string.Format("[FFFFFF]{0}[-]", Util._("Shoot Wild"));
    }

    /// <summary>
    /// unLockDetection uses this to show either the NPC icon or the lock sprite, and it runs again
    /// whenever hero info or a quest reward arrives.
    /// </summary>
    protected override bool isUnlocked() {
        return Util.gameMan.isShotWildUnlocked();
    }

    public override void onClicked() {
        // Unlock is queried again on every click. A locked click shows the not-unlocked tip for
        // the ShootWild unlock type instead of opening panel_shoot_wild with loading.
        if (Util.gameMan.isShotWildUnlocked()) {
            Util.nguiExtraMan.showWidgetWithLoading("UI/panel_shoot_wild", "panel_shoot_wild", null, "FunctionWidget");
        }
        else {
            Util.nguiExtraMan.uiNotice.showNotice(GameMan.getNotUnlockTipTxt((int)GameMan.QuestUnlockType.ShootWild, Util._("Shoot Wild")), Color.clear, Color.clear);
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
        // Runs from loadResources after the panel exists. It sets the FSM strings currentText0 to
        // currentText5 on the chat_bubble child's PlayMakerFSM, which must declare them.
        PlayMakerObject chatBubble = Util.getChildBone(namePanel.CachedTr, "chat_bubble").GetComponent<PlayMakerObject>();
        chatBubble.PlayMakerFSM.Fsm.GetFsmString("currentText0").Value = Util._("The bad guys are always too much, so little time~");
        chatBubble.PlayMakerFSM.Fsm.GetFsmString("currentText1").Value = Util._("Want one more time?");
        chatBubble.PlayMakerFSM.Fsm.GetFsmString("currentText2").Value = Util._("The reward can provide additional experience for you!");
        chatBubble.PlayMakerFSM.Fsm.GetFsmString("currentText3").Value = Util._("The reward of higher quality, the more experience!");
        chatBubble.PlayMakerFSM.Fsm.GetFsmString("currentText4").Value = Util._("Please cooperate with the police work, come with me");
        chatBubble.PlayMakerFSM.Fsm.GetFsmString("currentText5").Value = Util._("Frank, who resist!");
    }
    #endregion
}
