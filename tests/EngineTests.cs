using System.Collections.Generic;
using MoeOfLegends;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
    /// <summary>
    /// The engine rules the game's components rest on, seen through those components: the
    /// initialize/starting/terminate order of NGUIExtraComponent, a delayed call on game time, a
    /// notice prompt cloned from its layout, and a closed prompt turning null at the end of the frame.
    /// </summary>
    public class EngineTests : System.IDisposable
    {
        public EngineTests()
        {
            EngineLoop.Reset();
            EngineLoop.RealTime = false;
        }

        public void Dispose()
        {
            EngineLoop.Reset();
        }

        /// <summary>Records the order in which NGUIExtraComponent calls its hooks.</summary>
        public sealed class LifecycleProbe : NGUIExtraComponent
        {
            public readonly List<string> calls = new List<string>();

            protected override void initialize() { base.initialize(); calls.Add("initialize"); }
            protected override void starting() { base.starting(); calls.Add("starting"); }
            protected override void terminate() { base.terminate(); calls.Add("terminate"); }

            private void Update()
            {
                if (!calls.Contains("update")) calls.Add("update");
            }
        }

        [Fact]
        public void componentIsInitializedOnCreationStartsBeforeItsFirstUpdateAndTerminatesAtTheEndOfTheFrame()
        {
            LifecycleProbe probe = new GameObject("panel_probe").AddComponent<LifecycleProbe>();
            // A panel under an inactive parent is not woken until the parent is shown.
            GameObject hidden = new GameObject("panel_hidden");
            hidden.SetActive(false);
            GameObject child = new GameObject("panel_child");
            child.transform.parent = hidden.transform;
            LifecycleProbe hiddenProbe = child.AddComponent<LifecycleProbe>();
            Assert.Equal(new[] { "initialize" }, probe.calls);
            Assert.Empty(hiddenProbe.calls);

            EngineLoop.Step();
            Assert.Equal(new[] { "initialize", "starting", "update" }, probe.calls);
            Assert.Empty(hiddenProbe.calls);

            hidden.SetActive(true);
            Assert.Equal(new[] { "initialize" }, hiddenProbe.calls);
            EngineLoop.Step();
            Assert.Equal(new[] { "initialize", "starting", "update" }, hiddenProbe.calls);

            Object.Destroy(probe.gameObject);
            Assert.DoesNotContain("terminate", probe.calls);
            EngineLoop.Step();
            Assert.Equal(new[] { "initialize", "starting", "update", "terminate" }, probe.calls);
        }

        [Fact]
        public void delayedCallRunsOnlyOnceItsDelayOfGameTimeHasPassed()
        {
            NGUIExtraSubWidget widget = new GameObject("panel_sub").AddComponent<NGUIExtraSubWidget>();
            EngineLoop.Step();
            // Game time runs at half speed: a 1 s delay takes 2 s of frames.
            Time.timeScale = 0.5f;
            int runs = 0;
            widget.DelayInvoke(() => runs++, 1f);

            EngineLoop.Run(1.9f);
            Assert.Equal(0, runs);
            EngineLoop.Run(0.2f);
            Assert.Equal(1, runs);
            EngineLoop.Run(2f);
            Assert.Equal(1, runs);
        }

        [Fact]
        public void promptClonedFromItsLayoutHasItsFieldsBoundToItsOwnChildren()
        {
            NGUIExtraNoticePrompt prompt = showPrompt(null);
            NGUIExtraNoticePrompt template = Util.nguiExtraMan.uiNotice.promptDlgTemplate;

            Assert.Same(prompt.transform.Find("lab_title").GetComponent<UILabel>(), prompt.titleLab);
            Assert.Same(prompt.transform.Find("btn_ok").GetComponent<UIButton>(), prompt.okBtn);
            Assert.Same(prompt.transform.Find("spr_background").GetComponent<UISprite>(), prompt.backgroundSprList[0]);
            Assert.Same(prompt.transform.Find("btn_close"), prompt.topTrs[1]);
            // The OK button's click handler targets the clone, not the template.
            Assert.Same(prompt, prompt.okBtn.onClick[0].target);
            // setup wrote into the clone's labels; the template's stay as loaded.
            Assert.Equal("Prompt", prompt.titleLab.text);
            Assert.Equal("", template.titleLab.text);
            Assert.False(prompt.cancelBtn.gameObject.activeSelf);
            Assert.True(template.cancelBtn.gameObject.activeSelf);
        }

        [Fact]
        public void closedPromptIsStillThereUntilTheEndOfTheFrameThenComparesEqualToNull()
        {
            object okData = null;
            NGUIExtraNoticePrompt prompt = showPrompt(data => okData = data);
            UILabel titleLab = prompt.titleLab;
            Transform rootTr = Util.nguiExtraMan.uiNotice.rootTr;

            prompt.onBtnOkClicked();
            Assert.Equal("ok", okData);
            Assert.True(prompt != null);
            Assert.True(prompt);
            Assert.True(titleLab);
            Assert.Same(prompt, rootTr.GetComponentInChildren<NGUIExtraNoticePrompt>());

            EngineLoop.Step();
            Assert.True(prompt == null);
            Assert.False(prompt);
            Assert.True(titleLab == null);
            Assert.Null(rootTr.GetComponentInChildren<NGUIExtraNoticePrompt>());
        }

        /// <summary>
        /// The managers and the notice widget of the first scene, then a prompt opened as the game
        /// opens one (OK without a user callback when onOk is null).
        /// </summary>
        private static NGUIExtraNoticePrompt showPrompt(NGUIExtraNotice.ButtonCallback onOk)
        {
            new GameObject("SceneMan").AddComponent<SceneMan>();
            new GameObject("ConfMan").AddComponent<ConfMan>();
            new GameObject("GameMan").AddComponent<GameMan>().lang = "en_US";
            GameObject template = Resources.Load("FirstScene/ui_notice", typeof(GameObject)) as GameObject;
            Object.Instantiate(template);
            EngineLoop.Step();

            NGUIExtraNotice notice = Util.nguiExtraMan.uiNotice;
            Assert.NotNull(notice);
            NGUIExtraNoticePrompt prompt = notice.showPrompt("Sure?", false, false, Color.clear, Color.clear, onOk, "ok");
            Assert.NotNull(prompt);
            return prompt;
        }
    }
}
