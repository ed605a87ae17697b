namespace Fenbemex
{
    using System;

    /// <summary>
    /// Press-and-hold repeater. hold() starts the wait; once waitTime has passed the trigger fires,
    /// then again every triggerInterval while held, until reset. pause(true) freezes the countdown
    /// (for example while a request is in flight) and pause(false) resumes it where it stopped.
    /// update() must run every frame.
    /// </summary>
    public class HoldAction
    {
        private enum State
        {
            Idle,
            Waiting,
            Looping,
        }

        private readonly float waitTime;
        private readonly Action triggerAct;
        private readonly Func<float> timeSource;

        private State state = State.Idle;
        private float markPoint;
        private bool paused;
        private float pausedAt;

        /// <summary>
        /// Fired by every reset.
        /// </summary>
        public event Action onReset;

        /// <summary>
        /// Seconds between two triggers once the wait is over; may be changed while holding.
        /// </summary>
        public float triggerInterval;

        /// <summary>
        /// Triggers since the hold started; the first trigger sees 1.
        /// </summary>
        public int triggerCounter { get; private set; }

        public HoldAction(float waitTime, float triggerInterval, Action triggerAct, Func<float> timeSource)
        {
            this.waitTime = waitTime;
            this.triggerInterval = triggerInterval;
            this.triggerAct = triggerAct;
            this.timeSource = timeSource;
        }

        public bool isIdle { get { return state == State.Idle; } }

        /// <summary>
        /// Held, but the first trigger has not come yet.
        /// </summary>
        public bool isWaiting { get { return state == State.Waiting; } }

        /// <summary>
        /// The wait is over and the trigger repeats.
        /// </summary>
        public bool waitIsOver { get { return state == State.Looping; } }

        /// <summary>
        /// Seconds until the next repeat while repeating; triggerInterval otherwise.
        /// </summary>
        public float LoopTriggerRemainingTime
        {
            get
            {
                if (state != State.Looping)
                    return triggerInterval;
                float now = paused ? pausedAt : timeSource();
                return Math.Max(0f, markPoint + triggerInterval - now);
            }
        }

        /// <summary>
        /// Starts the wait; does nothing while already holding.
        /// </summary>
        public void hold()
        {
            if (state != State.Idle)
                return;
            state = State.Waiting;
            markPoint = paused ? pausedAt : timeSource();
        }

        public void pause(bool toggle)
        {
            if (toggle == paused)
                return;
            if (toggle)
            {
                pausedAt = timeSource();
            }
            else
            {
                // The time spent paused does not count.
                markPoint += timeSource() - pausedAt;
            }
            paused = toggle;
        }

        /// <summary>
        /// Back to idle. isPause sets the pause state; resetTriggerCounter clears the counter.
        /// </summary>
        public void reset(bool isPause, bool resetTriggerCounter)
        {
            state = State.Idle;
            pause(isPause);
            if (resetTriggerCounter)
                triggerCounter = 0;
            if (onReset != null)
                onReset();
        }

        public void update()
        {
            if (paused || state == State.Idle)
                return;

            float now = timeSource();
            float gap = state == State.Waiting ? waitTime : triggerInterval;
            if (now < markPoint + gap)
                return;

            state = State.Looping;
            markPoint = now;
            triggerCounter++;
            if (triggerAct != null)
                triggerAct();
        }
    }
}
