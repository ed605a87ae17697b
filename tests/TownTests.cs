using System.Linq;
using MoeOfLegends;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// The town and the loading overlay, as a new user enters them after creating a
    /// role: MainScene's dummy, its NPCs, the online heroes and statue of the server's answer, and
    /// taps on the town delivered through RayCaster and the self hero's input.
    public class TownTests : TestGame
    {
        private const string LOADING = ROOT + "panel_loading/";

        [Fact]
        public void theTownFillsAndATapOnTheGroundWalksWhileATapOnAnNpcRunsItsOnClicked()
        {
            string screen = reachHud("tina", "Tina");
            MainScene town = (MainScene)Util.sceneMan.CurrentScenes[0].scene;
            Transform dummy = town.getDummyGo().transform;
            foreach (AreaNpcConf.Info info in Util.confMan.areaNpcConf.getUniqueSlotMap().Values) {
                NPCBase npc = town.NPCs.Single(n => n.GetType().Name == info.scriptName);
                Assert.Equal(Util.getChildBone(dummy, "npc_" + info.slot).position, npc.CachedTr.position);
            }
            Assert.Equal(Util.getChildBone(dummy, "arena_no1").position, town.NPCs.OfType<NPCArenaNo1>().Single().CachedTr.position);
            Assert.Contains("label \"No.1 of the world\nDante\"", screen);
            Assert.Contains("label \"[ffd629]Bruno[-]\"", screen);
            Assert.Contains("\nchallenge_ambassador/challenge_ambassador [tap at", screen);

            Vector3 start = town.SelfHero.CachedTr.position;
            run("tap 800 300", "wait 2");
            Assert.True(town.SelfHero.CachedTr.position.x > start.x + 10f, "the self hero did not walk to the tapped ground");

            Assert.Null(Commands.find(ROOT + "panel_challenge_map"));
            run("click challenge_ambassador/challenge_ambassador", "wait 0.5");
            Assert.NotNull(Commands.find(ROOT + "panel_challenge_map"));
        }

        [Fact]
        public void theOverlayShowsATipWhileTheTownLoadsAndWhileAHudScreenOpens()
        {
            // The tip the town's loading item shows as its loading ends (the item hides right after).
            string tip = null;
            LoadingPanel.LoadingGroup group = Util.gameMan.loadingPanel.getLoadingGroup("3D");
            group.loadingBeginE += () => group.loadingEndE += () => {
                if (Util.sceneMan.CurrentSceneTypes[0] == SceneMan.SceneType.MainCity) tip = Commands.find(LOADING + "loading_3d/lab_tips").GetComponent<UILabel>().text;
            };
            reachHud("tom", "Tom");
            Assert.Contains(tip, Util.confMan.areaTipsConf.getInfoById(30000).Select(t => t.tip));
            Assert.Null(Commands.find(LOADING + "loading_3d"));

            run("click " + ROOT + "panel_main/panel_head/panel_left/btn_head");
            Assert.NotNull(Commands.find(LOADING + "ui_loading"));
            run("wait 0.1");
            Assert.Null(Commands.find(LOADING + "ui_loading"));
            Assert.NotNull(Commands.find(ROOT + "panel_summoner_info"));
        }
    }
}
