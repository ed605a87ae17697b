/*
 * Timer measures from a point read off a caller-supplied time source and moves from None to Run to
 * Triggered. It fires only inside update(), and Triggered lasts until the next update, which sets
 * it back to None. LoopTimer wraps one Timer, restarts it after each trigger and counts triggers
 * in triggerCounter, with pause and an optional overCond that halts it. Neither checks time on its
 * own, so the owner must call update regularly.
 */
namespace Fenbemex
{
    using System;

    /// <summary>
    /// 计时器(无限循环)
    /// </summary>
    class LoopTimer
    {
        public Func<bool> overCond = null;
        private bool toggle = true;
        private Timer timer;

        public LoopTimer(float gapTime, Action triggerAct, Func<float> timeSource)
        {
            this.timer = new Timer(gapTime, triggerAct, timeSource);
        }

        /// <summary>
        /// True only between the update in which the inner timer fired and the next one.
        /// </summary>
        public bool isTrigger { get { return timer.isTriggered; } }

        public bool isIdle { get { return timer.isIdle; } }

        public bool isRun { get { return timer.isRun; } }

        public bool isPause { get { return !toggle; } }

        public int triggerCounter
        {
            get;
            set;
        }

        public State cntState
        {
            get
            {
                switch (this.timer.currState)
                {
                    case global::Fenbemex.Timer.State.None:
                        return State.None;

                    case global::Fenbemex.Timer.State.Run:
                        return State.Run;

                    case global::Fenbemex.Timer.State.Triggered:
                        return State.Triggered;

                    default:
                        return State.None;
                }
            }
        }

        public float remainingTimer
        {
            get { return this.timer.remainingTime; }
        }

        public float gapTime
        {
            get { return this.timer.gapTime; }
            set { this.timer.gapTime = value; }
        }

        public void start()
        {
            timer.start();
        }

        public void reset(bool resetTriggerCounter = true)
        {
            timer.reset();
            // pause(false) clears any pause, so reset also resumes the loop.
            this.pause(false);

            if (resetTriggerCounter)
                this.triggerCounter = 0;
        }

        public void pause(bool toggle)
        {
            // toggle stores "running", the inverse of the argument.
            this.toggle = !toggle;
        }

        public void update()
        {
            if (toggle == false)
                return;

            // The trigger from the previous update is counted here and the inner timer restarts
            // from the current time. Time between the firing update and this one is therefore not
            // carried into the next interval.
            if (timer.isTriggered)
            {
                if (toggle)
                    triggerCounter++;

                timer.reset();
                timer.start();
            }

            timer.update();

            // Once overCond returns true, the loop stays halted until pause(false) or reset.
            if (overCond != null && overCond() == true)
                toggle = false;
        }

        public enum State
        {
            None,
            Run,
            Triggered,
        }
    }

    /// <summary>
    /// 计时器
    /// </summary>
    class Timer
    {
        public State currState;
        private Func<float> timeSource;

        private Action act;
        private float markPoint;

        public float gapTime;

        public Timer(float gapTime, Func<float> timeSource)
            : this(gapTime, null, timeSource)
        { }

        public Timer(float gapTime, Action act, Func<float> timeSource)
        {
            this.gapTime = gapTime;
            this.act = act;
            this.timeSource = timeSource;
            this.currState = State.None;
        }

        public bool isTriggered { get { return currState == State.Triggered; } }

        public bool isIdle { get { return currState == State.None; } }

        public bool isRun { get { return currState == State.Run; } }

        public float remainingTime
        {
            // Negative once the deadline has passed; meaningful only after start() has set
            // markPoint.
            get { return (markPoint + gapTime) - timeSource(); }
        }

        public void start()
        {
            // Measuring starts at the time of this call, not when gapTime was set.
            markPoint = timeSource();
            currState = State.Run;
        }

        public void reset()
        {
            reset(this.gapTime, this.act);
        }

        /// <summary>
        /// Omitting act clears any earlier action; the parameterless reset keeps the current one.
        /// </summary>
        public void reset(float gapTime, Action act = null)
        {
            this.gapTime = gapTime;
            this.act = act;
            this.currState = State.None;
        }

        public void resetAndStart(float gapTime, Action act = null)
        {
            reset(gapTime, act);
            start();
        }

        public void update()
        {
            // Triggered 只保持一个帧,运行一帧后,自动变为 None
            if (currState == State.Triggered)
                currState = State.None;

            // Fires once now >= markPoint + gapTime - float.Epsilon: started at 10 with gapTime 3,
            // the first update at 13.0 or later fires. A gapTime of 0 fires on the first update
            // after start.
            if (currState == State.Run
                && timeSource() >= (markPoint + gapTime - float.Epsilon)
                && currState != State.Triggered)
            {
                currState = State.Triggered;
                if (act != null)
                    act();
            }
        }

        public enum State
        {
            None,
            Run,
            Triggered,
        }
    }
}
