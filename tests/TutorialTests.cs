/*
 * Drives the game UI through TestGame's scripted clicks, waits and typing, and reads each returned
 * screen dump of paths, labels and states. It covers the town guide until it finishes and its
 * absence after logging in again, the opening lines of the tutorial fight, the one-time story of
 * the first gift hero of a type, and the FAQ questionnaire that appears after a level-up. Roles
 * are kept per account so a logout and login can return to the same role.
 */
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using MoeOfLegends;
using Xunit;

namespace Tests
{
    /// The guide, the pet dialogue and the FAQ.
    public class TutorialTests : TestGame
    {
        /// <summary>
        /// Path of the guide dialogue panel whose skip button the fight test presses.
        /// </summary>
        private const string DIALOGUE = ROOT + "panel_guide_dialogue/";

        public TutorialTests()
        {
            // The first test logs out and back in with the same account and expects the same role,
            // which needs this setting.
            server.keepRolesPerAccount = true;
        }

        [Fact]
        public void theTownGuideIsFollowedToItsEndAndDoesNotComeBackOnTheNextLogin()
        {
            string screen = reachHud("gina", "Gina");
            Assert.Contains(ROOT + "panel_guide/panel/arrow_3/lab_text label \"Tap Chat to talk with everyone\"", screen);

            // The control the step names finishes it, and the next step begins on the screen that
            // opens, with the dark boards beside its spotlight: a tap there lands on a board, so the
            // stamina prompt does not open and the step stays.
            screen = run("click " + ROOT + "panel_main/panel_chat/panel/btn_chat", "wait 1");
            // Once the chat step is gone from the screen, the next step's arrow is looked for.
            Assert.DoesNotContain("arrow_3", screen);
            Assert.Contains(ROOT + "panel_guide/panel/arrow_1/lab_text label \"The Settings tab holds the log out\"", screen);
            Assert.Contains(ROOT + "panel_guide/panel/arrow_1/boards/board_left [clickable]", screen);
            // This tap falls beside the spotlight, so it checks that the guide's boards block it.
            screen = run("click " + ROOT + "panel_main/panel_head/panel_right/sld_power/btn_add_power", "wait 0.5");
            Assert.DoesNotContain("panel_notice_prompt", screen);
            Assert.Contains(ROOT + "panel_guide/panel/arrow_1/lab_text", screen);
            screen = run("click " + ROOT + "panel_chat/tab_functions/btn_tab_settings", "wait 1");
            Assert.DoesNotContain("arrow_1", screen);
            // After the settings tab is tapped, the device setting holds the guide id that the
            // guide finished on.
            Assert.Equal(700001020, Util.settingMan.finishedGuideId);

            run("click " + ROOT + "panel_settings/btn_logout", "wait 2");
            // Types the account name into the login view and waits for the role to load.
            screen = run("click " + ROOT + "panel_login2/btn_llogin", "wait 1", "type PP Login View/input_account gina", "wait 5");
            // The role name appears with a color tag around it.
            Assert.Contains("lab_role_name label \"[ff770d]Gina[-]", screen);
            Assert.DoesNotContain("panel_guide/panel/arrow", screen);
            // Pressing chat again, which finished the first step before, brings no arrow back.
            screen = run("click " + ROOT + "panel_main/panel_chat/panel/btn_chat", "wait 1");
            Assert.DoesNotContain("panel_guide/panel/arrow", screen);
        }

        [Fact]
        public void theTutorialFightOpensWithTheSlimesLineAndTheRolesAnswer()
        {
            enterAsNewRole("fia", "Fia");
            meetGiftHeroes();
            // Skipping the guide dialogue leads straight into the scene dialogue of the fight.
            string screen = run("click " + DIALOGUE + "skip", "wait 3");
            Assert.Contains(ROOT + "panel_scene_dialogue/right_name/lab_right_name label \"Slime\"", screen);
            Assert.Contains(ROOT + "panel_scene_dialogue/dialogue/lab_dialogue label \"Blub! Nobody passes the road to town!\"", screen);

            // Tapping the dialogue moves on to the next line, now spoken from the left by the
            // role.
            screen = run("click " + ROOT + "panel_scene_dialogue/dialogue", "wait 0.5");
            Assert.Contains(ROOT + "panel_scene_dialogue/left_name/lab_left_name label \"Fia\"", screen);
            Assert.Contains(ROOT + "panel_scene_dialogue/dialogue/lab_dialogue label \"Then we go through you.\"", screen);
        }

