using Xunit;

namespace Tests
{
    /// Character, bag and smithy: the profile, "get stronger", the bag and the smithy's tabs, from
    /// the main HUD by the player's typed commands.
    public class SmithyTests : TestGame
    {
        const string HEAD = ROOT + "panel_main/panel_head/panel_left/btn_head";
        const string SMITHY = ROOT + "panel_smithy2/";
        const string SLOTS = SMITHY + "equipment/sub_equipment/slots/";
        const string BAG = SMITHY + "equipment/backpack/";
        const string TIP = ROOT + "ui_tooltip/tooltip_0/";

        string openSmithy(string account)
        {
            reachHud(account, "Smith");
            return run("click " + ROOT + "panel_guide_dialogue/skip", "wait 0.5", "click " + ROOT + "panel_main/panel_function/panel/btn_smithy", "wait 3");
        }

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

        [Fact]
        public void aPieceFromTheBagIsWornFromTheEmptySlotAndTooHighALevelIsRefused()
        {
            string screen = openSmithy("dave");
            Assert.Contains(SMITHY + "equipment/sub_equipment/info_group/lab_name label \"[43ff3e]Knight[-]\"", screen);
            Assert.DoesNotContain(SLOTS + "btn_slot_1_0/require_lv", screen);

            screen = run("click " + SLOTS + "btn_slot_1_0", "wait 1");
            Assert.Contains("quick_equip/btn_quick_0/lab_txt_1 label \"Leather Cap\"", screen);
            screen = run("click " + SMITHY + "equipment/sub_equipment/quick_equip/btn_quick_0", "wait 2");
            Assert.Contains(SLOTS + "btn_slot_1_0/require_lv/lab_require_lv label \"1\"", screen);

            screen = run("click " + BAG + "tab_filters/btn_tab_equip", "wait 1", "click " + BAG + "bag_panel_point/sub_bag/btn_inv_template", "wait 1");
            Assert.Contains(TIP + "title/lab_title label \"[52a7ff]Chain Mail[-]\"", screen);
            Assert.Contains(TIP + "buttons/btn_right [button disabled]", screen);
            Assert.Contains("btn_right/lab_desc label \"[FF0000]Lv.10 can equip[-]\"", screen);
        }

        [Fact]
        public void aGemIsSoldTheStarterBagOpensWithItsRewardsAndLevelUpAndAHigherBagIsRefused()
        {
            openSmithy("erin");
            const string FIRST = BAG + "bag_panel_point/sub_bag/btn_inv_template";
            run("click " + BAG + "tab_filters/btn_tab_gem", "wait 1", "click " + FIRST, "wait 1", "click " + TIP + "buttons/btn_right", "wait 1");
            string screen = run("click " + ROOT + "ui_notice/root/panel_notice_prompt/btn_ok", "wait 1");
            Assert.Contains("lab_silver label \"5050\"", screen);

            run("click " + BAG + "tab_filters/btn_tab_other", "wait 1", "click " + FIRST, "wait 1");
            screen = run("click " + TIP + "buttons/btn_right", "wait 2");
            Assert.Contains(ROOT + "panel_inventory_reward/item_0/lab_txt_0 label \"Silver Coins\"", screen);
            Assert.Contains(ROOT + "panel_inventory_reward/item_0/lab_txt_1 label \"950\"", screen);
            Assert.Contains(ROOT + "panel_summoner_upgrade/lab_level label \"[f7d94b]1[-]\u2192[b1f51a]2[-]\"", screen);

            run("click " + ROOT + "panel_summoner_upgrade/btn_exit_continue", "wait 1", "click " + FIRST, "wait 1");
            screen = run("click " + TIP + "buttons/btn_right", "wait 1");
            Assert.Contains("panel_notice_board/panel/lab_text label \"Need higher", screen);
        }
    }
}
