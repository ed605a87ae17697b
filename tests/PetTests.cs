/*
 * Drives the pet panel and the hero draws, each test with its own account reaching the HUD and
 * then opening a panel or tab. openPetPanel and openTab share the path to the panel. PET and ICONS
 * prefix the panel and its icon list, whose entries pet_000, pet_001 and pet_002 appear in list
 * order (Knight, Archer, Witch). Screen text shows a label's line breaks as a backslash followed
 * by n, and plain() turns them into real newlines before asserts on multi-line messages. Each
 * test's steps build on the screen the previous step left.
 */
using Xunit;

namespace Tests
{
    /// Heroes and pets: the pet panel from the main HUD, its tabs, and the hero draw,
    /// driven by the player's typed commands against the server stand-in's pushed pets.
    public class PetTests : TestGame
    {
        const string PET = ROOT + "panel_pet/";
        const string ICONS = PET + "icon_choose/scroll_view/panel_scroll_icon_list/";

        string openPetPanel(string account)
        {
            reachHud(account, "Petra");
            return run("click " + ROOT + "panel_main/panel_function/panel/btn_pet", "wait 3");
        }

        /// The screen with a label's line breaks as the label holds them, however the player prints them.
        static string plain(string screen)
        {
            // Only that two-character sequence is replaced, so real newlines already in the text
            // stay as they are.
            return screen.Replace("\\n", "\n");
        }

        string openTab(string account, string tab)
        {
            openPetPanel(account);
            // Tab buttons are named btn_tab_ plus the tab, so "upgrade" gives btn_tab_upgrade.
            return run("click " + PET + "tab_functions/btn_tab_" + tab, "wait 2");
        }

        [Fact]
        public void thePetPanelListsThePushedPetsLeaderFirstAndShowsTheChosenOnesAttributes()
        {
            string screen = openPetPanel("pet19");
            Assert.Contains(ICONS + "pet_000/lab_name label \"Knight\"", screen);
            // The leader mark sits on the first entry, the Knight.
            Assert.Contains(ICONS + "pet_000/spr_leader sprite", screen);
            Assert.Contains(ICONS + "pet_001/lab_name label \"Archer\"", screen);
            Assert.Contains("lab_1_attr label \"[ffffff]HP:  ", screen);

            screen = run("click " + ICONS + "pet_002", "wait 1");
            Assert.Contains("lab_4_attr label \"[ffffff]MagAtk:  90[-]\"", screen);
            Assert.Contains("info_group/lab_name label \"[ffffff]Witch[-]\"", screen);
            // Choosing pet_002 turns the first icon's toggle off, so only one pet is chosen at a
            // time.
            Assert.Contains(ICONS + "pet_000 toggle off", screen);
        }

        [Fact]
        public void trainingALevelZeroPetLeavesItTiredUntilTheCooldownIsClearedForGold()
        {
            openPetPanel("pet20");
            // The pet chosen on opening can't train, so the max level message shows.
            string screen = run("click " + PET + "pet_levelup/btn_train", "wait 1");
            Assert.Contains("Pet reach\nmax level", plain(screen));

            // Training pet_001 changes silver, exp and the tired timer. The timer assert stops at
            // the tens of seconds so the waits don't break it.
            screen = run("click " + ICONS + "pet_001", "wait 1", "click " + PET + "pet_levelup/btn_train", "wait 5");
            Assert.Contains("lab_have_silver label \"Have Silver:[43ff3e]4700[-]\"", screen);
            Assert.Contains("sld_exp/lab_exp label \"50/100\"", screen);
            Assert.Contains("lab_levelup_cd label \"Tired Time: [e36049]10:00:5", screen);

            // Training again while tired asks whether to spend gold to clear the cooldown.
            screen = run("click " + PET + "pet_levelup/btn_train", "wait 1");
            Assert.Contains("gold coins\nto clear cd?", plain(screen));
            screen = run("click " + ROOT + "ui_notice/root/panel_notice_prompt/btn_ok", "wait 2");
            // Confirming sets the timer to -- and leaves 39 gold.
            Assert.Contains("lab_levelup_cd label \"Tired Time: [43ff3e]--[-]\"", screen);
            Assert.Contains("lab_gold label \"39\"", screen);
        }

