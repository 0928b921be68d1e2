/*
 * Provides a generic producer and consumer queue. Producers add items to a ConcurrentQueue, and a
 * consumer callback is registered through ConsumeMsgTask, with a ManualResetEvent and a thread
 * field held beside the queue.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Threading;

namespace CALTAVIA.Logger
{
    public class InnerQueueUtility<T>
    {
        /// <summary>
        /// ConcurrentQueue is a first-in, first-out collection that can be used from many threads
        /// without an external lock.
        /// </summary>
        private ConcurrentQueue<T> _queue = new ConcurrentQueue<T>();
        /// <summary>
        /// Because all-event belong to once-onece listen, And queue has no status.
        /// </summary>
        private ManualResetEvent _event = new ManualResetEvent(true);
        private Thread _daemonThr = null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _Requeue(T msg)
        {
            // A message its consumer failed on goes back to the tail, for the next round.
            _queue.Enqueue(msg);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _ConsumeLoop(Action<T> call)
        {
            while (true)
            {
                _event.WaitOne();
                _event.Reset();
                // Only what is queued now: a message put back waits for the next produce.
                for (var n = _queue.Count; n > 0 && _queue.TryDequeue(out var msg); n--)
                {
                    try
                    {
                        call(msg);
                    }
                    catch
                    {
                        _Requeue(msg);
                    }
                }
            }
        }

        /// <summary>
        /// Producer message to Queue.
        /// </summary>
        /// <param name="msg"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ProduceMsg(T msg)
        {
            _queue.Enqueue(msg);
            _event.Set();
            // Always returns true.
            return true;
        }

        /// <summary>
        /// Run the consumer task in Daemon-thread.
        /// </summary>
        /// <param name="call"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ConsumeMsgTask(Action<T> call)
        {
            lock (_queue)
            {
                // One consumer per queue.
                if (_daemonThr != null)
                    return;
                _daemonThr = new Thread(() => _ConsumeLoop(call)) { IsBackground = true, Name = nameof(InnerQueueUtility<T>) };
                _daemonThr.Start();
            }
        }
    }
}
