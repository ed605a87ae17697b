using Xunit;

namespace Tests
{
    /// Heroes and pets (jobs 19-25): the pet panel from the main HUD, its tabs, and the hero draw,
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

        [Fact]
        public void thePetPanelListsThePushedPetsLeaderFirstAndShowsTheChosenOnesAttributes()
        {
            string screen = openPetPanel("pet19");
            Assert.Contains(ICONS + "pet_000/lab_name label \"Knight\"", screen);
            Assert.Contains(ICONS + "pet_000/spr_leader sprite", screen);
            Assert.Contains(ICONS + "pet_001/spr_is_formation sprite", screen);
            Assert.Contains(ICONS + "pet_002/lab_name label \"Archer\"", screen);
            Assert.Contains("lab_1_attr label \"[ffffff]HP:  1500[-]\"", screen);

            screen = run("click " + ICONS + "pet_001", "wait 1");
            Assert.Contains("lab_4_attr label \"[ffffff]MagAtk:  90[-]\"", screen);
            Assert.Contains("info_group/lab_name label \"[ffffff]Witch[-]\"", screen);
        }

        [Fact]
        public void trainingALevelZeroPetLeavesItTiredUntilTheCooldownIsClearedForGold()
        {
            openPetPanel("pet20");
            string screen = run("click " + PET + "pet_levelup/btn_train", "wait 1");
            Assert.Contains("Pet reach", screen);

            screen = run("click " + ICONS + "pet_002", "wait 1", "click " + PET + "pet_levelup/btn_train", "wait 5");
            Assert.Contains("lab_have_silver label \"Have Silver:[43ff3e]4700[-]\"", screen);
            Assert.Contains("sld_exp/lab_exp label \"50/100\"", screen);
            Assert.Contains("lab_levelup_cd label \"Tired Time: [e36049]10:00:5", screen);

            screen = run("click " + PET + "pet_levelup/btn_train", "wait 1");
            Assert.Contains("gold coins\nto clear cd?", screen);
            screen = run("click " + ROOT + "ui_notice/root/panel_notice_prompt/btn_ok", "wait 2");
            Assert.Contains("lab_levelup_cd label \"Tired Time: [43ff3e]--[-]\"", screen);
            Assert.Contains("lab_gold label \"39\"", screen);
        }

        [Fact]
        public void upgradingAPetWithAnotherAsMaterialAddsItsStarsAndTheMaterialLeavesTheList()
        {
            openPetPanel("pet21");
            string screen = run("click " + PET + "tab_functions/btn_tab_upgrade", "wait 2");
            Assert.Contains(PET + "pet_upgrade/sld_exp/lab_exp label \"4/20\"", screen);

            screen = run("click " + PET + "pet_upgrade/btn_mat", "wait 1",
                "click " + PET + "pet_upgrade/pet_mat_sub_panel/scroll_view_materials/btn_material_template", "wait 1");
            Assert.Contains("btn_material_template/lab_text label \"Archer\"", screen);
            Assert.Contains("lab_cost_star_desc label \"Will receive exp: [43ff3e]6[-]\"", screen);

            screen = run("click " + PET + "pet_upgrade/btn_upgrade", "wait 2");
            Assert.Contains(PET + "pet_upgrade/sld_exp/lab_exp label \"10/20\"", screen);
            Assert.DoesNotContain(ICONS + "pet_002", screen);
        }
    }
}
