using System.Collections.Generic;
using System.IO;
using System.Linq;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Thrift.Protocol;
using Xunit;

namespace Tests
{
    /// PvE: the campaign's chapter map and stages from the challenge ambassador, the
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

        /// The data files this test serves in place of the stand-in's own (it keeps no state: the ruin's answers change as a
        /// server's state would), with what they held, put back after the test.
        readonly Dictionary<string, string> served = new Dictionary<string, string>();

        void serves(string file, string json)
        {
            string path = Path.Combine(server.dataDir, file);
            if (!served.ContainsKey(file)) served[file] = File.Exists(path) ? File.ReadAllText(path) : null;
            File.WriteAllText(path, json);
        }

        /// The ruin as RuinGetInfoResponse gives it from now on.
        void ruinIs(int floor, bool killed, bool looted, int paidResets)
        {
            serves("RuinGetInfoResponse.json", string.Format("{{\"RuinInfo\": {{\"MaxFloor\": {0}, \"PayChallengeCount\": {1}}}, " +
                "\"RuinStatus\": {{\"CurrentFloor\": {0}, \"IsMobBeKilled\": {2}, \"IsTreasureLooted\": {3}}}, \"RuinPetInfo\": []}}",
                floor, paidResets, killed ? "true" : "false", looted ? "true" : "false"));
        }

