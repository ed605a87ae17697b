using Xunit;

namespace Tests
{
    /// PvP and rankings, as a player reaches them from the main HUD.
    public class RankingTests : TestGame
    {
        private const string BOARD = ROOT + "panel_leaderboard2/";

        [Fact]
        public void leaderboardShowsTheArenaGroupThenAnotherBoardAndTheSeasonRewardIsTakenOnce()
        {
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

            // The level board finds the role by name among the rows.
            screen = run("click " + BOARD + "tab_functions/btn_tab_2", "wait 2");
            Assert.Contains(BOARD + "list/table/leaderboard_0/lab_value label \"12\"", screen);
            Assert.Contains(BOARD + "my_score/lab_rank label \"4\"", screen);
        }

        [Fact]
        public void battleReportsNameTheRoleAsYouAndStrikingBackWithNoRobsLeftOffersToBuyMore()
        {
            reachHud("rhea", "Rhea");
            string screen = run("click " + ROOT + "panel_main/panel_chat/panel/btn_chat", "wait 2",
                "click " + ROOT + "panel_chat/tab_functions/btn_tab_battle_report", "wait 2");
            Assert.Contains(ROOT + "panel_battle_report/list/battle_report_0/lab_content label \"[ffd629]Borin[-] attacked you on", screen);
            // Only a rob that someone else made can be struck back.
            Assert.DoesNotContain("btn_rob", screen);

            screen = run("click " + ROOT + "panel_battle_report/tab_sub_functions/btn_tab_1", "wait 2");
            Assert.Contains(ROOT + "panel_battle_report/list/battle_report_0/btn_rob [button]", screen);
            Assert.DoesNotContain("battle_report_1/btn_rob", screen);

            screen = run("click " + ROOT + "panel_battle_report/list/battle_report_0/btn_rob", "wait 1");
            Assert.Contains("No more area", screen);
        }
    }
}
