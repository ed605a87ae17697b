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
        public void aChapterStageFoughtWithTheTeamPanelComesBackClearedPaysItsStarRewardAndSweepsThenTheBossTrialsOpen()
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
                "panel_notice_prompt/lab_message label \"Pay 20 gold\ncoins to get\nmore mop up\ncount.\"");
            screen = run("click " + ROOT + "ui_notice/root/panel_notice_prompt/btn_ok", "wait 1");
            Assert.Contains(MOP + "lab_total_times label \"Today can mop up: [00ff00]5[-]\"", screen);
            screen = run("click " + MOP + "btn_mop_up", "wait 2");
            shows(screen, MOP + "lab_power label \"Current physical power: [43ff3e]55[-]\"",
                ROOT + "panel_treasure_cards/btn_ok/lab_text label \"Shuffle\"");

            // The sweep's experience brings level 5: the boss trials open from the chapter map.
            const string BOSS = ROOT + "panel_challenge_boss/";
            run("click " + ROOT + "panel_treasure_cards/btn_ok", "wait 3", "click " + ROOT + "panel_treasure_cards/grid/card_0", "wait 2",
                "click " + ROOT + "panel_treasure_cards/btn_ok", "wait 1", "click " + ROOT + "panel_summoner_upgrade/btn_exit_continue", "wait 1",
                "click " + ROOT + "panel_mop_up/btn_close", "click " + MAP + "btn_close", "wait 1");
            shows(run("click " + ROOT + "panel_challenge_map/btn_boss", "wait 3"), BOSS + "bosses/boss_0/cs/lab_cs label \"Ogre King\"",
                BOSS + "bosses/boss_1/lock_info/lab_unlock_tip label \"Lv.8\"");
            Assert.Contains("lab_text label \"The\nchallenge\nteam is\nlocked\"",
                run("click " + BOSS + "bosses/boss_1", "wait 1", "click " + BOSS + "btn_challenge", "wait 1"));
            run("click " + BOSS + "bosses/boss_0", "wait 1", "click " + BOSS + "btn_challenge", "wait 2", "click " + ROOT + "panel_friend_join_battle/btn_start_war");
            Assert.Contains(BOSS + "bosses/boss_0/lab_count label \"Remain count 1/3\"", winFight());
            Assert.Contains(ROOT + "panel_fight_mop/btn_finish [button]", run("click " + BOSS + "btn_mop_up", "wait 3"));
        }

        [Fact]
        public void theWantedNpcListsTodaysHuntWhichAsksForALevelTheWorldBossItsDamageListAndTheRuinsFightComesBackToTheRuin()
        {
            reachHud("hunt", "Hunter");
            const string WILD = ROOT + "panel_shoot_wild/";
            shows(run("click wanted/wanted", "wait 2"), WILD + "items/wild_0/lab_name label \"",
                WILD + "items/wild_0/btn_party/lab_level label \"[dc2525]Lv.5[-]\"", WILD + "chapters/chapter_0/lab_text label \"Wild Hunt: ");
            Assert.Contains("lab_text label \"Need higher", run("click " + WILD + "items/wild_0/btn_challenge", "wait 1"));

            // The world boss, inside its window all day: the HUD's button asks the server for the boss and its damage list.
            const string BOSS = ROOT + "panel_worldboss2/";
            shows(run("click " + WILD + "btn_close", "wait 1", "click " + ROOT + "panel_main/panel_icon/panel/btn_world_boss", "wait 3"),
                BOSS + "lab_name label \"Dragon\"", BOSS + "lab_hp label \"64000/100000\"", BOSS + "damage/others/item_0/lab_name label \"[ffd629]Dante[-]\"",
                BOSS + "damage/others/item_2/lab_name label \"[ff770d]Hunter[-]\"", BOSS + "damage/self/item_self/lab_damage label \"6.00%\"");
            Assert.Contains("panel_notice_prompt/lab_message label \"Gold Coins", run("click " + BOSS + "btn_add_buff", "wait 1"));

            // The ruin's floor; its fight, from the formation panel, is lost and comes back to the ruin.
            const string RUIN = ROOT + "panel_ruin/";
            shows(run("click " + ROOT + "ui_notice/root/panel_notice_prompt/btn_cancel", "click " + BOSS + "btn_close", "wait 1", "click ruin/ruin", "wait 2"),
                RUIN + "lab_floor label \"Ruin floor [EB6161]1[-]\"", RUIN + "left_bar/sld0/lab_name label \"Knight\"", RUIN + "left_bar/lab_hero_name label \"Hunter\"");
            Assert.Contains(ROOT + "panel_fight_fall/btn_finish", run("click " + RUIN + "normal/btn_start", "wait 2",
                "click " + ROOT + "panel_quick_formation/btn_start_war", "wait 3", "click " + ROOT + "panel_fight_bar/panel_right/continue/btn_continue", "wait 25"));
            Assert.Contains(RUIN + "lab_floor label \"Ruin floor [EB6161]1[-]\"", run("click " + ROOT + "panel_fight_fall/btn_finish", "wait 6"));
        }

        [Fact]
        public void theWorldBossInspiresOnceRebornsForGoldAutoFightsAndItsFightComesBackToTheRewardOfItsEnd()
        {
            reachHud("boss", "Bosser");
            const string BOSS = ROOT + "panel_worldboss2/";
            const string OK = ROOT + "ui_notice/root/panel_notice_prompt/btn_ok";
            shows(run("click " + ROOT + "panel_main/panel_icon/panel/btn_world_boss", "wait 3"), BOSS + "reborn/lab_time label \"Reborn Time: ", BOSS + "btn_reborn [button]");

            // Inspire once: the hero's buff shows; a second time the buff is at its most layers.
            shows(run("click " + BOSS + "btn_add_buff", "wait 1", "click " + OK, "wait 1"), BOSS + "btn_buff/tip/lab_damage_1 label \"Damage [88FF88]+10%[-]\"");
            Assert.Contains("reached max", run("click " + BOSS + "btn_add_buff", "wait 1"));

            // Reborn for gold, then auto reborn (its pay notice) and auto fight, which starts the fight.
            Assert.Contains("lab_message label \"Pay 20 Gold", run("click " + BOSS + "btn_reborn", "wait 1"));
            shows(run("click " + OK, "wait 1"), BOSS + "btn_challenge [button]");
            Assert.Contains("lab_message label \"Auto reborn", run("click " + BOSS + "tog_auto_reborn", "wait 1"));
            shows(run("click " + OK, "wait 1", "click " + BOSS + "tog_auto_fight", "wait 6"), ROOT + "panel_fight_bar/panel_top/boss_bar/lab_hp label \"64000/100000\"");

            // The dragon fells the team; back in town the boss panel opens again under the reward of the event's end.
            const string REWARD = ROOT + "panel_world_boss_reward/";
            shows(run("click " + ROOT + "panel_fight_bar/panel_right/continue/btn_continue", "wait 12"), REWARD + "lab_title_msg label \"Dante and others killed the world boss\"",
                REWARD + "lab_rank_title label \"World Boss Rank 3 Reward\"", REWARD + "lab_coin1 label \"15000\"", BOSS + "lab_hp label \"64000/100000\"");
            Assert.DoesNotContain(REWARD, run("click " + REWARD + "btn_close", "wait 1"));
        }
    }
}
