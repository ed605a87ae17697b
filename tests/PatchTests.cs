using System.IO;
using MoeOfLegends;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// The start screen's patcher against the server stand-in's patch folder.
    public class PatchTests : TestGame
    {
        private const string PATCHER = ROOT + "panel_start/patcher/";
        /// <summary>
        /// Where installed patches land under the persistent data path; the install checks look for
        /// files here.
        /// </summary>
        private readonly string installed = Application.persistentDataPath + "/Resources/";

        public PatchTests()
        {
            if (Directory.Exists(installed)) Directory.Delete(installed, true);
            PlayerPrefs.DeleteKey("res_version");
            server.patchDir = Path.Combine(server.dataDir, "patches");
        }

        [Fact]
        public void twoPatchesAreInstalledInOrderThenStartGameOpensLogin()
        {
            string screen = run("wait 1");
            // With version 0 installed and 2 on the server, the start button offers Update rather
            // than Start Game.
            Assert.Contains(PATCHER + "lab_version label \"Current Version: 1.1.4.2(0)  Latest Version: 1.1.4.2(2)\"", screen);
            Assert.Contains(PATCHER + "btn_start/lab_text label \"Update\"", screen);

            screen = run("click " + PATCHER + "btn_start", "wait 2");
            // Both patches applied in order take the version from 0 to 2.
            Assert.Equal(2, Util.gameMan.resVersion);
            Assert.Contains(PATCHER + "lab_status label \"Update finished.\"", screen);
            Assert.Contains(PATCHER + "spr_background/spr_fill sprite  width 504", screen);
            Assert.Contains(PATCHER + "btn_start/lab_text label \"Start Game\"", screen);
            Assert.True(File.Exists(installed + "prefabs/icons/pet_icon.unity3d"));
            Assert.True(File.Exists(installed + "prefabs/fx/common_fx.unity3d"));

            screen = run("click " + PATCHER + "btn_start", "wait 1");
            Assert.Contains(ROOT + "panel_login2/btn_llogin", screen);
            Assert.DoesNotContain("panel_start", screen);

            // A second start keeps the installed version: the login opens at once.
            EngineLoop.Reset();
            // Resetting the loop and building the first scene again acts as a restart, and the
            // installed files and saved version are kept this time, so the login shows without any
            // update.
            Player.FirstScene.build(new[] { "--server-list", server.url });
            Assert.Contains(ROOT + "panel_login2/btn_llogin", run("wait 1"));
        }

        [Fact]
        public void aPatchTheServerLacksShowsTheErrorAndUpdateTriesAgain()
        {
            string patches = server.patchDir;
            // Only patch_info.txt is copied, so the server announces patches but cannot serve
            // patch_0_1.zip.
            server.patchDir = Path.Combine(Path.GetTempPath(), "patches-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(server.patchDir);
            File.Copy(Path.Combine(patches, "patch_info.txt"), Path.Combine(server.patchDir, "patch_info.txt"));

            string screen = run("wait 1", "click " + PATCHER + "btn_start", "wait 1");
            Assert.Contains(PATCHER + "lab_status label \"Download patch \"patch_0_1.zip\" failed:", screen);
            // After the failure the button is enabled again, which is what allows the retries
            // below.
            Assert.Contains(PATCHER + "btn_start [button]", screen);
            Assert.Equal(0, Util.gameMan.resVersion);

            // A patch that is no zip: its install fails and the version stays.
            File.WriteAllText(Path.Combine(server.patchDir, "patch_0_1.zip"), "not a zip");
            screen = run("click " + PATCHER + "btn_start", "wait 1");
            Assert.Contains(PATCHER + "lab_status label \"Install patch \"patch_0_1.zip\" failed:", screen);
            Assert.Equal(0, Util.gameMan.resVersion);

            Directory.Delete(server.patchDir, true);
            // With the real folder back, the same Update button completes the install.
            server.patchDir = patches;
            screen = run("click " + PATCHER + "btn_start", "wait 2");
            Assert.Contains(PATCHER + "btn_start/lab_text label \"Start Game\"", screen);
        }

        [Fact]
        public void aLatestVersionNoPatchReachesSaysSoAndLeavesUpdateEnabled()
        {
            string patches = server.patchDir;
            server.patchDir = Path.Combine(Path.GetTempPath(), "patches-" + System.Guid.NewGuid().ToString("N"));
            // Copying every file under its relative path keeps the real patches available in the
            // temporary folder.
            foreach (string f in Directory.GetFiles(patches, "*", SearchOption.AllDirectories)) {
                string to = Path.Combine(server.patchDir, Path.GetRelativePath(patches, f));
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(f, to);
            }
            string info = Path.Combine(server.patchDir, "patch_info.txt");
            // Raising lastVersion to 3 leaves the client at 2 with no patch that starts from its
            // version.
            File.WriteAllText(info, File.ReadAllText(info).Replace("\"lastVersion\": 2", "\"lastVersion\": 3"));

            string screen = run("wait 1", "click " + PATCHER + "btn_start", "wait 2");
            Assert.Equal(2, Util.gameMan.resVersion);
            Assert.Contains(PATCHER + "lab_version label \"Current Version: 1.1.4.2(2)  Latest Version: 1.1.4.2(3)\"", screen);
            Assert.Contains(PATCHER + "lab_status label \"There is no patch for your version.\"", screen);
            Assert.Contains(PATCHER + "btn_start [button]", screen);
            Directory.Delete(server.patchDir, true);
        }
    }
}
