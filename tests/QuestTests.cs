/*
 * Drives the game through its HUD with scripted clicks and waits, and each run call returns the
 * printed screen that the asserts search for label, button and sprite lines. Each test first
 * reaches the HUD under its own account and role name. Some tests first reshape a served data file
 * through serveWith, and one overwrites a file in server.dataDir mid-test to make the server
 * refuse a second request. The path constants are prefixes that the tests join with child names,
 * and the welfare-hub helper is the shared start of the activity, check-in, meal and gift-code
 * tests.
 */
using System;
using System.IO;
using Xunit;

namespace Tests
{
    /// Daily, welfare and quest jobs: the quest tracker on the HUD and the main quest's
    /// reward, the daily quests and their rewards, the bounty board, achievements, activities,
    /// check-in, free stamina, gift codes, the online gift.
    public class QuestTests : TestGame
    {
        /// <summary>
        /// Path prefixes that the tests join with child names. The item(Clone) ones are only used
        /// with Assert.Contains, which reads the parentheses literally, and a later row of the same
        /// list is addressed with a #2 suffix after the clone name.
        /// </summary>
        const string TRACK = ROOT + "panel_main/panel_quest_tracking/panel/";
        const string PROMPT = ROOT + "ui_notice/root/panel_notice_prompt/";
        const string ITEM = ROOT + "panel_achievement/list/grid/item(Clone)/";
        const string ACTIVITY = ROOT + "panel_activity/";
        const string DAILY = ROOT + "panel_daily_check/grid/item(Clone)/";

        /// The welfare hub (the HUD's Activity button).
        string openWelfare(string account, string name)
        {
            // Returns the screen one second after the Activity click. The first activity test
            // asserts on that screen directly, while the others discard it and go straight on to a
            // tab.
            reachHud(account, name);
            return run("click " + ROOT + "panel_main/panel_icon/panel/btn_giftbag", "wait 1");
        }

        /// <summary>
        /// Trace: the tracker shows the main quest Bounty Hunter with its condition Quest
        /// unfinished, and Go opens the bounty board. Accepting a bounty finishes the condition at
        /// once, and abandoning it brings the accept buttons back. Go on the now-finished quest
        /// then opens the quest's reward panel instead of the board.
        /// </summary>
        [Fact]
        public void theTrackedMainQuestGoesToTheBountyBoardWhereABountyIsAcceptedThenAbandonedAndTheQuestsRewardIsTaken()
        {
            string screen = reachHud("quest", "Questor");
            Assert.Contains(TRACK + "btn_quest/lab_text label \"Bounty Hunter\"", screen);
            Assert.Contains(TRACK + "lab_cond label \"Quest\"", screen);

            screen = run("click " + TRACK + "btn_go", "wait 1");
            Assert.Contains(ROOT + "panel_quest_wanted/items/item_0/lab_name label \"[ffffff]Wanted: Slimes[-]\"", screen);
            Assert.Contains(ROOT + "panel_quest_wanted/btn_refresh/lab_text label \"[f1eb3c](Free 4 times)[-]\"", screen);

            screen = run("click " + ROOT + "panel_quest_wanted/items/item_0/btn_accept", "wait 1");
            Assert.Contains(ROOT + "panel_quest_complete/lab_text label \"Bounty Hunter\"", screen);
            Assert.Contains(TRACK + "lab_cond label \"Quest [00FF00](Finished)[-]\"", screen);
            Assert.Contains(ROOT + "panel_quest_wanted/items/item_0/btn_abandon [button]", screen);
            // While a bounty is held, no other row offers an accept button, so the board allows
            // only one held bounty at a time.
            Assert.DoesNotContain("items/item_1/btn_accept", screen);

            // The held bounty is abandoned: the board offers every bounty again.
            screen = run("click " + ROOT + "panel_quest_complete/btn_close", "click " + ROOT + "panel_quest_wanted/items/item_0/btn_abandon", "wait 1");
            Assert.Contains(ROOT + "panel_quest_wanted/items/item_0/btn_accept [button]", screen);
            Assert.DoesNotContain("btn_abandon", screen);

            screen = run("click " + ROOT + "panel_quest_wanted/btn_close", "click " + TRACK + "btn_go", "wait 1");
            // With its condition finished, the tracker's Go opens panel_quest2 with the reward
            // slots rather than the bounty board.
            Assert.Contains(ROOT + "panel_quest2/lab_task_target label \"Accept a bounty [00FF00](Finished)[-]\"", screen);
            Assert.Contains(ROOT + "panel_quest2/btn_reward_slot_0/lab_name label \"Stamina Potion\"", screen);

            // The taken reward closes the panel and the tracker moves on to the next main quest.
            screen = run("click " + ROOT + "panel_quest2/btn_get", "wait 2");
            Assert.Contains("lab_silver label \"5300\"", screen);
            Assert.Contains(TRACK + "btn_quest/lab_text label \"First Steps\"", screen);
            Assert.DoesNotContain("panel_quest2", screen);
        }
        /// <summary>
        /// The first daily row counts 1/1 and so gets a get button, while the second row's 0/1
        /// leaves it without one. After the claim, both the rewarded row's Daily Training title and
        /// every get button are gone from the screen.
        /// </summary>
        [Fact]
        public void theTaskButtonShowsTheDailyQuestsWhoseFinishedOnesRewardIsTakenOnceAndTabsLeadToTheBountyBoard()
        {
            reachHud("task", "Tasker");
            string screen = run("click " + ROOT + "panel_main/panel_icon/panel/btn_task", "wait 1");
            Assert.Contains(DAILY + "lab_target label \"Level up a hero once[b3eb68] (1/1)[-]\"", screen);
            Assert.Contains(DAILY + "btn_get [button]", screen);
            Assert.Contains(ROOT + "panel_daily_check/grid/item(Clone)#2/lab_target label \"Use alchemy once[b3eb68] (0/1)[-]\"", screen);
            Assert.DoesNotContain(")#2/btn_get", screen);

            screen = run("click " + DAILY + "btn_get", "wait 2");
            Assert.Contains("lab_silver label \"6000\"", screen);
            Assert.DoesNotContain("Daily Training", screen);
            Assert.DoesNotContain("btn_get", screen);

            // The daily panel's bounty tab opens the same bounty board that the tracker's Go
            // reaches.
            screen = run("click " + ROOT + "panel_daily_check/tab_functions/btn_tab_wanted", "wait 1");
            Assert.Contains(ROOT + "panel_quest_wanted/lab_reward_count label \"10/10\"", screen);
        }

