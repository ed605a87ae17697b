/*
 * Recycles objects of type T: acquire hands out a queued free object or a newly created one, runs
 * initAction with the caller's parameters and records the object as in use, while release runs the
 * optional releaseAction and queues it again. All state sits behind one ReaderWriterLock taken
 * with a 5000 ms timeout, using the writer lock for changes and the reader lock for size queries.
 * clear only trims idle objects, and objects in use stay tracked.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

public sealed class ObjectPool<T> {
    private Func<T> creator = null;
    private Action<T, object[]> initAction = null;
    private Action<T> releaseAction = null;

    // Members guarded by the reader-writer lock.
    private int initSize;
    private readonly Queue<T> freeQueue = new Queue<T>();
    private readonly HashSet<T> usedSet = new HashSet<T>();
    private ReaderWriterLock resLock = new ReaderWriterLock();

    public ObjectPool(Func<T> creator, Action<T, object[]> initAction,
            Action<T> releaseAction, int initSize) {
        resLock.AcquireWriterLock(5000);
        try {
            if (initSize < 0)
                throw new ArgumentException("initSize can't lesser than zero.");
            if (creator == null)
                throw new ArgumentNullException("creator can't be null.");
            if (initAction == null)
                throw new ArgumentNullException("initAction can't be null.");
            this.creator = creator;
            this.initAction = initAction;
            this.releaseAction = releaseAction;
            this.initSize = initSize;
            // Prefilled objects are not passed to initAction here; that happens each time they are
            // acquired.
            for (int i = 0; i < this.initSize; i++) {
                var obj = creator();
                freeQueue.Enqueue(obj);
            }
        } finally {
            resLock.ReleaseWriterLock();
        }
    }

    public int getInitSize() {
        // The reader lock lets several size queries run at once while it keeps writers out.
        resLock.AcquireReaderLock(5000);
        try {
            return initSize;
        } finally {
            resLock.ReleaseReaderLock();
        }
    }

    public int getFreeSize() {
        resLock.AcquireReaderLock(5000);
        try {
            return freeQueue.Count;
        } finally {
            resLock.ReleaseReaderLock();
        }
    }

    public int getUsedSize() {
        resLock.AcquireReaderLock(5000);
        try {
            return usedSet.Count;
        } finally {
            resLock.ReleaseReaderLock();
        }
    }

    public T acquire(params object[] parameters) {
        resLock.AcquireWriterLock(5000);
        try {
            T obj = default(T);
            if (freeQueue.Count > 0)
                obj = freeQueue.Dequeue();
            else
                obj = creator();
            // Reused objects are initialised again on every acquire, so initAction must reset any
            // state left from a previous use, as MessagePackage.init does by resetting curSize.
            initAction(obj, parameters);
            // An object already in usedSet is still returned after the error is logged, so two
            // callers can end up holding it.
            if (!usedSet.Contains(obj))
                usedSet.Add(obj);
            else
                UnityEngine.Debug.LogError("Try to acquire an object not release to the pool.");
            return obj;
        } finally {
            resLock.ReleaseWriterLock();
        }
    }

    public void release(T obj) {
        resLock.AcquireWriterLock(5000);
        try {
            // Only objects currently marked as used go back to the queue, so a second release of
            // the same object logs an error and does not queue it twice.
            if (usedSet.Contains(obj)) {
                usedSet.Remove(obj);
                if (releaseAction != null) releaseAction(obj);
                freeQueue.Enqueue(obj);
            } else {
                UnityEngine.Debug.LogError("Try to release an object not acquire from the pool.");
            }
        } finally {
            resLock.ReleaseWriterLock();
        }
    }

    public void clear(bool toInitSize = false) {
        resLock.AcquireWriterLock(5000);
        try {
            if (toInitSize) {
                // Drops surplus idle objects without calling releaseAction again; for example, 10
                // free objects with initSize 4 leaves 4.
                while (freeQueue.Count > initSize) {
                    freeQueue.Dequeue();
                }
            } else {
                freeQueue.Clear();
            }
        } finally {
            resLock.ReleaseWriterLock();
        }
    }
}
