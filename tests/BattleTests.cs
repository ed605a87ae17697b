/*
 * Drives the running game through a role's first fights and checks each screen dump together with
 * how many of each request reached the server. The constructor keeps every server log line in one
 * list, and sent() counts requests in it by name. Counts in a test therefore include requests sent
 * while reaching the HUD, such as the tutorial fight's. run() takes player commands and returns
 * the screen text after them, and the asserts match object paths and label texts in that text.
 */
using System.Collections.Generic;
using System.Linq;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Org.ValvoLix.Roc;
using Xunit;

namespace Tests
{
    /// Fights in the running game: the first entry's gift heroes and tutorial
    /// fight, the result panels and the treasure cards, a lost fight.
    public class BattleTests : TestGame
    {
        /// <summary>
        /// Server log lines. Both the log callback and sent() lock the list itself, so a line added
        /// while the test reads never lands mid-count.
        /// </summary>
        private readonly List<string> requests = new List<string>();

        public BattleTests()
        {
            // Replaces the server's log so each line is kept. Counts start from this point.
            server.log = line => { lock (requests) requests.Add(line); };
        }

        /// <summary>
        /// Counts logged lines holding "&lt;- ", then the name, then a space. The trailing space
        /// keeps a name from also matching longer names that begin with it, so FIGHT_END_REQ would
        /// not count FIGHT_END_REQ2 lines.
        /// </summary>
        private int sent(string request)
        {
            lock (requests) return requests.Count(l => l.Contains("<- " + request + " "));
        }

        [Fact]
        public void firstEntryPlaysTheTutorialFightToTheWinPanelThenTheCardsLeadToTheTown()
        {
            string screen = enterAsNewRole("tutor", "Tutor");
            Assert.Contains(ROOT + "panel_special_show_lottery_hero/hero_title/lab_name label \"[d55cff]Paladin[-]\"", screen);
            screen = meetGiftHeroes();
            Assert.Contains(ROOT + "panel_dou_b_0/btn_right", screen);

            // The guide's line over the tutorial panel ends in the fight (ChallengeTeamRequest, chapter 80000001).
            screen = run("click " + ROOT + "panel_guide_dialogue/skip", "wait 3");
            // Skipping the guide's line sends exactly one challenge, straight into the fight.
            Assert.Equal(1, sent("CHALLENGE_TEAM_REQ"));
            Assert.Contains("panel_fight_bar/panel_top/lab_wave label \"1/1\"", screen);
            screen = run("click " + ROOT + "panel_fight_bar/panel_right/continue/btn_continue", "wait 3");
            // The pattern accepts any numbered damage panel showing a minus figure, not one fixed
            // unit or amount.
            Assert.Matches("panel_numboard/ancher_center/panel_num\\d+/anim/lab_text label \"-\\d+\"", screen);
            screen = run("wait 8");
            Assert.Contains(ROOT + "panel_fight_win/btn_finish", screen);
            Assert.Contains(ROOT + "panel_fight_win/reward/silver/lab_value label \"100\"", screen);
            // The fight end goes out once, by the time the win panel shows.
            Assert.Equal(1, sent("FIGHT_END_REQ2"));

            // The cards as the server answers them, one flipped.
            screen = run("click " + ROOT + "panel_fight_win/btn_finish", "wait 2");
            Assert.Equal(1, sent("TREASURE_CARDS_GET_REQ"));
            Assert.Matches("panel_treasure_cards/grid/card_\\d/front/lab_name label \"Silver Coins\"", screen);
            run("click " + ROOT + "panel_treasure_cards/btn_ok", "wait 3");
            // The OK click comes first and the card flip second. Only the flip sends the loot
            // request.
            screen = run("click " + ROOT + "panel_treasure_cards/grid/card_2", "wait 2");
            Assert.Equal(1, sent("TREASURE_CARDS_LOOT_REQ"));
            Assert.Contains(ROOT + "panel_treasure_cards/grid/card_2/front/lab_name label \"Iron Ore\"", screen);

            screen = run("click " + ROOT + "panel_treasure_cards/btn_ok", "wait 2");
            Assert.DoesNotContain("fight_unit_team", screen);
            Assert.Contains(ROOT + "panel_guide_dialogue/dialogue/lab_dialogue label \"Well fought! The town is just ahead.\"", screen);
            screen = run("click " + ROOT + "panel_guide_dialogue/dialogue", "wait 4");
            Assert.DoesNotContain("panel_dou_b_1", screen);
            Assert.Equal(SceneMan.SceneType.MainCity, MoeOfLegends.Util.sceneMan.CurrentSceneTypes[0]);
            // Still one fight end after the town loads, so leaving the cards and the guide sent no
            // second one.
            Assert.Equal(1, sent("FIGHT_END_REQ2"));
        }

