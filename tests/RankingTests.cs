using System.IO;
using Xunit;

namespace Tests
{
    /// PvP and rankings, as a player reaches them from the main HUD.
    public class RankingTests : TestGame
    {
        private const string BOARD = ROOT + "panel_leaderboard2/";

        /// Plays a started fight to its win, takes a treasure card and leaves: the screen once back.
        private string winTheFight(int back = 8)
        {
            run("click " + ROOT + "panel_fight_bar/panel_right/continue/btn_continue", "wait 12",
                "click " + ROOT + "panel_fight_win/btn_finish", "wait 2", "click " + ROOT + "panel_treasure_cards/btn_ok", "wait 3",
                "click " + ROOT + "panel_treasure_cards/grid/card_0", "wait 2");
            return run("click " + ROOT + "panel_treasure_cards/btn_ok", "wait " + back);
        }

        [Fact]
        public void leaderboardShowsTheArenaGroupThenAnotherBoardAndTheSeasonRewardIsTakenOnce()
        {
            serveWith(json => json, "LeaderboardResponse.json");   // a copy of the data: the level board fails once
            reachHud("lena", "Lena");
            string screen = run("click " + ROOT + "panel_main/panel_function/panel/btn_leaderboard", "wait 3");
            // The arena tab opens on the role's group (rank 803 from the server: ranks 800 to 829).
            Assert.Contains(BOARD + "arena_groups/btn_group_4/lab_my_rank label \"804\"", screen);
            Assert.Contains(BOARD + "list/table/leaderboard_0/lab_name label \"Aria\"", screen);
            Assert.Contains(BOARD + "btn_open_reward/lab_reward label \"Can take reward\"", screen);

            screen = run("click " + BOARD + "list/table/leaderboard_1", "wait 1");
            Assert.Contains(BOARD + "avatar/avatar_template/lab_name label \"[ffd629]Borin[-]\"", screen);

            screen = run("click " + BOARD + "btn_open_reward", "wait 1");
            Assert.Contains(ROOT + "panel_stadium_reward/lab_team_title label \"Team CopperExtra Stadium Reward\"", screen);
            screen = run("click " + ROOT + "panel_stadium_reward/btn_close", "wait 2");
            Assert.DoesNotContain("panel_stadium_reward", screen);
            Assert.Contains(BOARD + "btn_open_reward/lab_reward label \"Cant take reward\"", screen);

            // The level board fails once, then shows when asked again.
            string board = Path.Combine(server.dataDir, "LeaderboardResponse.json"), rows = File.ReadAllText(board);
            File.WriteAllText(board, "{\"ErrorCode\": \"INTERNAL_FAIL\"}");
            screen = run("click " + BOARD + "tab_functions/btn_tab_2", "wait 2");
            Assert.DoesNotContain(BOARD + "list/table/leaderboard_0/lab_value", screen);
            File.WriteAllText(board, rows);

            // The level board finds the role by name among the rows.
            screen = run("click " + BOARD + "tab_functions/btn_tab_1", "wait 2", "click " + BOARD + "tab_functions/btn_tab_2", "wait 2");
            Assert.Contains(BOARD + "list/table/leaderboard_0/lab_value label \"12\"", screen);
            Assert.Contains(BOARD + "my_score/lab_rank label \"4\"", screen);
        }

        [Fact]
        public void battleReportsNameTheRoleAsYouAndARobByAnotherIsStruckBack()
        {
            reachHud("rhea", "Rhea");
            string screen = run("click " + ROOT + "panel_main/panel_chat/panel/btn_chat", "wait 10",
                "click " + ROOT + "panel_chat/tab_functions/btn_tab_battle_report", "wait 2");
            Assert.Contains(ROOT + "panel_battle_report/list/battle_report_0/lab_content label \"[ffd629]Borin[-] attacked you on", screen);
            // Only a rob that someone else made can be struck back.
            Assert.DoesNotContain("btn_rob", screen);

            screen = run("click " + ROOT + "panel_battle_report/tab_sub_functions/btn_tab_1", "wait 2");
            Assert.Contains(ROOT + "panel_battle_report/list/battle_report_0/btn_rob [button]", screen);
            Assert.DoesNotContain("battle_report_1/btn_rob", screen);

            screen = run("click " + ROOT + "panel_battle_report/list/battle_report_0/btn_rob", "wait 3");
            Assert.Contains(ROOT + "panel_fight_bar/", screen);
            Assert.DoesNotContain("panel_battle_report", screen);
        }

