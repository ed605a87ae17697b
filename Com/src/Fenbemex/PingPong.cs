namespace Fenbemex
{
    using System;

    /// <summary>
    /// Two-state toggle: each call fires the side it is on (onPing first) and switches to the other
    /// side, so the calls alternate ping, pong, ping... reset goes back to ping.
    /// </summary>
    public class PingPong
    {
        public Action onPing;
        public Action onPong;

        private bool isPing = true;

        public void call()
        {
            call(true);
        }

        /// <summary>
        /// Does nothing when cond is false.
        /// </summary>
        public void call(bool cond)
        {
            if (!cond)
                return;

            Action act = isPing ? onPing : onPong;
            isPing = !isPing;
            if (act != null)
                act();
        }

        public void reset()
        {
            isPing = true;
        }
    }

    /// <summary>
    /// Alternates between two values: ping, then pong, then ping again...
    /// </summary>
    public class PingPong<T>
    {
        private readonly T ping;
        private readonly T pong;

        private bool isPing = true;

        public PingPong(T ping, T pong)
        {
            this.ping = ping;
            this.pong = pong;
        }

        /// <summary>
        /// Switches sides on every call. switchFirst true switches and then returns the new side;
        /// false returns the current side and switches afterwards.
        /// </summary>
        public T call(bool switchFirst)
        {
            if (switchFirst)
                isPing = !isPing;
            T value = isPing ? ping : pong;
            if (!switchFirst)
                isPing = !isPing;
            return value;
        }
    }

    /// <summary>
    /// Two-state toggle whose sides can refuse: a call runs the current side's handler and switches
    /// only when it returns true. It starts in the ping state.
    /// </summary>
    public class CondPingPong
    {
        public Func<bool> onPing;
        public Func<bool> onPong;

        private bool isPing = true;

        /// <summary>
        /// True while the next call runs onPing.
        /// </summary>
        public bool IsPingState { get { return isPing; } }

        /// <summary>
        /// Does nothing when cond is false. A side without a handler always switches.
        /// </summary>
        public void call(bool cond)
        {
            if (!cond)
                return;

            Func<bool> handler = isPing ? onPing : onPong;
            if (handler == null || handler())
                isPing = !isPing;
        }

        public void reset()
        {
            isPing = true;
        }
    }
}
