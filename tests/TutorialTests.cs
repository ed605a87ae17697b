using MoeOfLegends;
using Xunit;

namespace Tests
{
    /// Jobs 8, 10 and 11: the guide, the pet dialogue and the FAQ.
    public class TutorialTests : TestGame
    {
        private const string DIALOGUE = ROOT + "panel_guide_dialogue/";
        private const string ARROW = ROOT + "panel_guide/panel/arrow_3/";

        public TutorialTests()
        {
            server.keepRolesPerAccount = true;
        }

        /// Logs out through the chat screen's Settings tab and signs the account in again: its role
        /// enters once more.
        private string relogin(string account)
        {
            run("click " + ROOT + "panel_main/panel_chat/panel/btn_chat", "wait 1",
                "click " + ROOT + "panel_chat/tab_functions/btn_tab_settings", "wait 1",
                "click " + ROOT + "panel_settings/btn_logout", "wait 2");
            return run("click " + ROOT + "panel_login2/btn_llogin", "wait 1", "type PP Login View/input_account " + account, "wait 5");
        }

        [Fact]
        public void theTownGuideIsFollowedToItsEndAndDoesNotComeBackOnTheNextLogin()
        {
            reachHud("gina", "Gina");
            string screen = relogin("gina");
            Assert.Contains(DIALOGUE + "dialogue/lab_dialogue label \"Welcome to town!", screen);

            screen = run("click " + DIALOGUE + "dialogue", "wait 0.5");
            Assert.Contains(DIALOGUE + "right_name/lab_right_name label \"Gina\"", screen);

            screen = run("click " + DIALOGUE + "dialogue", "wait 0.5");
            Assert.DoesNotContain(DIALOGUE, screen);
            Assert.Contains(ARROW + "lab_text label \"Tap Chat to talk with everyone\"", screen);
            Assert.Contains(ARROW + "boards/spr_frame", screen);

            // Another control does not finish the step; the one it names does.
            screen = run("click " + ROOT + "panel_main/panel_head/panel_right/sld_power/btn_add_power", "wait 0.5",
                "click " + ROOT + "ui_notice/root/panel_notice_prompt/btn_cancel", "wait 0.5");
            Assert.Contains(ARROW + "lab_text", screen);
            screen = run("click " + ROOT + "panel_main/panel_chat/panel/btn_chat", "wait 1");
            Assert.DoesNotContain(ARROW, screen);
            Assert.Equal(700001020, Util.settingMan.finishedGuideId);
            Assert.Contains(DIALOGUE + "dialogue/lab_dialogue label \"Here the whole server talks.", screen);

            run("click " + DIALOGUE + "dialogue", "wait 0.5", "click " + ROOT + "panel_chat/btn_close", "wait 1");
            screen = relogin("gina");
            Assert.Contains("lab_role_name label \"[ff770d]Gina[-]", screen);
            Assert.DoesNotContain("panel_guide_dialogue", screen);
            Assert.DoesNotContain(ARROW, screen);
        }
    }
}
