/*
 * Checks the profile, bag, smithy and "get stronger" screens by sending the game typed commands
 * through run and matching substrings in the widget tree it prints back. Each test reaches the HUD
 * with its own account, then moves through panels by full widget paths built from the constants
 * below. It asserts label text, disabled buttons and panels that have closed. tap and shows
 * shorten the click-then-wait step and the check for several lines. openSmithy gets every smithy
 * test to the same first screen: the role is named "Smith", and the guide dialogue is skipped.
 */
using Xunit;

namespace Tests
{
    /// Character, bag and smithy: the profile, "get stronger", the bag and the smithy's tabs, from
    /// the main HUD by the player's typed commands.
    public class SmithyTests : TestGame
    {
        const string HEAD = ROOT + "panel_main/panel_head/panel_left/btn_head";
        /// <summary>
        /// Path prefixes end in a slash, so a widget name can be appended directly, as in SLOTS +
        /// "btn_slot_0_0".
        /// </summary>
        const string SMITHY = ROOT + "panel_smithy2/";
        const string SLOTS = SMITHY + "common2/sub_equipment/slots/";
        const string BAG = SMITHY + "equipment/backpack/";
        /// <summary>
        /// tooltip_0 is the tooltip of the tapped item; the comparison test reads tooltip_1 for the
        /// worn piece shown beside it.
        /// </summary>
        const string TIP = ROOT + "ui_tooltip/tooltip_0/";

        /// Taps the object at path, lets the game run, gives the printed screen.
        string tap(string path, string seconds = "1")
        {
            // seconds goes into the wait command as text, so fractions such as "0.5" pass straight
            // through; the returned screen is the one printed after that wait.
            return run("click " + path, "wait " + seconds);
        }

        static void shows(string screen, params string[] parts)
        {
            // Each part is checked on its own and in any order; the first one missing fails the
            // test with its own text in the message.
            foreach (string part in parts) Assert.Contains(part, screen);
        }

        string openSmithy(string account)
        {
            // The role is always named "Smith" whatever the account, which the HUD name check in
            // the bag test relies on.
            reachHud(account, "Smith");
            const string SKIP = "click " + ROOT + "panel_guide_dialogue/skip";
            // The skip button is clicked twice with half a second between, and the screen after
            // the last wait is returned so callers can assert the smithy's opening state.
            return run("click " + ROOT + "panel_main/panel_function/panel/btn_smithy", "wait 3", SKIP, "wait 0.5", SKIP, "wait 0.5");
        }

        [Fact]
        public void theHeadButtonShowsTheProfileOfTheRole()
        {
            reachHud("carol", "Carol");
            string screen = run("click " + HEAD, "wait 2");
            // The name is matched with its colour markup, so the check covers the colour tag as
            // well as the text.
            Assert.Contains(ROOT + "panel_summoner_info/equipment/sub_equipment/info_group/lab_name label \"[d55cff]Carol[-]\"", screen);
            Assert.Contains("sub_summoner_attribute/lab_coin_value label \"5000\"", screen);
            Assert.Contains("sub_summoner_attribute/sld_exp/lab_exp label \"0/100\"", screen);

            screen = run("click " + ROOT + "panel_summoner_info/btn_close", "wait 1");
            // Closing removes the panel from the printed tree entirely, so no path under it may
            // appear anywhere on the screen.
            Assert.DoesNotContain("panel_summoner_info", screen);
        }

