using System;
using System.IO;
using Player;
using UnityEngine;

namespace Tests
{
    /// The game and the server stand-in in this process, as the start builds them, driven by the
    /// player's typed commands. Job tests derive from it; reachHud is the one way to the main HUD.
    public abstract class TestGame : IDisposable
    {
        protected const string ROOT = "UI Root (2D)/";
        protected readonly GameServer.Server server = new GameServer.Server();
        protected readonly Commands commands = new Commands(new StringWriter());

        protected TestGame(params string[] args)
        {
            EngineLoop.Reset();
            server.log = null;
            server.start(0);
            string[] all = new string[args.Length + 2];
            all[0] = "--server-list";
            all[1] = server.url;
            args.CopyTo(all, 2);
            FirstScene.build(all);
            EngineLoop.Speed = 3f;   // the server is in this process: its answers come well within the game's time-outs
        }

        public virtual void Dispose()
        {
            EngineLoop.Speed = 1f;
            EngineLoop.Reset();
            server.stop();
            if (dataCopy != null) Directory.Delete(dataCopy, true);
        }

        private string dataCopy;

        /// Serves the stand-in's data with files changed (or added) by edit, which gets a file's text
        /// ("" for a new one): the server restarts on its port, before the game first reaches it or
        /// while no one is logged in.
        protected void serveWith(Func<string, string> edit, params string[] files)
        {
            string from = server.dataDir;
            dataCopy = Path.Combine(Path.GetTempPath(), "test_data_" + Guid.NewGuid().ToString("N"));
            foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories)) {
                string to = Path.Combine(dataCopy, Path.GetRelativePath(from, f));
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(f, to);
            }
            foreach (string file in files) {
                string path = Path.Combine(dataCopy, file);
                File.WriteAllText(path, edit(File.Exists(path) ? File.ReadAllText(path) : ""));
            }
            int port = server.port;
            server.stop();
            server.dataDir = dataCopy;
            server.start(port);
        }

        /// Runs the typed command lines, then gives the printed screen.
        protected string run(params string[] lines)
        {
            foreach (string line in lines) commands.run(line);
            return Commands.screen();
        }

        protected string loginAsNewUser(string account)
        {
            return run("wait 3", "click " + ROOT + "panel_login2/btn_llogin", "wait 1",
                "type PP Login View/input_account " + account, "wait 4",
                "click " + ROOT + "panel_create_role2/role_select_list/btn_mage", "wait 2");
        }

        /// A new user's way to the main HUD: sign in, create a role named name, enter the game for
        /// the first time: the guide's welcome, the five gift heroes, the tutorial fight, its win
        /// panel and treasure cards, then the town (where the town guide begins; its dark boards,
        /// which catch the taps beside the arrow's spotlight, are gone after eight seconds).
        protected string reachHud(string account, string name)
        {
            enterAsNewRole(account, name);
            meetGiftHeroes();
            run("click " + ROOT + "panel_guide_dialogue/skip", "wait 3", "click " + ROOT + "panel_fight_bar/panel_right/continue/btn_continue", "wait 12",
                "click " + ROOT + "panel_fight_win/btn_finish", "wait 2", "click " + ROOT + "panel_treasure_cards/btn_ok", "wait 3",
                "click " + ROOT + "panel_treasure_cards/grid/card_0", "wait 2", "click " + ROOT + "panel_treasure_cards/btn_ok", "wait 1");
            return run("click " + ROOT + "panel_guide_dialogue/dialogue", "wait 11");
        }

        /// The town guide's steps after reachHud: the arrow to the chat button, then to its Settings tab.
        protected void finishTownGuide()
        {
            run("click " + ROOT + "panel_main/panel_chat/panel/btn_chat", "wait 1",
                "click " + ROOT + "panel_chat/tab_functions/btn_tab_settings", "wait 1", "click " + ROOT + "panel_settings/btn_close", "wait 1");
        }

        /// Taps through the first entry's five gift heroes. A hero's dialogue, shown the first time a
        /// pet type is got on this device (a player setting), is skipped when it shows.
        protected string meetGiftHeroes()
        {
            string screen = Commands.screen();
            for (int i = 0; i < 5; i++) {
                if (screen.Contains(ROOT + "panel_pet_dialogue/skip")) run("click " + ROOT + "panel_pet_dialogue/skip", "wait 0.5");
                screen = run("click " + ROOT + "panel_special_show_lottery_hero/spr_click_background", "wait 1");
            }
            return screen;
        }

        /// Signs in, creates a role named name and skips the guide's welcome: the first gift hero shows.
        protected string enterAsNewRole(string account, string name)
        {
            loginAsNewUser(account);
            return run("type " + ROOT + "panel_create_role2/input_name " + name, "click " + ROOT + "panel_create_role2/btn_create", "wait 6",
                "click " + ROOT + "panel_guide_dialogue/skip", "wait 2");
        }
    }
}
