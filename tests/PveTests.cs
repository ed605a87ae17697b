using Xunit;

namespace Tests
{
    /// PvE (issue 18): the campaign's chapter map and stages from the challenge ambassador, the
    /// pre-battle team panel, the stage fight and the way back to the chapter, star rewards, sweeps;
    /// the chapter bosses, ruins, the wild hunt and the world boss.
    public class PveTests : TestGame
    {
        const string MAP = ROOT + "panel_challenge_normal_map_20000100/";
        const string POINTS = MAP + "maps/challenge_normal_map_1/panel/";

        /// Wins the fight that the server's FightBeginNotify2 started, through the result panel and the cards.
        string winFight()
        {
            return run("wait 3", "click " + ROOT + "panel_fight_bar/panel_right/continue/btn_continue", "wait 14",
                "click " + ROOT + "panel_fight_win/btn_finish", "wait 2", "click " + ROOT + "panel_treasure_cards/btn_ok", "wait 3",
                "click " + ROOT + "panel_treasure_cards/grid/card_0", "wait 2", "click " + ROOT + "panel_treasure_cards/btn_ok", "wait 5");
        }

        static void shows(string screen, params string[] lines)
        {
            foreach (string line in lines) Assert.Contains(line, screen);
        }

        [Fact]
        public void aChapterStageFoughtWithTheTeamPanelComesBackClearedAndPaysItsStarReward()
        {
            reachHud("camp", "Camper");
            string screen = run("click challenge_ambassador/challenge_ambassador", "wait 1");
            shows(screen, ROOT + "panel_challenge_map/chapters/btn_chapter_0/lab_text label \"Chapter 1: Green Meadow\"",
                ROOT + "panel_challenge_map/chapters/btn_chapter_1 [button disabled]");

            shows(run("click " + ROOT + "panel_challenge_map/chapters/btn_chapter_0", "wait 3"), MAP + "lab_chapter_name label \"Chapter 1: Green Meadow\"",
                MAP + "info/lab_exp label \"60\"",
                MAP + "info/btn_mop_up [button disabled]");

            // The team panel shows the stage's slimes and the role's formation; its battle button starts the fight.
            shows(run("click " + MAP + "maps/challenge_normal_map_1/btn_fight", "wait 2"), ROOT + "panel_friend_join_battle/enemies/enemy_1/spr_type sprite ui_spr_wufang",
                ROOT + "panel_friend_join_battle/slots/slot_1/spr_icon sprite knight");
            run("click " + ROOT + "panel_friend_join_battle/btn_start_war");

            // Back on the chapter: the stage has three stars, the next one asks for level 2.
            shows(winFight(), POINTS + "point_0/spr_star3 sprite",
                POINTS + "point_1/spr_main_flag/lab_text label \"Require2level unlock\"",
                MAP + "info/btn_mop_up [button]");

            shows(run("click " + MAP + "btn_star_reward", "wait 1"), ROOT + "panel_challenge_reward2/items/item_0/lab_condition label \" 1/1\"",
                ROOT + "panel_challenge_reward2/items/item_0/btn_reward_slot_0/lab_name label \"Silver Coins\"");
            shows(run("click " + ROOT + "panel_challenge_reward2/items/item_0/btn_action", "wait 1"), ROOT + "panel_challenge_reward2/items/item_0/btn_action/lab_text label \"Accepted\"",
                ROOT + "panel_challenge_reward2/items/item_1/btn_action/lab_text label \"Cant take star reward\"");

            // A sweep with none left for the day offers to buy some; bought, the sweep spends stamina and deals cards.
            const string MOP = ROOT + "panel_mop_up/mop_up/";
            run("click " + ROOT + "panel_challenge_reward2/btn_close", "click " + MAP + "info/btn_mop_up", "wait 1");
            screen = run("click " + MOP + "btn_mop_up", "wait 1");
            shows(screen, MOP + "lab_total_times label \"Today can mop up: [f65d42]0[-]\"",
                "panel_notice_prompt/lab_message label \"Pay 20 gold\\ncoins to get\\nmore mop up\\ncount.\"");
            screen = run("click " + ROOT + "ui_notice/root/panel_notice_prompt/btn_ok", "wait 1");
            Assert.Contains(MOP + "lab_total_times label \"Today can mop up: [00ff00]5[-]\"", screen);
            screen = run("click " + MOP + "btn_mop_up", "wait 2");
            shows(screen, MOP + "lab_power label \"Current physical power: [43ff3e]55[-]\"",
                ROOT + "panel_treasure_cards/btn_ok/lab_text label \"Shuffle\"");
        }
    }
}