        public override void Dispose()
        {
            base.Dispose();
            foreach (KeyValuePair<string, string> file in served) {
                string path = Path.Combine(server.dataDir, file.Key);
                if (file.Value == null) File.Delete(path); else File.WriteAllText(path, file.Value);
            }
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
        public void aFriendHelperChosenOnTheTeamPanelJoinsTheFightAndTheRuinsFloorsAreWonCrossedSweptAndReset()
        {
            var requests = new List<TBase>();
            server.received = request => { lock (requests) requests.Add(request); };
            reachHud("dig", "Digger");

            // Chapter 2 opens at level 5 once chapter 1 is cleared (pushed, as the server would after those fights); its team panel
            // refuses a fight without stamina, and lists helpers.
            const string JOIN = ROOT + "panel_friend_join_battle/";
            const string PROMPT = ROOT + "ui_notice/root/panel_notice_prompt/";
            server.push("HeroNotify:HeroNotify_mop_up", "ChallengeExploitNotify:ChallengeExploitNotify_chapter1");
            run("wait 1", "click " + ROOT + "panel_summoner_upgrade/btn_exit_continue", "click challenge_ambassador/challenge_ambassador", "wait 1",
                "click " + ROOT + "panel_challenge_map/chapters/btn_chapter_1", "wait 3",
                "click " + ROOT + "panel_challenge_normal_map_20000200/maps/challenge_normal_map_2/btn_fight", "wait 2");
            server.push("TokenNotify:TokenNotify_no_stamina");
            Assert.Contains(PROMPT + "lab_message label \"Need [fcdb42]990[-]\nminutes to", run("wait 1", "click " + JOIN + "btn_start_war", "wait 1"));
            server.push("TokenNotify:TokenNotify_free_stamina");
            shows(run("click " + PROMPT + "btn_cancel", "wait 1", "click " + JOIN + "btn_invite_friend", "wait 2"), JOIN + "drag_state/lab_desc label \"Click or drag the target join battle\"",
                JOIN + "drag_state/scroll/friend0/lab_text label \"[ffffff]Bob[-]\"", JOIN + "drag_state/scroll/friend0/lab_points label \"[ffffff]Wins Points:[-] [43ff3e]6[-]\"",
                JOIN + "drag_state/scroll/friend1/lab_text label \"[ffffff]Erin[-]\"", JOIN + "drag_state/scroll/friend1/lab_points label \"[ffffff]Wins Points:[-] [43ff3e]3[-]\"");

            // Bob's Witch takes the first empty slot and goes into the fight's request; the won fight comes back to chapter 2.
            Assert.Contains(JOIN + "slots/slot_0/spr_icon sprite witch", run("click " + JOIN + "drag_state/scroll/friend0", "wait 2"));
            run("click " + JOIN + "btn_start_war", "wait 1");
            ChallengeTeamRequest team;
            lock (requests) team = requests.OfType<ChallengeTeamRequest>().Last();
            Assert.Equal(20000201, team.MobPartyCode);
            Assert.Contains(team.FormationSlots, slot => slot.PlayerId != null && slot.PlayerId.Time == 1400000000001 && slot.UnitId.Time == 1400000000101);
            Assert.Contains(ROOT + "panel_challenge_normal_map_20000200/lab_chapter_name label \"Chapter 2: Dark Forest\"", winFight());

            // The ruin, its answers served as its state goes on: floor 1's fight, from the quick formation, is won.
            const string RUIN = ROOT + "panel_ruin/";
            const string BOX = ROOT + "panel_ruin_box_reward/";
            serves("RuinFightRequest.json", "{\"pushes\": [\"FightBeginNotify2:FightBeginNotify2_ruin_floor1\"]}");
            Assert.Contains(RUIN + "lab_floor label \"Ruin floor [EB6161]1[-]\"",
                run("click " + ROOT + "panel_challenge_normal_map_20000200/btn_close", "wait 1", "click ruin/ruin", "wait 2"));
            run("click " + RUIN + "normal/btn_start", "wait 2", "click " + ROOT + "panel_quick_formation/btn_start_war", "wait 1");
            ruinIs(1, true, false, 0);

            // Back on the ruin, the floor's treasure box: opened, it shows what the transport gave.
            Assert.Contains(RUIN + "btn_avatar [button]", winFight());
            shows(run("click " + ROOT + "panel_quick_formation/btn_close", "click " + RUIN + "btn_avatar", "wait 2"),
                BOX + "reward_token_0/lab_name label \"Silver Coins\"", BOX + "reward_token_0/lab_count label \"2000\"",
                BOX + "reward_token_2/lab_name label \"Ruin Coins\"", BOX + "reward_token_2/lab_count label \"10\"", RUIN + "lab_ruin_coins label \"160\"");

            // Closed, the hero jumps to floor 2 (its mob dead, its treasure taken): Next Floor goes on to floor 3.
            ruinIs(2, true, true, 0);
            shows(run("click " + BOX + "btn_close", "wait 6"), RUIN + "lab_floor label \"Ruin floor [EB6161]2[-]\"", RUIN + "normal/btn_go_next [button]");
            ruinIs(3, false, false, 2);
            Assert.Contains(RUIN + "lab_floor label \"Ruin floor [EB6161]3[-]\"", run("click " + RUIN + "normal/btn_go_next", "wait 6"));

            // Two paid resets today, all that VIP 4 has: a reset offers the VIP level with more.
            Assert.Contains(PROMPT + "lab_message label \"Recharge\nVIP6 daily\ncan reset\nthe ruin 3\ntimes\"", run("click " + RUIN + "normal/btn_reset", "wait 1"));

            // The sweep floor by floor, paused; closing it goes back to the floor.
            string sweep = run("click " + PROMPT + "btn_cancel", "click " + RUIN + "normal/btn_mop_up", "wait 1", "click " + PROMPT + "btn_ok", "wait 8",
                "click " + RUIN + "mop_up/btn_cancel", "wait 1");
            shows(sweep, RUIN + "mop_up/scroll/lab_detail label \"The 3 floor [FDE51F]Reward:[-] Silver Coinsx2000 Honorx20 [9DFBB1]EXP[-]x150 [9DFBB1]Ruin Coins[-]x30",
                RUIN + "mop_up/btn_cancel/lab_text label \"continue Mop Up\"");
            ruinIs(3, false, false, 0);
            server.push("TokenNotify:TokenNotify_ruin_gold");
            Assert.Contains(RUIN + "normal/btn_start [button]", run("click " + RUIN + "btn_close", "wait 4"));

            // With 300 gold, the reset goes back to floor 1.
            Assert.Contains(PROMPT + "lab_message label \"you can\nspend 300", run("click " + RUIN + "normal/btn_reset", "wait 1"));
            ruinIs(1, false, false, 1);
            shows(run("click " + PROMPT + "btn_ok", "wait 2"), "panel_notice_board/panel/lab_text label \"Ruin has\nbeen reset\nto the first\nfloor\"",
                RUIN + "lab_floor label \"Ruin floor [EB6161]1[-]\"");

            // The sweep paused before the reset goes on when a new one starts.
            shows(run("click " + RUIN + "normal/btn_mop_up", "wait 1", "click " + PROMPT + "btn_ok", "wait 8"),
                RUIN + "mop_up/scroll/lab_detail label \"The 3 floor", RUIN + "mop_up/btn_cancel/lab_text label \"Stop Mop Up\"");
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
            // On the quick formation the Knight is dragged from his slot to another.
            const string SLOTS = ROOT + "panel_quick_formation/slots/";
            run("click " + RUIN + "normal/btn_start", "wait 2");
            Assert.Contains(SLOTS + "slot_4/spr_icon sprite knight", run("drag " + SLOTS + "slot_1 " + SLOTS + "slot_4", "wait 2"));
            Assert.Contains(ROOT + "panel_fight_fall/btn_finish", run(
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

        [Fact]
        public void aWorldBossChallengeTheServerRefusesGivesTheChallengeButtonBack()
        {
            var requests = new List<TBase>();
            server.received = request => { lock (requests) requests.Add(request); };
            serves("WorldBossInfoResponse.json", File.ReadAllText(Path.Combine(server.dataDir, "WorldBossInfoResponse.json")).Replace("\"RebornTime\": 30000", "\"RebornTime\": 0"));
            serves("WorldBossFightRequest.json", "{}");
            serves("WorldBossFightResponse.json", "{\"ErrorCode\": \"INVALID_WORLD_BOSS\"}");
            reachHud("refused", "Refused");
            const string BOSS = ROOT + "panel_worldboss2/";
            Assert.Contains(BOSS + "btn_challenge [button]", run("click " + ROOT + "panel_main/panel_icon/panel/btn_world_boss", "wait 3"));

            // The dragon is not there to fight: the notice says so and the challenge button works again.
            shows(run("click " + BOSS + "btn_challenge", "wait 2"), "lab_text label \"Invalid", BOSS + "btn_challenge [button]");
            run("click " + BOSS + "btn_challenge", "wait 2");
            lock (requests) Assert.Equal(2, requests.OfType<WorldBossFightRequest>().Count());
        }
    }
}