        [Fact]
        public void upgradingAPetWithAnotherAsMaterialAddsItsStarsAndTheMaterialLeavesTheList()
        {
            string screen = openTab("pet21", "upgrade");
            // The first entry is chosen on opening, showing 4 of its 20 stars.
            Assert.Contains(PET + "pet_upgrade/sld_exp/lab_exp label \"4/20\"", screen);
            // The white Witch's first step, to green, costs 10 stars.
            Assert.Contains(PET + "pet_upgrade/sld_exp/lab_exp label \"0/10\"", run("click " + ICONS + "pet_002", "wait 1"));
            // Switches back to pet_000, the pet to be upgraded.
            run("click " + ICONS + "pet_000", "wait 1");

            screen = run("click " + PET + "pet_upgrade/btn_mat", "wait 1",
                "click " + PET + "pet_upgrade/pet_mat_sub_panel/scroll_view_materials/btn_material_template", "wait 1");
            Assert.Contains("btn_material_template/lab_text label \"Archer\"", screen);
            // The Archer as material gives 6, and 4 + 6 = 10 is the 10/20 asserted after the
            // upgrade.
            Assert.Contains("lab_cost_star_desc label \"Will receive exp: [43ff3e]6[-]\"", screen);

            // A purchase meanwhile leaves the chosen material chosen.
            server.push("InventoryNotify:InventoryNotify_shop_buy_3");
            // One wait lets the pushed inventory change reach the panel before the upgrade is
            // sent.
            run("wait 1");

            screen = run("click " + PET + "pet_upgrade/btn_upgrade", "wait 2");
            Assert.Contains(PET + "pet_upgrade/sld_exp/lab_exp label \"10/20\"", screen);
            // The consumed Archer is gone from every name label.
            Assert.DoesNotContain("lab_name label \"Archer\"", screen);
        }

        [Fact]
        public void aPetAtTheHighestQualityOpensTheUpgradeTabWithItsNextStepNamed()
        {
            // The Knight comes orange, the top quality.
            serveWith(json => json.Replace("\"InvCode\": 72001001", "\"InvCode\": 75001001"), "InventoryNotify.json");
            string screen = openTab("petmax", "upgrade");
            Assert.Contains(PET + "pet_upgrade/sld_exp/lab_exp label \"Pet has reached the maximum grade\"", screen);
            Assert.Contains(PET + "pet_upgrade/lab_next_lv_name label \"[ff8245]Knight+1[-]\"", screen);
            Assert.Contains(PET + "pet_upgrade/spr_hero_type_icon sprite ui_spr_wufang", screen);
        }

        [Fact]
        public void aPetDraggedIntoTheFormationWaitsForAHigherSummonerLevelThenJoinsAndIsSetAsLeader()
        {
            string screen = openTab("pet22", "formation");
            Assert.Contains(PET + "pet_formation/slot_1/spr_icon sprite knight", screen);
            Assert.Contains(PET + "pet_formation/lab_leader_title2 label \"Leader: [43ff3e]Knight[-]\"", screen);
            Assert.Contains("skillInfo0/lab_title label \"Trio of Heroes\"", screen);

            // At this level the drag into slot 2 is refused: a notice shows and the slot's icon
            // sprite stays empty.
            screen = run("drag " + ICONS + "pet_002 " + PET + "pet_formation/slot_2", "wait 1");
            Assert.Contains("panel_notice_board/panel/lab_text label \"Summoners\nlevel", plain(screen));
            Assert.Contains(PET + "pet_formation/slot_2/spr_icon sprite \n", screen);
            screen = run("click " + PET + "pet_formation/btn_set_leader", "wait 1");
            // Setting a leader is refused too, and the message names the required magnitude.
            Assert.Contains("Summoners\nmagnitude 8", plain(screen));

            // The level-20 push lifts the limit. After the level-up panel is dismissed, the same
            // drag places the Witch and the Knight keeps slot 1.
            server.push("HeroNotify:HeroNotify_level20", "HeroInfoNotify:HeroInfoNotify_level20");
            screen = run("wait 2", "click " + ROOT + "panel_summoner_upgrade/btn_exit_continue", "wait 1",
                "drag " + ICONS + "pet_002 " + PET + "pet_formation/slot_2", "wait 2");
            Assert.Contains(PET + "pet_formation/slot_1/spr_icon sprite knight", screen);
            Assert.Contains(PET + "pet_formation/slot_2/spr_icon sprite witch", screen);

            // Choosing slot 2 and setting the leader makes the Witch leader, and the title colour
            // turns white.
            screen = run("click " + PET + "pet_formation/slot_2", "wait 1", "click " + PET + "pet_formation/btn_set_leader", "wait 2");
            Assert.Contains("Witch[-] is\nleader!", plain(screen));
            Assert.Contains(PET + "pet_formation/lab_leader_title2 label \"Leader: [ffffff]Witch[-]\"", screen);
        }

