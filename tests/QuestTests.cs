using Xunit;

namespace Tests
{
    /// Daily, welfare and quest jobs (issue 22): the quest tracker on the HUD, the task hub, the
    /// bounty board, achievements, activities, check-in, free stamina, gift codes, the online gift.
    public class QuestTests : TestGame
    {
        const string TRACK = ROOT + "panel_main/panel_quest_tracking/panel/";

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
    }
}
