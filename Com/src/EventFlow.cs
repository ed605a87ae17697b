/*
 * Runs a queue of steps from update(). A step without a condition runs its action once and is
 * removed. A step with a condition blocks the queue and runs its action on each update until the
 * condition returns true. start() snapshots the pending queue into evtDatas for reset() to replay,
 * and clear() drops both; queueVer counts queue rebuilds so update can tell when an action rebuilt
 * the queue.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 事件流
/// </summary>
public class EventFlow : ICloneable
{
    public bool isStart = false;
    private Evt[] evtDatas;
    private Action onReset;

    private Queue<Evt> evtQueue;
    private int queueVer;
    public EventFlow()
    {
        evtQueue = new Queue<Evt>();
    }
    public bool isEnd{ get { return evtQueue.Count == 0; } }

    public int cntNum
    {
        // Valid only after start(); before it, or after clear(), evtDatas is null.
        get { return evtDatas.Length - evtQueue.Count; }
    }

    public void update()
    {
        if (isStart == false)
            return;

        // The flow ends on the first update that finds the queue empty, not on the update that
        // removed the last step.
        if (evtQueue.Count == 0)
        {
            isStart = false;
            return;
        }

        while (evtQueue.Count > 0)
        {
            int oldQueueVer = queueVer;

            Evt headEvt = evtQueue.Peek();

            if (headEvt.cond == null)
            {
                if (headEvt.act != null)
                    headEvt.act();

                // Dequeue only if act did not reset or clear the queue itself, for example by
                // resetAndStart refilling it, so a restarted flow keeps its first event.
                if (oldQueueVer == queueVer)
                    evtQueue.Dequeue();
            }
            else
            {
                // A false condition runs the step's action and ends this update; the condition is
                // checked again on the next update.
                if (evtQueue.Peek().cond() == false)
                {
                    if (headEvt.act != null)
                        headEvt.act();
                    break;
                }
                else
                {
                    evtQueue.Dequeue();
                }
            }
        }
    }

    public void start()
    {
        this.evtDatas = evtQueue.ToArray();
        isStart = true;
    }

    public void reset()
    {
        // Without a prior start() there is no snapshot to replay.
        if (evtDatas == null)
            return;

        evtQueue.Clear();
        queueVer++;
        foreach (Evt evt in evtDatas)
        {
            evtQueue.Enqueue(evt);
        }

        if (onReset != null)
            onReset();

        // reset leaves the flow stopped; resetAndStart is the form that restarts it.
        isStart = false;
    }

    public void resetAndStart()
    {
        reset();
        start();
    }

    public void clear()
    {
        evtQueue.Clear();
        queueVer++;
        evtDatas = null;
        isStart = false;
    }

    public void setResetEvent(Action act)
    {
        onReset = act;
    }

    public void addEvent(Action act, Func<bool> cond = null)
    {
        Evt e = new Evt();

        e.cond = cond;
        e.act = act;

        evtQueue.Enqueue(e);
    }

    /// <summary>
    /// Copies only the pending steps, sharing their delegates; the snapshot, onReset and isStart
    /// are not copied.
    /// </summary>
    public object Clone()
    {
        EventFlow eventFlow = new EventFlow();

        foreach (Evt evt in evtQueue.ToArray())
        {
            eventFlow.addEvent(evt.act, evt.cond);
        }

        return eventFlow;
    }

    private struct Evt
    {
        public Func<bool> cond;
        public Action act;
    }
}