        [Fact]
        public void aQuestTheServerHoldsUnfinishedIsRefusedWithItsMessage()
        {
            // The claim's reply (a new file) says NOT_FINISHED, and the request brings no pushes.
            serveWith(json => json == "" ? "{\"ErrorCode\": \"NOT_FINISHED\"}" : "{}", "QuestGetRewardResponse.json", "QuestGetRewardRequest.json");
            reachHud("unfinished", "Eager");
            string screen = run("click " + ROOT + "panel_main/panel_icon/panel/btn_task", "wait 1", "click " + DAILY + "btn_get", "wait 1");
            Assert.Contains("panel_notice_board/panel/lab_text label \"Quest not", screen);
            // The refused claim leaves the row's get button in place, so the quest still shows as
            // claimable.
            Assert.Contains(DAILY + "btn_get [button]", screen);
        }

        [Fact]
        public void refreshingTheBountyBoardAsksToPayAndWarnsOfAnUntakenEpicOffer()
        {
            // Today's four free refreshes (VIP 4) are used up.
            serveWith(json => json.Replace("\"FreeRefreshCount\": 0", "\"FreeRefreshCount\": 4"), "QuestWantedInfoResponse.json");
            // Three seconds on the board pass before refresh is pressed, so that the board has
            // shown before the refresh prompt is checked.
            reachHud("bounty", "Hunter");
            run("click " + TRACK + "btn_go", "wait 3");
            string screen = run("click " + ROOT + "panel_quest_wanted/btn_refresh", "wait 0.5");
            // With the free refreshes used up, the first prompt asks for gold. Confirming it
            // brings a second prompt about the untaken offer, and confirming that one refreshes
            // the board.
            Assert.Contains("Pay 5 gold", screen);

            screen = run("click " + PROMPT + "btn_ok", "wait 0.5");
            Assert.Contains("There is", screen);
            // The pattern accepts 09:55 to 09:57, which leaves room for the countdown to run a few
            // seconds during the waits. After the second confirm, the countdown is back at 10:00
            // or one second below.
            Assert.Matches("lab_refresh_time label \"09:5[5-7]\"", screen);

            screen = run("click " + PROMPT + "btn_ok", "wait 0.5");
            Assert.Matches("panel_quest_wanted/lab_refresh_time label \"(10:00|09:59)\"", screen);
        }