        [Fact]
        public void aPieceFromTheBagIsWornFromTheEmptySlotAndTooHighALevelIsRefused()
        {
            string screen = openSmithy("dave");
            Assert.Contains(SMITHY + "common2/sub_equipment/info_group/lab_name label \"[43ff3e]Knight[-]\"", screen);
            // An empty slot prints no required-level marker; it appears only once a piece is worn.
            Assert.DoesNotContain(SLOTS + "btn_slot_1_0/require_lv", screen);

            // Tapping the empty slot lists quick-equip candidates from the bag, and the first one
            // is the Leather Cap.
            screen = run("click " + SLOTS + "btn_slot_1_0", "wait 1");
            Assert.Contains("quick_equip/btn_quick_0/lab_txt_1 label \"Leather Cap\"", screen);
            screen = run("click " + SMITHY + "common2/sub_equipment/quick_equip/btn_quick_0", "wait 2");
            Assert.Contains(SLOTS + "btn_slot_1_0/require_lv/lab_require_lv label \"1\"", screen);

            // The equip filter puts the Steel Sword first, and tapping it opens its tooltip next
            // to the worn sword's.
            screen = run("click " + BAG + "tab_filters/btn_tab_equip", "wait 1", "click " + BAG + "bag_panel_point/sub_bag/btn_inv_template", "wait 1");
            Assert.Contains(TIP + "title/lab_title label \"[52a7ff]Steel Sword[-]\"", screen);
            Assert.Contains(ROOT + "ui_tooltip/tooltip_1/title/lab_title label \"[43ff3e]Bronze Sword[-] +1\"", screen);   // the worn one beside it
            // The wear button stays disabled because the sword asks for level 10 and a new role is
            // level 1.
            Assert.Contains(TIP + "buttons/btn_right [button disabled]", screen);
            Assert.Contains("btn_right/lab_desc label \"[FF0000]Lv.10 can equip[-]\"", screen);
        }

        [Fact]
        public void aGemIsSoldTheStarterBagOpensWithItsRewardsAndLevelUpAndAHigherBagIsRefused()
        {
            openSmithy("erin");
            const string FIRST = BAG + "bag_panel_point/sub_bag/btn_inv_template";
            // Gem tab, first gem, the tooltip's right button, then OK on the confirm prompt: the
            // sale only goes through after that OK.
            run("click " + BAG + "tab_filters/btn_tab_gem", "wait 1", "click " + FIRST, "wait 1", "click " + TIP + "buttons/btn_right", "wait 1");
            string screen = run("click " + ROOT + "ui_notice/root/panel_notice_prompt/btn_ok", "wait 1");
            Assert.Contains("lab_silver label \"5050\"", screen);

            // After the gem is sold, the other tab's first item is the starter bag, and opening it
            // shows its rewards and the level-up panel together.
            run("click " + BAG + "tab_filters/btn_tab_other", "wait 1", "click " + FIRST, "wait 1");
            screen = run("click " + TIP + "buttons/btn_right", "wait 2");
            Assert.Contains(ROOT + "panel_inventory_reward/item_0/lab_txt_0 label \"Silver Coins\"", screen);
            Assert.Contains(ROOT + "panel_inventory_reward/item_0/lab_txt_1 label \"950\"", screen);
            Assert.Contains(ROOT + "panel_summoner_upgrade/lab_level label \"[f7d94b]1[-]\u2192[b1f51a]2[-]\"", screen);
            Assert.Contains(ROOT + "panel_main/panel_head/panel_left/lab_role_name label \"[ff770d]Smith[-] [fcdb42]Lv.2[-]\"", screen);

            // Once the starter bag is used up, the first slot holds the next bag, which asks for a
            // higher level; only the start of that notice is matched.
            run("click " + ROOT + "panel_summoner_upgrade/btn_exit_continue", "wait 1", "click " + FIRST, "wait 1");
            screen = run("click " + TIP + "buttons/btn_right", "wait 1");
            Assert.Contains("panel_notice_board/panel/lab_text label \"Need higher", screen);
        }

