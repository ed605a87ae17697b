using Xunit;

namespace Tests
{
    /// Character, bag and smithy: the profile, "get stronger", the bag and the smithy's tabs, from
    /// the main HUD by the player's typed commands.
    public class SmithyTests : TestGame
    {
        const string HEAD = ROOT + "panel_main/panel_head/panel_left/btn_head";

        [Fact]
        public void theHeadButtonShowsTheProfileOfTheRole()
        {
            reachHud("carol", "Carol");
            string screen = run("click " + HEAD, "wait 2");
            Assert.Contains(ROOT + "panel_summoner_info/equipment/sub_equipment/info_group/lab_name label \"[d55cff]Carol[-]\"", screen);
            Assert.Contains("sub_summoner_attribute/lab_coin_value label \"5000\"", screen);
            Assert.Contains("sub_summoner_attribute/sld_exp/lab_exp label \"0/100\"", screen);

            screen = run("click " + ROOT + "panel_summoner_info/btn_close", "wait 1");
            Assert.DoesNotContain("panel_summoner_info", screen);
        }
    }
}