        [Fact]
        public void robbingATargetGainsSilverAndHonorAndWithNoRobLeftOffersToBuyOne()
        {
            const string ROB = ROOT + "panel_rob/";
            // Borin and Dax have no protect time left.
            serveWith(json => json.Replace("\"RemainingProtectTime\": -1", "\"RemainingProtectTime\": 0"), "AreaRobListResponse.json");
            reachHud("robin", "Robin");
            finishTownGuide();
            string screen = run("click summoner_new", "wait 3");
            Assert.Contains(ROB + "lab_rob_count label \"1/", screen);
            Assert.Contains(ROB + "items/item_1/lab_name label \"Cyra\"", screen);

            screen = run("click " + ROB + "items/item_1", "wait 0.5", "click " + ROB + "btn_rob", "wait 1");
            Assert.Contains("protect time", screen);

            run("click " + ROB + "items/item_0", "wait 0.5", "click " + ROB + "btn_rob", "wait 3");
            // Back from the fight, the rob screen opens again with the rob's result.
            screen = winTheFight(5);
            Assert.Contains(ROB + "silver/lab_value label \"5300\"", screen);
            Assert.Contains(ROB + "honor/lab_value label \"130\"", screen);
            Assert.Matches(@"Successed\s+Rob\s+To rob get\s+silver\s+coins300", screen);
            Assert.Contains(ROB + "lab_rob_count label \"0/", screen);

            // Once the list asked for on opening has come back, a rob with none left offers to buy one.
            screen = run("wait 4", "click " + ROB + "btn_rob", "wait 1");
            Assert.Contains("more rob", screen);
        }

        [Fact]
        public void arenaFightTiresTheArenaUntilTheCooldownIsClearedForGold()
        {
            const string ARENA = ROOT + "panel_single_arena/";
            reachHud("ares", "Ares");
            finishTownGuide();
            string screen = run("click single_arena", "wait 3");
            Assert.Contains(ARENA + "lab_count label \"5/5\"", screen);
            // Rank 803 from the server is past the last band.
            Assert.Contains(ARENA + "lab_rank label \"Not on list\"", screen);
            Assert.Contains(ARENA + "lab_reward_honor label \"Reward Honor: [f6e850]250[-]\"", screen);
            Assert.Contains(ARENA + "others/item_2/lab_lv label \"[ff1200]CS:[-] 300\"", screen);

            screen = run("click " + ARENA + "others/btn_fight", "wait 1");
            Assert.Contains("target first", screen);

            run("click " + ARENA + "others/item_0", "wait 1", "click " + ARENA + "others/btn_fight", "wait 3");
            // Back from the fight, the arena opens again, tired by the server's cooldown.
            screen = winTheFight();
            Assert.Contains(ARENA + "lab_cd2 label \"Tired Time\"", screen);
            Assert.Contains(ARENA + "btn_clear_cd [button]", screen);

            screen = run("click " + ARENA + "others/item_1", "wait 1", "click " + ARENA + "others/btn_fight", "wait 1");
            Assert.Contains("Only 1 gold", screen);
            screen = run("click " + ROOT + "ui_notice/root/panel_notice_prompt/btn_ok", "wait 2");
            Assert.Contains(ARENA + "btn_clear_cd [button disabled]", screen);
            Assert.Contains(ARENA + "lab_cd2 label \"\"", screen);
        }
    }
}