        [Fact]
        public void aFinishedAchievementsRewardIsTakenOnce()
        {
            // The achievement list is reached through the task button, then the achievement tab,
            // then the training sub-tab, where a 5/5 row offers Get Reward.
            reachHud("achiever", "Achiever");
            run("click " + ROOT + "panel_main/panel_icon/panel/btn_task", "wait 1",
                "click " + ROOT + "panel_daily_check/tab_functions/btn_tab_achievement", "wait 1");
            string screen = run("click " + ROOT + "panel_achievement/tab_sub_functions/btn_tab_training", "wait 1");
            Assert.Contains(ITEM + "lab_value label \"[43ff42]5/5[-]\"", screen);
            Assert.Contains(ITEM + "btn_action/lab_text label \"Get Reward\"", screen);

            // The reward's notice comes before the reply, which trims the rewarded row off the list.
            screen = run("click " + ITEM + "btn_action", "wait 1");
            Assert.Contains("lab_silver label \"15000\"", screen);
            // Only the rewarded row's description is checked to be gone, which shows that the
            // reply trimmed it from the list.
            Assert.DoesNotContain(ITEM + "lab_description label \"Level up heroes 5 times.\"", screen);
        }
        [Fact]
        public void aFixedAndARunningActivitysRewardsAreEachReceivedOnce()
        {
            // SUB addresses the running activity's template row, and GET addresses the fixed
            // activity's reward button on the right.
            const string SUB = ACTIVITY + "dynamic/sub_activity/sub_activity_template/";
            const string GET = ACTIVITY + "right_reward/btn_get";
            // Opened well after the activity request the game sends 5 seconds after entering: the panel asks for its list.
            string screen = openWelfare("welfare", "Welfare");
            Assert.Contains(ACTIVITY + "left/grid/btn_activity_1/lab_text label \"Rate the game with five stars.\"", screen);
            Assert.Contains(ACTIVITY + "right_reward/btn_reward_0/lab_count label \"50\"", screen);
            Assert.Contains(GET + "/lab_text label \"evaluate\"", screen);

            // The first press opens the rating page, the second claims the fixed activity's reward.
            screen = run("click " + GET, "wait 0.5", "click " + GET, "wait 1");
            Assert.Contains("lab_silver label \"15000\"", screen);
            // After the claim the button is disabled and reads got, so the panel offers no second
            // claim.
            Assert.Contains(GET + " [button disabled]", screen);
            Assert.Contains(GET + "/lab_text label \"got\"", screen);

            screen = run("click " + ACTIVITY + "left/grid/btn_activity_2", "wait 0.5");
            Assert.Contains(ACTIVITY + "left/grid/btn_activity_2/lab_text label \"Level Up Celebration\"", screen);
            Assert.Contains(SUB + "btn_reward_0/lab_count label \"2000\"", screen);

            // The running activity's receive button claims its reward, and it then disables and
            // reads Already Draw, as the fixed one did.
            screen = run("click " + SUB + "btn_receive", "wait 1");
            Assert.Contains("lab_silver label \"7000\"", screen);
            Assert.Contains(SUB + "btn_receive [button disabled]", screen);
            Assert.Contains(SUB + "btn_receive/lab_text label \"Already Draw\"", screen);
        }

        [Fact]
        public void aDaysRowIsCheckedInThenRefusedOnASecondTakeAndTheVip6RowStaysShutAtVip4()
        {
            const string ROW = ROOT + "panel_vip_reward/item_";
            serveWith(_ => "{}", "PlayerCheckInResponse.json");   // a copy of the data: the second take finds the row taken
            openWelfare("checkin", "Checker");
            run("click " + ACTIVITY + "tab_functions/btn_tab_check_in", "wait 2");
            // The check-in tab shows the days, and a day opens its VIP reward rows. Row 0 is open
            // with 3000 silver, while row 2 stays disabled at the role's VIP level.
            string screen = run("click " + ROOT + "panel_daily/check_in/btn_day_2", "wait 1");
            Assert.Contains(ROW + "0/btn_reward_slot_0/lab_txt_1 label \"3000\"", screen);
            Assert.Contains(ROW + "0/btn_action/lab_text label \"Can take reward\"", screen);
            Assert.Contains(ROW + "2/btn_action [button disabled]", screen);

            screen = run("click " + ROW + "0/btn_action", "wait 1");
            Assert.Contains(ROW + "0/btn_action/lab_text label \"Accepted\"", screen);
            Assert.Contains("lab_silver label \"8000\"", screen);

            // The day opened again offers the row still (the info asked when the tab showed); the server has it taken now.
            File.WriteAllText(Path.Combine(server.dataDir, "PlayerCheckInResponse.json"), "{\"ErrorCode\": \"ALREADY_CHECKED_TODAY\"}");
            // The five-second wait, the close and the reopened day all come before the second
            // take, which now receives the ALREADY_CHECKED_TODAY reply written just above.
            screen = run("wait 5", "click " + ROOT + "panel_vip_reward/btn_close", "click " + ROOT + "panel_daily/check_in/btn_day_2", "wait 1",
                "click " + ROW + "0/btn_action", "wait 1");
            // Newlines are turned into spaces because the printed notice can wrap inside the
            // message.
            Assert.Contains("\"You are checked in already\"", screen.Replace("\n", " "));
        }

