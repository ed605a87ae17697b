using System.IO;
using Xunit;

namespace Tests
{
    /// Worshipping the arena champion from the town statue.
    public class WorshipTests : TestGame
    {
        private const string WORSHIP = ROOT + "panel_worship/";
        private const string OTHERS = WORSHIP + "worship_others/";
        /// The refusal of a second worship the same day: the server's answer, from a data file this test adds.
        private string refusal { get { return Path.Combine(server.dataDir, "PlayerWorshipResponse.json"); } }

        public override void Dispose()
        {
            base.Dispose();
            File.Delete(refusal);
        }

        [Fact]
        public void worshippingTheChampionShowsTheRewardsAndASecondWorshipTheSameDayIsRefused()
        {
            reachHud("wanda", "Wanda");
            finishTownGuide();
            string screen = run("click arena_no1", "wait 3");
            // The champion's formation and each worship's rewards; only the 100-gold worship is covered, done today.
            Assert.Contains(OTHERS + "spr_black_board2 ", screen);
            Assert.DoesNotContain("spr_black_board0", screen);
            foreach (string line in new[] { WORSHIP + "label_title_desc label \"Dante's formation\"", OTHERS + "btn_inv_1/lab_name label \"Knight\"",
                OTHERS + "btn_reward0_icon2/lab_count label \"2\"" }) {
                Assert.Contains(line, screen);
            }

            // The free worship: its silver, honor and item show one by one, from the pushes before the answer.
            screen = run("click " + OTHERS + "btn_board0", "wait 2");
            Assert.Contains("Worship\nsuccess", screen);
            Assert.Contains(ROOT + "panel_main/panel_head/panel_right/sld_silver/lab_silver label \"6000\"", screen);
            Assert.Contains(WORSHIP + "btn_reward_icon0/lab_count label \"1000\"", screen);
            Assert.Contains(WORSHIP + "btn_reward_icon2/lab_count label \"1\"", screen);

            File.WriteAllText(refusal, "{\"ErrorCode\": \"ALREADY_WORSHIP_TODAY\"}");
            screen = run("click " + OTHERS + "btn_board1", "wait 1");
            Assert.Contains("panel_notice_prompt/lab_message label \"whether use\n10 gold to", screen);
            screen = run("click " + ROOT + "ui_notice/root/panel_notice_prompt/btn_ok", "wait 1");
            Assert.Contains("success\nAlready\nworship\ntoday\"", screen);
            Assert.DoesNotContain("disable_board_go", screen);
        }
    }
}
