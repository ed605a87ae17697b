using Xunit;

namespace Tests
{
    /// The mines, as a player reaches them from the town's mine NPC.
    public class MineTests : TestGame
    {
        private const string MAP = ROOT + "panel_mine_map/";
        private const string INFO = MAP + "mine_info/panel_mine_info/";
        private const string PROMPT = ROOT + "ui_notice/root/panel_notice_prompt/";

        [Fact]
        public void aMineIsTakenByAFightThenHarvestedHiddenRaisedAndGivenUp()
        {
            reachHud("mina", "Mina");
            finishTownGuide();
            // The mine map names levels from 10 up, and hiding or raising a mine needs level 20.
            server.push("HeroNotify:HeroNotify_level20", "HeroInfoNotify:HeroInfoNotify_level20");
            string screen = run("wait 2", "click " + ROOT + "panel_summoner_upgrade/btn_exit_continue", "wait 1");
            Assert.Contains(ROOT + "panel_main/panel_head/panel_left/lab_role_name label \"[ff770d]Mina[-] [fcdb42]Lv.20[-]\"", screen);
            // A seventh mine of the level's group makes a second, partial page.
            MoeOfLegends.Util.confMan.areaMineConf.getInfoById(2).Add(new AreaMineConf.Info { id = 2, mineLevel = 1, partyId = 20000201 });
            screen = run("click summoner", "wait 3");
            Assert.Contains(MAP + "lab_area_level label \"Lv.20--Lv.29\"", screen);
            Assert.Contains(MAP + "lab_page label \"1/2\"", screen);
            Assert.Contains(MAP + "mines/btn_mine_0/lab_name label \"[ffd629]Borin[-]\"", screen);
            Assert.Contains(MAP + "mines/btn_mine_3/lab_name label \"[ff770d]Mina[-]\"", screen);
            Assert.Contains(MAP + "my_mines/my_mine_0/lab_time label", screen);

            screen = run("click " + MAP + "mines/btn_mine_1", "wait 1", "click " + INFO + "btn_occupy", "wait 1");
            Assert.Contains("in fighting", screen);

            screen = run("click " + MAP + "mines/btn_mine_2", "wait 1", "click " + INFO + "btn_occupy", "wait 2",
                "click " + ROOT + "panel_pet/pet_formation/star_wars_board/btn_star_war", "wait 1", "click " + PROMPT + "btn_cancel", "wait 3");
            Assert.Contains(ROOT + "panel_fight_bar/", screen);
            run("click " + ROOT + "panel_fight_bar/panel_right/continue/btn_continue", "wait 12",
                "click " + ROOT + "panel_fight_win/btn_finish", "wait 2", "click " + ROOT + "panel_treasure_cards/btn_ok", "wait 3",
                "click " + ROOT + "panel_treasure_cards/grid/card_0", "wait 2");
            // Back from the fight, the map opens again with the mine taken among the role's own.
            screen = run("click " + ROOT + "panel_treasure_cards/btn_ok", "wait 8");
            Assert.Contains(MAP + "my_mines/my_mine_1/lab_time label", screen);

            // The role's own mine: its output by the VIP scale (1.4) and two minutes mined, then harvested for silver.
            screen = run("click " + MAP + "mines/btn_mine_3", "wait 2");
            Assert.Contains(INFO + "lab_mine_output label \"[914a27]Mine Output[-][52a7ff]10.1W[-]\"", screen);
            Assert.Contains(INFO + "lab_mine_total_output label \"Amount Output[43ff31]840[-]\"", screen);
            screen = run("click " + INFO + "btn_harvest", "wait 2");
            Assert.Contains(ROOT + "panel_main/panel_head/panel_right/sld_silver/lab_silver label \"7520\"", screen);

            // Hidden, it yields half again; raised by 15% for gold; each only once.
            screen = run("click " + MAP + "mines/btn_mine_3", "wait 1", "click " + INFO + "btn_hide", "wait 1", "click " + PROMPT + "btn_ok", "wait 1");
            Assert.Contains("Hide success", screen);
            Assert.Contains(INFO + "btn_hide [button disabled]", screen);
            Assert.Contains("[52a7ff]13.7W[-]", screen);
            screen = run("click " + INFO + "btn_raise", "wait 1", "click " + ROOT + "panel_mine_gold_double/btn_type_0", "wait 1");
            Assert.Contains("Pay 10 gold", screen);
            screen = run("click " + PROMPT + "btn_ok", "wait 1");
            Assert.DoesNotContain("panel_mine_gold_double", screen);
            Assert.Contains(INFO + "btn_raise [button disabled]", screen);
            Assert.Contains("[52a7ff]14.8W[-]", screen);

            screen = run("click " + INFO + "btn_abandon", "wait 1", "click " + PROMPT + "btn_ok", "wait 1");
            Assert.Contains("Abandon mine", screen);
            Assert.Contains(INFO + "lab_mine_total_output label \"Empty Mine\"", screen);
            Assert.DoesNotContain("my_mine_1", screen);
        }
    }
}