        [Fact]
        public void theFreeMealIsTakenAtNoon()
        {
            // Today's local 12:00 as Unix milliseconds, since DateTime.Today carries the machine's
            // offset. It replaces the $nowMillis placeholder in both files, so the server time and
            // the meal reply both fall on noon.
            long noon = new DateTimeOffset(DateTime.Today.AddHours(12)).ToUnixTimeMilliseconds();
            serveWith(json => json.Replace("\"$nowMillis\"", noon.ToString()), "PlayerServerTimeNotify.json", "TokenGetPhysicalPowerResponse.json");
            openWelfare("meal", "Eater");
            string screen = run("click " + ACTIVITY + "tab_functions/btn_tab_free_power", "wait 2");
            Assert.Contains(ROOT + "panel_get_free_physical_power/btn_get [button]", screen);

            screen = run("click " + ROOT + "panel_get_free_physical_power/btn_get", "wait 2");
            // After the meal, stamina reads 110/200 and the get button is disabled, so a second
            // take is not offered.
            Assert.Contains("lab_power label \"110/200\"", screen);
            Assert.Contains(ROOT + "panel_get_free_physical_power/btn_get [button disabled]", screen);
        }

        [Fact]
        public void anEmptyGiftCodeIsRefusedAndAGoodOneShowsItsRewards()
        {
            openWelfare("gift", "Gifted");
            run("click " + ACTIVITY + "tab_functions/btn_tab_convert", "wait 1");
            // Pressing convert with an empty input field is refused with a Please input message.
            string screen = run("click " + ROOT + "panel_convert/btn_convert", "wait 0.5");
            Assert.Contains("Please input", screen);

            // The type command fills the code field before convert. The reward panel then lists
            // the code's items, and the gold label reads 120.
            screen = run("type " + ROOT + "panel_convert/input_code WELCOME2026", "click " + ROOT + "panel_convert/btn_convert", "wait 2");
            Assert.Contains("To exchange", screen);
            Assert.Contains(ROOT + "panel_inventory_reward/item_1/lab_txt_0 label \"Silver Coins\"", screen);
            Assert.Contains(ROOT + "panel_inventory_reward/item_1/lab_txt_1 label \"1000\"", screen);
            Assert.Contains("lab_gold label \"120\"", screen);
        }

        [Fact]
        public void theOnlineGiftIsTakenWhenItsTimeIsUpAndNotAgainBeforeTheNext()
        {
            const string GIFT = ROOT + "panel_online_giftbag/";
            const string ICON = ROOT + "panel_main/panel_icon/panel/btn_online_giftbag";
            // 300000 ms is five minutes since the last online gift, and this makes the HUD icon
            // read Can Get on entering.
            serveWith(json => json.Replace("\"NowToLastGetDurationGiftBagTime\": 0", "\"NowToLastGetDurationGiftBagTime\": 300000"), "PlayerEnterGameResponse.json");
            string screen = reachHud("online", "Online");
            Assert.Contains(ICON + "/lab_text label \"Can Get\"", screen);

            screen = run("click " + ICON, "wait 1");
            Assert.Contains(GIFT + "receive_complete/label_desc label \"Gave you all\"", screen);
            Assert.Contains(GIFT + "btn_icon1/lab_count label \"1000\"", screen);

            // Closing the receive view pays out the gift, with silver at 6000, and switches the
            // panel to its waiting view.
            screen = run("click " + GIFT + "btn_close", "wait 1");
            Assert.Contains("lab_silver label \"6000\"", screen);
            Assert.Contains(GIFT + "wait_moment/label_wait_desc", screen);

            // Reopening right after shows only the waiting view, without the received text, and
            // its countdown starts at 00:14:5.
            screen = run("click " + GIFT + "btn_close", "click " + ICON, "wait 1");
            Assert.DoesNotContain("Gave you all", screen);
            // Parentheses in the path are escaped so that Assert.Matches reads them literally.
            Assert.Matches(GIFT.Replace("(", "\\(").Replace(")", "\\)") + "wait_moment/label_wait_desc label \"[^\"]*00:14:5", screen);
        }
    }
}