        [Fact]
        public void theFirstGiftHeroOfAPetTypeTellsItsStoryOnce()
        {
            // Puts the device flag for type 0 back first, so a run before this one cannot stop the
            // story from showing.
            Util.settingMan.setFirstGotPet(0, false);   // no pet of the gift heroes' type met yet on this device
            string screen = enterAsNewRole("pia", "Pia");
            Assert.Contains(ROOT + "panel_pet_dialogue/right_name/lab_right_name label \"Paladin\"", screen);
            Assert.Contains(ROOT + "panel_pet_dialogue/dialogue/lab_dialogue label \"By my oath, summoner, my shield is yours.\"", screen);
            // Each tap on the dialogue moves it one line, and the second tap closes the panel.
            screen = run("click " + ROOT + "panel_pet_dialogue/dialogue", "wait 0.5");
            Assert.Contains(ROOT + "panel_pet_dialogue/left_name/lab_left_name label \"Pia\"", screen);
            Assert.Contains(ROOT + "panel_pet_dialogue/dialogue/lab_dialogue label \"Then we walk the road together.\"", screen);
            screen = run("click " + ROOT + "panel_pet_dialogue/dialogue", "wait 0.5");
            Assert.DoesNotContain("panel_pet_dialogue", screen);

            // The next hero is of the same type: no story again.
            screen = run("click " + ROOT + "panel_special_show_lottery_hero/spr_click_background", "wait 1");
            Assert.DoesNotContain("panel_pet_dialogue", screen);
            Assert.False(Util.settingMan.isFirstGotPet(0));
        }

        [Fact]
        public void theLevelTheStarterBagBringsPutsTheFaqOnTheHudAndItsQuestionnaireIsAnsweredForItsReward()
        {
            PlayerFaqRewardRequest sent = null;
            // Keeps the last faq reward request sent; other requests hit the `?? sent` and leave
            // the captured one as it was.
            server.received = request => sent = request as PlayerFaqRewardRequest ?? sent;
            string screen = reachHud("faye", "Faye");
            // The FAQ button is not on the HUD before the level-up.
            Assert.DoesNotContain("btn_faq", screen);
            const string BAG = ROOT + "panel_smithy2/equipment/backpack/", FAQ = ROOT + "panel_faq/", TOG = FAQ + "grid/tog_choose(Clone)";
            // Opens the smithy, goes to the other tab, opens the bag item's tooltip and uses it
            // with the right button.
            run("click " + ROOT + "panel_main/panel_function/panel/btn_smithy", "wait 3", "click " + BAG + "tab_filters/btn_tab_other", "wait 1",
                "click " + BAG + "bag_panel_point/sub_bag/btn_inv_template", "wait 1", "click " + ROOT + "ui_tooltip/tooltip_0/buttons/btn_right", "wait 2");
            // The summoner upgrade panel opened by the level-up has to be closed before the HUD
            // shows the FAQ button.
            screen = run("click " + ROOT + "panel_summoner_upgrade/btn_exit_continue", "wait 1", "click " + ROOT + "panel_smithy2/btn_close", "wait 1");
            Assert.Contains(ROOT + "panel_main/panel_icon/panel/btn_faq/lab_text label \"FAQ\"", screen);

            // One question at a time; the second of the row is the last (submit), and takes at most two choices.
            screen = run("click " + ROOT + "panel_main/panel_icon/panel/btn_faq", "wait 2", "click " + TOG + "#2", "click " + FAQ + "btn_next", "wait 1");
            Assert.Contains(FAQ + "lab_desc label \"Which part do you like most?\"", screen);
            Assert.Contains(FAQ + "btn_next/lab_text label \"faq:submit\"", screen);
            // The third choice goes over the limit of two, so a notice appears and toggle #4 stays
            // off.
            screen = run("click " + TOG, "click " + TOG + "#3", "click " + TOG + "#4", "wait 0.5");
            Assert.Contains("panel_notice_board/panel/lab_text label \"faq:answer\nreached its\nlimit", screen);
            Assert.Contains(TOG + "#4 toggle off", screen);

            screen = run("click " + FAQ + "btn_next", "wait 2");
            Assert.Equal(1, sent.FaqCode);
            // One answer is sent for each of the two questions.
            Assert.Equal(new sbyte[] { 2, 5 }, sent.Answers.ConvertAll(a => a.Answer).ToArray());
            Assert.Contains("PlayerFaq\nSuccess\n[fcfa35]Get Gold\nCoinx20[-]\nGet Silver\nCoinx2000", screen);
            // After the reward the FAQ button leaves the HUD.
            Assert.DoesNotContain("btn_faq", screen);
        }
    }
}
