// The host's main (UI) thread: one thread running posted work in order, with delayed posts and a
// SynchronizationContext so awaits in UI code come back to it, as on Android's main looper.
using System;
using System.Collections.Generic;
using System.Threading;

namespace AndroidHost
{
    internal sealed class Looper : SynchronizationContext
    {
        readonly object _gate = new object();
        readonly Queue<Action> _queue = new Queue<Action>();
        readonly List<(DateTime Due, long Seq, Action Work)> _delayed = new List<(DateTime, long, Action)>();
        readonly Thread _thread;
        long _seq;
        bool _quit;
        DateTime _lastWork = DateTime.UtcNow;

        internal static Looper Main { get; private set; }

        internal Looper()
        {
            _thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            Main = this;
            _thread.Start();
        }

        internal bool IsCurrent => Thread.CurrentThread == _thread;

        /// <summary>Called with every error that escapes posted work, as Android's crash handler.</summary>
        internal Action<Exception> UnhandledException { get; set; }

        internal void Post(Action work)
        {
            lock (_gate)
            {
                _queue.Enqueue(work);
                Monitor.PulseAll(_gate);
            }
        }

        internal void PostDelayed(Action work, int milliseconds)
        {
            lock (_gate)
            {
                // Due times here are wall-clock UTC, so a change of the system clock moves them;
                // Android's postDelayed measures against uptime, which such a change does not
                // affect.
                _delayed.Add((DateTime.UtcNow.AddMilliseconds(milliseconds), _seq++, work));
                Monitor.PulseAll(_gate);
            }
        }

        public override void Post(SendOrPostCallback d, object state) => Post(() => d(state));

        public override void Send(SendOrPostCallback d, object state) => Invoke(() => d(state));

        public override SynchronizationContext CreateCopy() => this;

        /// <summary>Runs work on the main thread and waits for it; errors come back to the caller.</summary>
        internal T Invoke<T>(Func<T> work)
        {
            if (IsCurrent)
                return work();
            T result = default;
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(() =>
                {
                    try
                    {
                        result = work();
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                    done.Set();
                });
                done.Wait();
            }
            if (error != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
            return result;
        }

        internal void Invoke(Action work) => Invoke<object>(() =>
        {
            work();
            return null;
        });

        /// <summary>
        /// Waits until the main thread has had nothing to run for quietMs (delayed work due
        /// later does not count), or until timeoutMs has passed.
        /// </summary>
        internal void WaitIdle(int quietMs, int timeoutMs)
        {
            var end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            lock (_gate)
            {
                while (DateTime.UtcNow < end)
                {
                    bool busy = _queue.Count > 0 || _running || _delayed.Exists(d => d.Due <= DateTime.UtcNow);
                    if (!busy && (DateTime.UtcNow - _lastWork).TotalMilliseconds >= quietMs)
                        return;
                    Monitor.Wait(_gate, 20);
                }
            }
        }

        bool _running;

        internal void Quit()
        {
            lock (_gate)
            {
                _quit = true;
                Monitor.PulseAll(_gate);
            }
        }

        void Loop()
        {
            SetSynchronizationContext(this);
            while (true)
            {
                Action work;
                lock (_gate)
                {
                    while (true)
                    {
                        if (_quit)
                            return;
                        var now = DateTime.UtcNow;
                        int due = -1;
                        for (int i = 0; i < _delayed.Count; i++)
                        {
                            if (_delayed[i].Due <= now && (due < 0 || _delayed[i].Due < _delayed[due].Due || (_delayed[i].Due == _delayed[due].Due && _delayed[i].Seq < _delayed[due].Seq)))
                                due = i;
                        }
                        // Posted work always runs before delayed work that has come due, unlike
                        // Android, where post and postDelayed share one message queue ordered by
                        // due time, so an earlier-due delayed message runs first there.
                        if (_queue.Count > 0)
                        {
                            work = _queue.Dequeue();
                            break;
                        }
                        if (due >= 0)
                        {
                            work = _delayed[due].Work;
                            _delayed.RemoveAt(due);
                            break;
                        }
                        Monitor.Wait(_gate, 10);
                    }
                    _running = true;
                }
                Run(work);
                bool empty;
                lock (_gate)
                    empty = _queue.Count == 0;
                if (empty && Idle != null)
                    Run(Idle);
                lock (_gate)
                {
                    _running = false;
                    _lastWork = DateTime.UtcNow;
                    Monitor.PulseAll(_gate);
                }
            }
        }

        void Run(Action work)
        {
            try
            {
                work();
            }
            catch (Exception e)
            {
                // The loop keeps running after reporting the error, whereas on Android an uncaught
                // exception on the main looper ends the app's process by default.
                UnhandledException?.Invoke(e);
            }
        }

        /// <summary>Runs on the main thread each time its queue empties.</summary>
        internal Action Idle { get; set; }
    }
}