        [Fact]
        public void theWornSwordIsStrengthenedOnceButNotToMaxAboveTheRoleLevel()
        {
            openSmithy("fay");
            const string PANEL = SMITHY + "smithy_strengthen/";
            run("click " + SMITHY + "tab_functions/btn_tab_strengthen", "wait 1");
            // Tapping the worn sword's slot loads it into the strengthen panel, which offers level
            // 2 as the next step.
            shows(tap(SLOTS + "btn_slot_0_0"), PANEL + "btn_equip/lab_txt_0 label \"Bronze Sword\"", PANEL + "lab_next_strengthen_lv label \"2\"");
            // Fast strengthen would aim for the maximum and is refused above the role's level,
            // whereas the single step after it succeeds.
            shows(tap(PANEL + "btn_fast_strengthen", "0.5"), "panel_notice_board/panel/lab_text label \"Need higher");
            string screen = tap(PANEL + "btn_strengthen");
            shows(screen, PANEL + "strengthen_result/line1/lab_line1_strengthen_lv_target label \"Strengthen+2\"",
                PANEL + "strengthen_result/line4/lab_line4_info_silver_cost label \"Consumption   [fce09e]600[-]\"",
                SLOTS + "btn_slot_0_0/lab_txt_0 label \"+2\"");
            // \s+ accepts any run of spaces or line breaks between the words, and the closing
            // quote makes 600 the end of the label.
            Assert.Matches("strengthen\\s+total cost\\s+silver coin:\\s+600\"", screen);
        }

        [Fact]
        public void theChainMailIsPunchedGivenASapphireAndRidOfItsRuby()
        {
            openSmithy("gus");
            const string PANEL = SMITHY + "smithy_setting/";
            run("click " + SMITHY + "tab_functions/btn_tab_setting", "wait 1");
            // Tapping a gem hole before any equipment is chosen only gives the "Please put"
            // notice.
            shows(tap(PANEL + "btn_slot0", "0.5"), "panel_notice_board/panel/lab_text label \"Please put");

            // The chain mail comes with a ruby in the first hole, an empty second hole and an
            // unpunched third.
            shows(tap(SLOTS + "btn_slot_2_0"), PANEL + "btn_equip/lab_txt_0 label \"Chain Mail\"", PANEL + "lab_gem0 label \"Ruby:\"",
                PANEL + "lab_gem1 label \"Not gem:\"", PANEL + "lab_gem2 label \"Not punched:\"");
            tap(PANEL + "btn_slot2", "0.5");
            // Punching waits for the prompt's OK, after which the third hole reads as empty rather
            // than unpunched.
            shows(tap(ROOT + "ui_notice/root/panel_notice_prompt/btn_ok"), PANEL + "lab_gem2 label \"Not gem:\"");

            // An empty hole lists the gems that can go in, and 1LvPhyDef is the first.
            shows(tap(PANEL + "btn_slot1", "0.5"), PANEL + "quick_use_gem/quick_use_gem_0/lab_txt_0 label \"1LvPhyDef\"");
            tap(PANEL + "quick_use_gem/quick_use_gem_0", "0.5");
            // The three-second wait leaves the inlay time to finish before the hole's label is
            // read.
            shows(tap(TIP + "buttons/btn_right", "3"), PANEL + "lab_gem1 label \"Sapphire:\"");

            tap(PANEL + "btn_slot0", "0.5");
            // The ruby hole's tooltip button takes the ruby out; the sapphire in the next hole
            // must stay.
            shows(tap(TIP + "buttons/btn_right"), PANEL + "lab_gem0 label \"Not gem:\"", PANEL + "lab_gem1 label \"Sapphire:\"");
        }