        [Fact]
        public void aSkillIsLearnedForSilverAndTheResetTakesItBack()
        {
            string screen = openTab("pet23", "skill");
            Assert.Contains(PET + "pet_skill/skill_item/lab_name label \"Knight Strike\"", screen);
            screen = run("click " + PET + "pet_skill/skill_item/add_btn", "wait 1");
            // The first pet's skill needs pet level 2, so the add is refused.
            Assert.Contains("Need pet\nreach Lv.2", plain(screen));

            // pet_002 can learn it: the skill shows level 1 of 2 and the silver left drops.
            screen = run("click " + ICONS + "pet_002", "wait 1", "click " + PET + "pet_skill/skill_item/add_btn", "wait 2");
            Assert.Contains(PET + "pet_skill/skill_item/lab_unlock label \"  [f65d42]Lv.1/2[-]\"", screen);
            Assert.Contains("lab_silver_remain label \"Remain Silver Coins:[43ff3e]4500[-]\"", screen);

            screen = run("click " + PET + "pet_skill/btn_reset", "wait 1", "click " + ROOT + "ui_notice/root/panel_notice_prompt/btn_ok", "wait 2");
            // After the confirm, the reset removes the learned level.
            Assert.DoesNotContain("Lv.1/2", screen);
        }

        [Fact]
        public void theCodexShowsEveryHeroAtItsBestWithSkillsAndTheGroupCombosItJoins()
        {
            string screen = openTab("pet24", "map");
            // Each string is one line the codex must show: the fourth template's name, the chosen
            // hero's name and HP, one of its skills, and a group skill not yet active.
            foreach (string shown in new[] {
                PET + "pet_map/icon_view_state/scroll_view/pet_icon_template#3/lab_txt_1 label \"Witch\"",
                PET + "pet_map/attribute_state/lab_name2 label \"[43ff3e]Knight[-]\"",
                "state_sub_panel/lab_attr_0 label \"[ffffff]HP:      24000[-]\"",
                "pet_skill_icon_3/lab_text label \"Knight Command\"",
                "group_skill/group_scroll_view/grid/skillInfo0/lab_is_active label \"[f65d42](Not Active)[-]\"" })
                Assert.Contains(shown, screen);
        }

        [Fact]
        public void theFreeDrawShowsTheDrawnHeroAndStartsTheTimerWhileAScoreDrawWantsScore()
        {
            reachHud("pet25", "Petra");
            // This first draw panel only announces the free draw and is closed. The draw itself
            // goes through btn_draw_pet.
            string screen = run("click " + ROOT + "panel_main/panel_icon/panel/btn_lottery", "wait 3");
            Assert.Contains(ROOT + "panel_lottery_hero/lab_next_free_title label \"Get once for free\"", screen);

            screen = run("click " + ROOT + "panel_lottery_hero/btn_close", "wait 2",
                "click " + ROOT + "panel_main/panel_function/panel/btn_draw_pet", "wait 3", "click " + ROOT + "panel_lottery_hero2/btn_buy", "wait 4");
            Assert.Contains(ROOT + "panel_show_lottery_hero/hero_title/lab_name label \"[43ff3e]Witch[-]\"", screen);
            Assert.Contains(ROOT + "panel_show_lottery_hero/pop_mob/lab_pop label \"Witch joins your team!\"", screen);
            Assert.Contains(ROOT + "panel_lottery_hero2/lab_next_free_title label \"Next Free Time\"", screen);
            // Using the free draw restarts the timer from 24 hours. The assert stops before the
            // last seconds digit so the waits don't break it.
            Assert.Contains(ROOT + "panel_lottery_hero2/lab_next_free_time label \"23:59:5", screen);

            screen = run("click " + ROOT + "panel_show_lottery_hero/btn_return", "wait 2",
                "click " + ROOT + "panel_lottery_hero2/cards/card_2", "click " + ROOT + "panel_lottery_hero2/btn_buy", "wait 1");
            // Card 2 is a score draw, and with too little score the buy is refused.
            Assert.Contains("score is not\nenough", plain(screen));

            screen = run("click " + ROOT + "ui_notice/root/panel_notice_prompt/btn_cancel", "wait 1",
                "click " + ROOT + "panel_lottery_hero2/tab_functions/btn_tab_activity", "wait 3");
            // The activity tab shows its avatar's name and the reward text.
            Assert.Contains(ROOT + "panel_lottery_activity/lab_avatar_name label \"[52a7ff]Witch[-]\"", screen);
            Assert.Contains("reward_item/lab_reward_name label \"[ed6df9]Witch*1,Gold Coins*170[-]\"", screen);
        }
    }
}
