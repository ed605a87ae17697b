/*
 * NPC that opens the challenge map panel on click and always shows as unlocked. It hides its chat
 * bubble instead of filling in lines.
 */
using UnityEngine;

using MoeOfLegends;

//////////////////////////////////////////////////
// NPC_挑战使者
//////////////////////////////////////////////////
public class NPCChallengeAmbassador : NPCBase {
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
        // The [FFFFFF]…[-] markup is NGUI colour encoding, which renders the localized label in
        // white.
        return string.Format("[FFFFFF]{0}[-]", Util._("Area Challenge"));
    }
	
	public override void onClicked() {
        // Opens the widget directly, with no loading step and no lock check.
        Util.nguiExtraMan.showWidget("UI/panel_challenge_map", "panel_challenge_map", "FunctionWidget");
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
        // Runs from loadResources after the panel exists. The panel must have a chat_bubble child
        // carrying a PlayMakerObject, which is then deactivated.
        PlayMakerObject chatBubble = Util.getChildBone(namePanel.CachedTr, "chat_bubble").GetComponent<PlayMakerObject>();
        chatBubble.gameObject.SetActive(false);
    }
    #endregion
}
