using Xunit;

namespace Tests
{
    /// Daily, welfare and quest jobs (issue 22): the quest tracker on the HUD, the task hub, the
    /// bounty board, achievements, activities, check-in, free stamina, gift codes, the online gift.
    public class QuestTests : TestGame
    {
        const string TRACK = ROOT + "panel_main/panel_quest_tracking/panel/";
        const string PROMPT = ROOT + "ui_notice/root/panel_notice_prompt/";
        const string ITEM = ROOT + "panel_achievement/list/grid/item(Clone)/";

        [Fact]
        public void theTrackedMainQuestGoesToTheBountyBoardAndItsCompletionShowsThePopUp()
        {
            string screen = reachHud("quest", "Questor");
            Assert.Contains(TRACK + "btn_quest/lab_text label \"Bounty Hunter\"", screen);
            Assert.Contains(TRACK + "lab_cond label \"Quest\"", screen);

            screen = run("click " + TRACK + "btn_go", "wait 1");
            Assert.Contains(ROOT + "panel_quest_wanted/items/item_0/lab_name label \"[ffffff]Wanted: Slimes[-]\"", screen);

            screen = run("click " + ROOT + "panel_quest_wanted/items/item_0/btn_accept", "wait 1");
            Assert.Contains(ROOT + "panel_quest_complete/lab_text label \"Bounty Hunter\"", screen);
            Assert.Contains(TRACK + "lab_cond label \"Quest [00FF00](Finished)[-]\"", screen);

            screen = run("click " + ROOT + "panel_quest_complete/btn_close", "click " + ROOT + "panel_quest_wanted/btn_close", "click " + TRACK + "btn_go", "wait 1");
            Assert.Contains(ROOT + "panel_quest2/lab_task_target label \"Accept a bounty [00FF00](Finished)[-]\"", screen);
            Assert.Contains(ROOT + "panel_quest2/btn_reward_slot_0/lab_name label \"Stamina Potion\"", screen);
        }
        [Fact]
        public void theTaskButtonOpensTheTaskHubWhoseTabsLeadToTheBountyBoard()
        {
            reachHud("task", "Tasker");
            string screen = run("click " + ROOT + "panel_main/panel_icon/panel/btn_task", "wait 1");
            Assert.Contains(ROOT + "panel_daily_check/lab_task_target label \"Accept a bounty[b3eb68] (0/1)[-]\"", screen);
            Assert.Contains(ROOT + "panel_daily_check/lab_sliver_num label \"300\"", screen);

            screen = run("click " + ROOT + "panel_daily_check/tab_functions/btn_tab_wanted", "wait 1");
            Assert.Contains(ROOT + "panel_quest_wanted/lab_reward_count label \"10/10\"", screen);
        }

        [Fact]
        public void refreshingTheBountyBoardAsksToPayAndWarnsOfAnUntakenEpicOffer()
        {
            reachHud("bounty", "Hunter");
            run("click " + TRACK + "btn_go", "wait 3");
            string screen = run("click " + ROOT + "panel_quest_wanted/btn_refresh", "wait 0.5");
            Assert.Contains("Pay 5 gold", screen);

            screen = run("click " + PROMPT + "btn_ok", "wait 0.5");
            Assert.Contains("There is", screen);
            Assert.Matches("lab_refresh_time label \"09:5[5-7]\"", screen);

            screen = run("click " + PROMPT + "btn_ok", "wait 0.5");
            Assert.Matches("panel_quest_wanted/lab_refresh_time label \"(10:00|09:59)\"", screen);
        }

        [Fact]
        public void aFinishedAchievementsRewardIsTakenOnce()
        {
            reachHud("achiever", "Achiever");
            run("click " + ROOT + "panel_main/panel_icon/panel/btn_task", "wait 1",
                "click " + ROOT + "panel_daily_check/tab_functions/btn_tab_achievement", "wait 1");
            string screen = run("click " + ROOT + "panel_achievement/tab_sub_functions/btn_tab_training", "wait 1");
            Assert.Contains(ITEM + "lab_value label \"[43ff42]5/5[-]\"", screen);
            Assert.Contains(ITEM + "btn_action/lab_text label \"Get Reward\"", screen);

            screen = run("click " + ITEM + "btn_action", "wait 1");
            Assert.Contains("lab_silver label \"15000\"", screen);
            Assert.Contains(ITEM + "btn_action [button disabled]", screen);
            Assert.Contains(ITEM + "btn_action/lab_text label \"Already Got Reward\"", screen);
        }
    }
}