        [Fact]
        public void threeRubiesMakeALevelTwoRubyAndAMissingScrollIsBoughtButALockedDungeonIsNot()
        {
            openSmithy("hal");
            const string CATEGORY = SMITHY + "smithy_synthesis/synthesis_category_sub_panel/";
            const string FORMULA = SMITHY + "smithy_synthesis/synthesis_formula_sub_panel/";
            run("click " + SMITHY + "tab_functions/btn_tab_synthesis", "wait 1", "click " + CATEGORY + "tab_types/btn_tab_gem", "wait 1",
                "click " + CATEGORY + "scroll_view/category_1_0", "wait 1");
            // "5/3" reads as five rubies held against three needed.
            shows(tap(CATEGORY + "scroll_view/category_1_0_item_0"), FORMULA + "mode1/btn_material0/lab_txt_1 label \"5/3\"");
            // One synthesis uses three, leaving "2/3", and takes silver down to 4500.
            shows(tap(FORMULA + "btn_synthesis"), FORMULA + "mode1/btn_material0/lab_txt_1 label \"2/3\"", "lab_silver label \"4500\"");

            run("click " + CATEGORY + "tab_types/btn_tab_equip", "wait 1", "click " + CATEGORY + "scroll_view/category_0_0", "wait 1",
                "click " + CATEGORY + "scroll_view/category_0_0_item_1", "wait 1", "click " + FORMULA + "mode3/btn_material2", "wait 0.5");
            shows(tap(TIP + "buttons/btn_right", "0.5"), "panel_notice_board/panel/lab_text label \"Related");

            tap(FORMULA + "mode3/btn_material0", "0.5");
            // The missing scroll's tooltip offers to buy it at once, and OK on that prompt
            // completes the purchase, showing "1/1" with gold at 100.
            shows(tap(TIP + "buttons/btn_right", "0.5"), "panel_notice_prompt/lab_message label \"Immediately");
            shows(tap(ROOT + "ui_notice/root/panel_notice_prompt/btn_ok"), FORMULA + "mode3/btn_material0/lab_txt_1 label \"1/1\"", "sld_gold/lab_gold label \"100\"");
        }

        [Fact]
        public void getStrongerShowsTheChosenHerosRoutesAndAttributesAndItsEquipmentRouteOpensTheSmithyOnThatHero()
        {
            reachHud("ivy", "Ivy");
            const string PANEL = ROOT + "panel_upgrade_fight/pet_sub/";
            const string ICONS = ROOT + "panel_upgrade_fight/icon_choose/scroll_view/panel_scroll_icon_list/";
            // The fight button opens "get stronger" on the Knight, with its Heroes and Equipment
            // routes.
            shows(tap(ROOT + "panel_main/panel_icon/panel/btn_fight", "3"), PANEL + "lab_name label \"[43ff3e]Knight Lv.1[-]\"",
                PANEL + "links/btn_link_0/lab_name label \"Heroes\"", PANEL + "links/btn_link_1/lab_name label \"Equipment\"",
                PANEL + "equipment_point/sub_equipment/info_group/lab_name label \"[43ff3e]Knight[-]\"");
            // The toggle switches to the attribute list and then reads "Model", naming the view it
            // would switch back to.
            shows(tap(ROOT + "panel_upgrade_fight/attribute_display/btn_toggle", "2"), "attribute_display/btn_toggle/lab_text label \"Model\"",
                "scroll_content/lab_1_attr label \"[ffffff]HP:  1950[-]\"");
            // Choosing pet_002 moves the panel to the Witch and turns the first hero's toggle off.
            shows(tap(ICONS + "pet_002"), PANEL + "lab_name label \"[ffffff]Witch Lv.1[-]\"", ICONS + "pet_000 toggle off");

            string screen = tap(PANEL + "links/btn_link_1", "3");
            // The route opens panel_smithy, not the panel_smithy2 reached from the HUD, with the
            // Witch already chosen.
            Assert.Contains(ROOT + "panel_smithy/common2/sub_equipment/info_group/lab_name label \"[ffffff]Witch[-]\"", screen);
            Assert.Contains(ROOT + "panel_smithy/common2/scroll_view/panel_scroll_icon_list/grid/pet_000 toggle off", screen);
            Assert.DoesNotContain("panel_upgrade_fight", screen);
            // This smithy opens without the strengthen tab, and the get-stronger panel has closed.
            Assert.DoesNotContain("btn_tab_strengthen", screen);
        }
    }
}
