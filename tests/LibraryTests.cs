/*
 * Tests the game's components on prefab or hand-built objects without a running game, moving time
 * only through EngineLoop.Step and Run in fixed amounts of seconds. Each test begins and ends with
 * EngineLoop.Reset. The widget tests call bootGameMan first, because their start-up needs the
 * managers. The helpers build child objects and disabled scale tweens, and compare vectors to
 * within 0.01.
 */
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
    /// <summary>
    /// The outside libraries as the game's own code drives them: an NGUI grid laying out the
    /// notice buttons, the help panel looping its NGUI tweens from a finished callback, GoKit
    /// tweens of a panel's push animation, and JsonFx reading a config table.
    /// </summary>
    public class LibraryTests : System.IDisposable
    {
        public LibraryTests()
        {
            EngineLoop.Reset();
            EngineLoop.RealTime = false;
        }

        public void Dispose()
        {
            EngineLoop.Reset();
        }

        [Fact]
        public void noticeGridLaysOutTheButtonsTheNoticePanelAddedWhenTheMainCityIsShownAgain()
        {
            // The notice panel as the main panel's layout holds it.
            GameObject mainTemplate = Resources.Load("UI/panel_main", typeof(GameObject)) as GameObject;
            // Only the notice sub-panel is cloned from the main panel prefab. One step runs its
            // start-up before buttons are added.
            GameObject noticeGo = (GameObject)Object.Instantiate(mainTemplate.transform.Find("panel_notice").gameObject);
            MainNoticeSubPanel notice = noticeGo.GetComponent<MainNoticeSubPanel>();
            EngineLoop.Step();

            notice.addFriendNotice();
            notice.addMailNotice();
            Transform grid = notice.noticeBtnTemplate.transform.parent;
            UIGrid uiGrid = grid.GetComponent<UIGrid>();
            Transform friend = grid.Find("btn_notice_FRIEND");
            Transform mail = grid.Find("btn_notice_MAIL");
            Vector3 secondCell = new Vector3(uiGrid.cellWidth, 0f, 0f);
            // Adding buttons alone doesn't lay them out: the mail button is not yet at the second
            // cell.
            Assert.NotEqual(secondCell, mail.localPosition);

            // Entering the main city from Fight2 makes the panel lay out its grid again.
            notice.onSceneChanged(SceneMan.SceneType.Fight2, SceneMan.SceneType.MainCity, 0);
            // The hidden template takes no cell.
            Assert.Equal(Vector3.zero, friend.localPosition);
            // The two shown buttons fill cells 0 and 1, so the second sits cellWidth along x.
            Assert.Equal(secondCell, mail.localPosition);
        }

        [Fact]
        public void helpPanelRestartsItsItemTweensWhenTheLastOneHasFinished()
        {
            bootGameMan();
            // The help panel's prefab: a close button and two item tweens, the last the longest.
            GameObject template = EngineLoop.NewTemplate("panel_help");
            HelpPanel templatePanel = template.AddComponent<HelpPanel>();
            child(template, "btn_close").AddComponent<NGUIExtraButton>();
            // The durations are 0.5 s and 1 s, so the last tween is also the longest.
            templatePanel.itemTween = new[] { itemTween(template, "item_0", 0.5f), itemTween(template, "item_1", 1f) };
            // Cloning a component clones its whole object. Unity remaps itemTween to the clone's
            // own children, so first and last belong to the copy.
            HelpPanel panel = (HelpPanel)Object.Instantiate(templatePanel);
            TweenScale first = panel.itemTween[0], last = panel.itemTween[1];
            EngineLoop.Step();

            // At 0.7 s the 0.5 s tween is done and the 1 s one is about 70% through. The < 0.9
            // bound leaves room for easing.
            EngineLoop.Run(0.7f);
            // The first item has finished and has no callback of its own: it stays at its end.
            Assert.False(first.enabled);
            Assert.Equal(Vector3.one, first.transform.localScale);
            Assert.True(last.transform.localScale.x < 0.9f);

            // This runs to 1.1 s, so 0.1 s has run since the restart at 1 s. A linear scale would
            // then be 0.2 for first and 0.1 for last, and the ranges leave room around those
            // values.
            EngineLoop.Run(0.4f);
            // The last one finished at 1 s: its callback started both over.
            Assert.True(first.enabled);
            Assert.True(last.enabled);
            Assert.InRange(first.transform.localScale.x, 0.05f, 0.5f);
            Assert.InRange(last.transform.localScale.x, 0.02f, 0.25f);
        }

        [Fact]
        public void pushAnimationBringsThePanelBackToItsLaidOutPoseAndUnlocksInputBeforeItEnds()
        {
            bootGameMan();
            GameObject root = new GameObject("UI Root (2D)");
            UIRoot uiRoot = root.AddComponent<UIRoot>();
            GameObject cam = child(root, "Camera");
            cam.AddComponent<Camera>();
            UICamera uiCamera = cam.AddComponent<UICamera>();
            GameObject panelGo = child(root, "panel_probe");
            NGUIExtraWidget widget = panelGo.AddComponent<NGUIExtraWidget>();
            Transform bg = child(panelGo, "background").transform;
            Transform top = child(panelGo, "top").transform;
            Transform bottom = child(panelGo, "bottom").transform;
            top.localPosition = new Vector3(0f, 100f, 0f);
            bottom.localPosition = new Vector3(0f, -100f, 0f);
            widget.bgTr = bg;
            widget.animTrs = new[] { top, bottom };
            // The laid-out pose is top at y 100, bottom at y -100 and the background at the
            // origin. The push must bring every part back to it.
            widget.setup(uiCamera, uiRoot, 0);
            EngineLoop.Step();

            // As NGUIExtraMan.pushWidget pushes a new widget in.
            typeof(NGUIExtraWidget).GetMethod("pushing", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(widget, new object[] { true, 0f });
            // The push starts the animated parts and the background 1.5 screen widths to the
            // right, keeping their y. The width is turned into UI units by the root's pixel size
            // adjustment.
            float offScreen = Screen.width * uiRoot.pixelSizeAdjustment * 1.5f;
            Assert.True(offScreen > 0f);
            assertNear(new Vector3(offScreen, 100f, 0f), top.localPosition);
            assertNear(new Vector3(offScreen, 0f, 0f), bg.localPosition);
            // Input stays blocked while the panel is away.
            Assert.False(widget.canHandleUIEvent());

            EngineLoop.Run(0.5f);
            // At 0.5 s, top lies strictly between its start and end and is turned by 1 to 89
            // degrees.
            Assert.InRange(top.localPosition.x, 1f, offScreen - 1f);
            Assert.InRange(Quaternion.Angle(top.localRotation, Quaternion.identity), 1f, 89f);
            Assert.False(widget.canHandleUIEvent());

            // The whole flow lasts 1.2 s; input opens in its last half second.
            EngineLoop.Run(0.3f);
            Assert.True(widget.canHandleUIEvent());
            Assert.True(bottom.localPosition.x > 1f);

            // That makes 1.3 s in all, past the 1.2 s flow. Every part is back at its pose with no
            // rotation left.
            EngineLoop.Run(0.5f);
            assertNear(new Vector3(0f, 100f, 0f), top.localPosition);
            assertNear(new Vector3(0f, -100f, 0f), bottom.localPosition);
            assertNear(Vector3.zero, bg.localPosition);
            Assert.True(Quaternion.Angle(top.localRotation, Quaternion.identity) < 0.1f);
            Assert.True(Quaternion.Angle(bottom.localRotation, Quaternion.identity) < 0.1f);
            Assert.True(widget.canHandleUIEvent());
        }

        [Fact]
        public void vipTableReadFromJsonHasEveryRowWithItsFields()
        {
            PlayerVipConf conf = new PlayerVipConf();
            // Row 1 holds a number past int range (6,000,000,000 > 2,147,483,647), an escaped
            // quote and a newline inside a string, and fractional numbers. Row 0 leaves out the
            // fields that row 1 adds.
            conf.loadFromJson(@"[
                { ""vip"": 0, ""recharge"": 0, ""title"": ""VIP 0"", ""friendCount"": 20 },
                { ""vip"": 1, ""recharge"": 6000000000, ""title"": ""VIP 1"", ""desc"": ""Daily \""bonus\""\nx2"",
                  ""singleArenaCooldown"": 7.5, ""mineBaseOutputScale"": 1.25, ""friendCount"": 25 } ]");

            // Two distinct vip values give two map entries.
            Assert.Equal(2, conf.getUniqueVipMap().Count);
            Assert.Equal("VIP 0", conf.getInfoByVip(0).title);
            Assert.Equal(20L, conf.getInfoByVip(0).friendCount);
            PlayerVipConf.Info vip1 = conf.getInfoByVip(1);
            Assert.Equal(1, vip1.vip);
            Assert.Equal(6000000000L, vip1.recharge);
            Assert.Equal("Daily \"bonus\"\nx2", vip1.desc);
            Assert.Equal(7.5f, vip1.singleArenaCooldown);
            Assert.Equal(1.25f, vip1.mineBaseOutputScale);
            Assert.Equal(25L, vip1.friendCount);
        }

        /// <summary>The managers a widget's starting() relies on, as in the first scene.</summary>
        private static void bootGameMan()
        {
            new GameObject("SceneMan").AddComponent<SceneMan>();
            new GameObject("ConfMan").AddComponent<ConfMan>();
            new GameObject("GameMan").AddComponent<GameMan>().lang = "en_US";
        }

        private static GameObject child(GameObject parent, string name)
        {
            // Setting transform.parent keeps the child at its world origin, which is the parent's
            // origin for these fresh objects.
            GameObject go = new GameObject(name);
            go.transform.parent = parent.transform;
            return go;
        }

        private static TweenScale itemTween(GameObject panel, string name, float duration)
        {
            TweenScale tween = child(panel, name).AddComponent<TweenScale>();
            tween.from = Vector3.zero;
            tween.to = Vector3.one;
            tween.duration = duration;
            // Created disabled, so nothing plays until the panel's own code enables the tween.
            tween.enabled = false;
            return tween;
        }

        private static void assertNear(Vector3 expected, Vector3 actual)
        {
            // Allows float drift under 0.01, and the message shows both vectors.
            Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", was " + actual);
        }
    }
}