        [Fact]
        public void theLostRuinFightShowsTheFallPanelWithItsShortcutsThenTheTown()
        {
            reachHud("ruin", "Ruiner");
            var req = new RuinFightRequest();
            // Sends the ruin fight request straight through the message manager, with the
            // request's own major and minor ids and a pooled Thrift serializer, so no menu is
            // needed to start the fight.
            MoeOfLegends.Util.gameMan.msgMan.send((byte)req.MajorId, (int)req.MinorId, req, ThriftSerializerPool.getInstance().getSerializer<RuinFightRequest>());
            run("wait 3", "click " + ROOT + "panel_fight_bar/panel_right/continue/btn_continue");
            string screen = run("wait 8");
            Assert.Contains(ROOT + "panel_fight_fall/detail/lab_tips label \"Ruin Floor 5 blocks the way.\"", screen);
            Assert.Contains(ROOT + "panel_fight_fall/btn_finish", screen);
            Assert.Equal(2, sent("FIGHT_END_REQ2"));   // the tutorial fight's, then this one's

            // Among its details, the fall panel offers a hero draw shortcut.
            Assert.Contains(ROOT + "panel_fight_fall/detail/btn_lottery_hero/lab_text label \"Draw Heroes\"", screen);
            screen = run("click " + ROOT + "panel_fight_fall/btn_finish", "wait 4");
            Assert.DoesNotContain("panel_fight_fall", screen);
            Assert.Equal(SceneMan.SceneType.MainCity, MoeOfLegends.Util.sceneMan.CurrentSceneTypes[0]);
        }

        [Fact]
        public void fiveCardsWaitingAtEntryFromLevelTenOnShowTheHudNoticeThatOpensTheCards()
        {
            // Set before the first entry, because the test logs out and comes back with the same
            // account and needs the role to still be there.
            server.keepRolesPerAccount = true;
            reachHud("notice", "Noticer");
            // Logs out through the chat panel's settings tab, which leads back to the login screen
            // used below.
            run("click " + ROOT + "panel_main/panel_chat/panel/btn_chat", "wait 1", "click " + ROOT + "panel_chat/tab_functions/btn_tab_settings", "wait 1",
                "click " + ROOT + "panel_settings/btn_logout", "wait 2");
            // The next entry finds the day's five cards, the role already at level 20 as it enters.
            serveWith(json => json == "" ? "{\"pushesBefore\": [\"HeroNotify:HeroNotify_level20\"]}" : json.Replace("\"NumOfTreasureCards\": 0", "\"NumOfTreasureCards\": 5"),
                "PlayerEnterGameResponse.json", "PlayerEnterGameRequest.json");
            // Logs in again as "notice". The rewritten enter response now holds five treasure
            // cards.
            string screen = run("click " + ROOT + "panel_login2/btn_llogin", "wait 1", "type PP Login View/input_account notice", "wait 6");
            Assert.Contains(ROOT + "panel_main/panel_notice/panel/grid/btn_notice_TREASURE_CARD/spr_icon sprite ui_spr_pai", screen);
            Assert.Equal(1, sent("TREASURE_CARDS_LOOT_REQ"));   // the tutorial fight's: nothing looted by itself

            screen = run("click " + ROOT + "panel_main/panel_notice/panel/grid/btn_notice_TREASURE_CARD", "wait 2");
            Assert.DoesNotContain("btn_notice_TREASURE_CARD", screen);
            // Clicking the notice consumes it and sends a second GET_REQ; the first was the
            // tutorial fight's.
            Assert.Equal(2, sent("TREASURE_CARDS_GET_REQ"));
            Assert.Contains(ROOT + "panel_treasure_cards/btn_ok/lab_text label \"Shuffle\"", screen);
            run("click " + ROOT + "panel_treasure_cards/btn_ok", "wait 3");
            screen = run("click " + ROOT + "panel_treasure_cards/grid/card_1", "wait 2");
            // Only the flip sends a loot request, which brings the total to two.
            Assert.Equal(2, sent("TREASURE_CARDS_LOOT_REQ"));
            Assert.Contains(ROOT + "panel_treasure_cards/grid/card_1/front/lab_name label \"Iron Ore\"", screen);
        }
    }
}
