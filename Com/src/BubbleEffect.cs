/*
 * Fades a bubble (an NGUI sprite plus a label) in, holds it, fades it out and waits. An EventFlow
 * step queue drives it, and the owner advances that queue by calling update() every frame. Either
 * init overload fills the queue, then evtFlowInit appends the shared timing steps and keeps a
 * clone in evtFlowBackup; start() runs it. One Timer paces every wait and Go tweens do the fading.
 * stop() clears the queue, so reset() must rebuild it from evtFlowBackup before start() can run
 * the cycle again; stopMoment chains these after a delay.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Fenbemex.ExMethod.Collection;

public class BubbleEffect
{
    // 回调
    public Action<UISprite/*背景*/, UILabel/*文本标签*/> onBubbleDisplay;
    public Action<UISprite/*背景*/, UILabel/*文本标签*/> onBubbleHide;

    // 气泡效果参数
    public float holdDelay = 3f;
    public float gapDelay = 3f;
    public float showHideDelay = 0.5f;

    // 气泡效果控制
    EventFlow evtFlow;
    EventFlow evtFlowBackup;
    Fenbemex.Timer timer;
    Fenbemex.Timer stopMomentTimer;
    List<bool> pauseToggle;

    // 背景组与文本组合气泡
    BubbleSct[] bubbleArr;
    BubbleSct currBubble;

    // 气泡效果是否是Loop
    bool isLoop;

    // 暂停动画
    bool stopAniToggle = false;

    // 气泡节点信息 -- 带上背景和文本组件
    public struct BubbleSct
    {
        public UISprite sprite;
        public UILabel label;

        public Color sprCol;
        public Color labCol;

        /// <summary>
        /// Records the widgets' colors with alpha set to 1 as the fade-in targets and makes both
        /// widgets invisible at once, so a bubble stays hidden until its display step tweens it in.
        /// </summary>
        public static BubbleSct Get(UISprite spr, UILabel label)
        {
            BubbleSct result = default(BubbleSct);

            result.label = label;
            result.sprite = spr;
            result.sprCol = spr.color.Set(ColSet.A, 1);
            result.labCol = label.color.Set(ColSet.A, 1);
            result.label.color = label.color.Set(ColSet.A, 0);
            result.sprite.color = spr.color.Set(ColSet.A, 0);

            return result;
        }
    }

    /// <summary>
    /// 构造函数
    /// </summary>
    public BubbleEffect(bool isLoop = true)
    {
        this.isLoop = isLoop;

        timer = new Fenbemex.Timer(0, () => { return Time.time; });
        stopMomentTimer = new Fenbemex.Timer(0, () => { return Time.time; });

        evtFlow = new EventFlow();

        pauseToggle = new List<bool>();

        pauseToggle.Add(false);
    }

    /// <summary>
    /// 初始化 -- 全部气泡
    /// </summary>
    /// <param name="bg"></param>
    /// <param name="context"></param>
    public void init(UISprite[] bg, UILabel[] context)
    {
        init(bg, context, (arr) => { return arr.RndSelect (); });
    }

    public bool isStart()
    {
        return evtFlow.isStart;
    }

    /// <summary>
    /// 初始化 -- 全部气泡
    /// </summary>
    /// <param name="bg"></param>
    /// <param name="context"></param>
    /// <param name="getBubbleLogic"></param>
    public void init(UISprite[] bg, UILabel[] context, Func<BubbleSct[], BubbleSct> getBubbleLogic)
    {
        evtFlow.clear();

        bubbleArr = new BubbleSct[bg.Length];

        // Sprites and labels are paired by index, so context must hold at least as many items as
        // bg.
        for (int i = 0; i < bubbleArr.Length; i++)
        {
            bubbleArr[i] = BubbleSct.Get(bg[i], context[i]);
        }

        evtFlow.addEvent(() =>
        {
            // The picker is the first queued step, so when looping, a bubble is chosen again at
            // the start of every cycle.
            currBubble = getBubbleLogic(bubbleArr);
        });

        evtFlowInit();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="bg"></param>
    /// <param name="lab"></param>
    public void init(UISprite bg, UILabel lab)
    {
        evtFlow.clear();

        // No picker step here, so every cycle reuses this one bubble.
        currBubble = BubbleSct.Get(bg, lab);

        evtFlowInit();
    }

    /// <summary>
    /// 启动动画
    /// </summary>
    public void start()
    {
        evtFlow.start();
    }

    /// <summary>
    /// 以暂停的形式，来停止气泡动画
    /// </summary>
    public void stopMoment(float hideSpeed, float time)
    {
        // stop() clears evtFlow, which is why the restart below restores it through reset() before
        // start().
        this.stop(hideSpeed);

        // The restart only happens while update() keeps being called, since stopMomentTimer
        // advances only there.
        stopMomentTimer.resetAndStart(time, () =>
        {
            this.reset();
            this.start();
        });
    }

    /// <summary>
    /// 进行重置
    /// </summary>
    public void reset()
    {
        // evtFlowBackup exists only after an init call; before that, reset does nothing.
        if (evtFlowBackup == null)
            return;

        stop();

        evtFlow.clear();
        // The clone is not started, so start() is still needed to run it.
        evtFlow = evtFlowBackup.Clone() as EventFlow;
    }

    /// <summary>
    /// 暂停气泡动画效果
    /// </summary>
    public void stop(float hideSpeed = -1, Action onStoped = null)
    {
        // Before init has set currBubble there is nothing to fade.
        if (currBubble.sprite == null || currBubble.label == null)
            return;

        // While a stop fade is still running, further calls are ignored, including their onStoped.
        if (stopAniToggle == true)
            return;

        // -1 means "use showHideDelay".
        float _hideSpeed = (hideSpeed == -1) ? showHideDelay: hideSpeed;

        evtFlow.clear();

        GoHelper.to(this, currBubble.sprite, _hideSpeed, new GoTweenConfig().colorProp("color", currBubble.sprCol.Set(ColSet.A, 0f), false));
        GoHelper.to(this, currBubble.label, _hideSpeed, new GoTweenConfig().colorProp("color", currBubble.labCol.Set(ColSet.A, 0f), false).onComplete((tween) =>
        {
            if (onStoped != null)
                onStoped();

            stopAniToggle = false;
        }));

        // Set after the tweens are created; the fade-out's onComplete clears it again.
        stopAniToggle = true;
    }

    /// <summary>
    /// 更新
    /// </summary>
    public void update()
    {
        // Flow steps read timer.isTriggered, and Triggered lasts until the timer's next update, so
        // the flow sees a trigger on the following frame's pass.
        evtFlow.update();
        timer.update();
        stopMomentTimer.update();
    }

    /// <summary>
    /// 销毁
    /// </summary>
    public void destroy()
    {
        GoHelper.dispose(this);
    }

    /// <summary>
    /// 初始化事件流的步骤 -- 帧流程
    /// </summary>
    void evtFlowInit()
    {
        // Steps in order: arm the fade timer, display callback and fade-in, wait, hold, wait,
        // fade-out, wait, gap, wait, hide callback. With the defaults, one cycle takes about 0.5 +
        // 3 + 0.5 + 3 = 7 seconds.
        evtFlow.addEvent(() =>
        {
            timer.resetAndStart(showHideDelay);
        });
        
        evtFlow.addEvent(() =>
        {
            if (onBubbleDisplay != null)
                onBubbleDisplay(currBubble.sprite, currBubble.label);
            GoHelper.to(this, currBubble.sprite, showHideDelay, new GoTweenConfig().colorProp("color", currBubble.sprCol, false));
            GoHelper.to(this, currBubble.label, showHideDelay, new GoTweenConfig().colorProp("color", currBubble.labCol, false));
        });

        // A wait step has no action and a condition, so the flow stalls here each frame until the
        // timer fires.
        evtFlow.addEvent(null, () =>
        {
            return timer.isTriggered;
        });

        evtFlow.addEvent(() =>
        {
            timer.resetAndStart(holdDelay);
        }); 
        
        evtFlow.addEvent(null, () =>
        {
            return timer.isTriggered;
        });

        evtFlow.addEvent(() =>
        {
            timer.resetAndStart(showHideDelay);
        });

        evtFlow.addEvent(() =>
        {
            // The fade-out starts in the same pass that armed the showHideDelay timer, so the next
            // wait ends when the tween does.
            GoHelper.to(this, currBubble.sprite, showHideDelay, new GoTweenConfig().colorProp("color", currBubble.sprCol.Set(ColSet.A, 0f), false));
            GoHelper.to(this, currBubble.label, showHideDelay, new GoTweenConfig().colorProp("color", currBubble.labCol.Set(ColSet.A, 0f), false));
        });

        evtFlow.addEvent(null, () =>
        {
            return timer.isTriggered;
        });

        evtFlow.addEvent(() =>
        {
            timer.resetAndStart(gapDelay);
        });
        
        evtFlow.addEvent(null, () =>
        {
            return timer.isTriggered;
        });
        
        evtFlow.addEvent(() =>
        {
            // onBubbleHide fires after the gap, not when the fade-out finishes.
            if (onBubbleHide != null)
                onBubbleHide(currBubble.sprite, currBubble.label);
        });


        if (isLoop)
        {
            // Refills the queue from its snapshot and keeps running; EventFlow.update skips the
            // dequeue because the queue was reset.
            evtFlow.addEvent(() =>
            {
                evtFlow.resetAndStart();
            });
        }

        // The snapshot is taken after every step is added, including the loop step, so reset()
        // restores a full cycle. The cloned steps share the same delegates, which read the current
        // evtFlow and currBubble fields.
        evtFlowBackup = evtFlow.Clone() as EventFlow;
    }
}
