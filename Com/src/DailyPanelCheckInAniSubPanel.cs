/*
 * Plays a one-shot check-in animation in which two figures tween to their end points, then speech
 * bubbles with check-in phrases appear, the lower-left one first and the upper-right one a second
 * later. initialize builds both bubble effects and an EventFlow of steps. starting runs that flow,
 * Update advances it each frame, and terminate disposes the tweens and bubbles. One Timer, read
 * from Time.time, is shared by every wait step: each action step resets it and the condition step
 * after it polls it. Update ticks the timer before the flow within a frame.
 */
using System;
using System.Collections.Generic;
using Fenbemex;
using Fenbemex.ExMethod.Collection;
using MoeOfLegends;
using UnityEngine;

public sealed class DailyPanelCheckInAniSubPanel : NGUIExtraSubWidget {
    /// <summary>
    /// Each bubble takes a phrase through its own RndSelect call when it displays, so the two picks
    /// are separate and both bubbles can show the same phrase.
    /// </summary>
    public readonly List<string> checkWords = new List<string> {
        Util._("Did you check in today?"),
        Util._("See there!"),
        Util._("Why not take!"),
        Util._("Remember every day come on!"),
        Util._("There are good things!")
    };
    
    public UISprite bubbleLBSpr;
    public UILabel bubbleTextLBLab;
    public Transform humanLBTr;
    public Transform humanLBEndPoint;
    public UISprite bubbleRTSpr;
    public UILabel bubbleTextRTLab;
    public Transform humanRTTr;
    public Transform humanRTEndPoint;
    public float timeGapLB = 2;
    public float timeGapRT = 2;
    public float humanWaitDelay = 0.2f;

    private BubbleEffect bubbleEffectLB;
    private BubbleEffect bubbleEffectRT;

    private EventFlow mainAniEvtFlow;

    private Timer timer;

    protected override void initialize() {
        base.initialize();

        this.bubbleEffectLB = new BubbleEffect(true);
        this.bubbleEffectLB.init(new[] { bubbleLBSpr }, new[] { bubbleTextLBLab });
        this.bubbleEffectLB.onBubbleDisplay = (UISprite spr, UILabel lab) => {
            lab.text = checkWords.RndSelect();
        };
        this.bubbleEffectRT = new BubbleEffect(true);
        this.bubbleEffectRT.init(new[] { bubbleRTSpr }, new[] { bubbleTextRTLab });
        this.bubbleEffectRT.onBubbleDisplay = (UISprite spr, UILabel lab) => {
            lab.text = checkWords.RndSelect();
        };

        this.mainAniEvtFlow = new EventFlow();
        this.timer = new Timer(0, () => Time.time);
        this.mainAniEvtFlow.addEvent(() => {
            GoHelper.to(this, this.humanLBTr, this.timeGapLB, new GoTweenConfig()
                        .setEaseType(GoEaseType.BackInOut)
                        .position(this.humanLBEndPoint.position, false));
            GoHelper.to(this, this.humanRTTr, this.timeGapRT, new GoTweenConfig()
                        .setEaseType(GoEaseType.BackInOut)
                        .position(this.humanRTEndPoint.position, false));
            // Waits for the longer tween. For example, gaps of 2 and 3 give a 3-second wait before
            // the next step.
            this.timer.resetAndStart(Math.Max(this.timeGapLB, this.timeGapRT));
        });
        // An event with no action and only a condition works as a wait step, holding the flow
        // until the timer fires.
        this.mainAniEvtFlow.addEvent(null, () => this.timer.isTriggered);
        this.mainAniEvtFlow.addEvent(() => {
            this.timer.resetAndStart(humanWaitDelay);
        });
        this.mainAniEvtFlow.addEvent(null, () => this.timer.isTriggered);
        this.mainAniEvtFlow.addEvent(() => {
            this.bubbleEffectLB.start();
            // Delays the upper-right bubble by one second after the lower-left one.
            this.timer.resetAndStart(1f);
        });
        this.mainAniEvtFlow.addEvent(null, () => this.timer.isTriggered);
        this.mainAniEvtFlow.addEvent(() => {
            this.bubbleEffectRT.start();
        });
    }

    protected override void starting() {
        base.starting();
        this.mainAniEvtFlow.start();
    }

    protected override void terminate() {
        GoHelper.dispose(this);
        this.bubbleEffectLB.destroy();
        this.bubbleEffectRT.destroy();

        base.terminate();
    }

    private void Update() {
        this.timer.update();
        this.mainAniEvtFlow.update();

        bubbleEffectLB.update();
        bubbleEffectRT.update();
    }

    /// <summary>
    /// Removes the upper-right phrase before picking the lower-left one, so the two differ. It adds
    /// the phrase back at the end, which keeps the contents but moves it to the end of the list.
    /// </summary>
    private void displayBorderSayContent() {
        var content = checkWords.RndSelect();

        bubbleTextRTLab.text = content;
        checkWords.Remove(content);
        bubbleTextLBLab.text = checkWords.RndSelect();
        checkWords.Add(content);
    }
}
