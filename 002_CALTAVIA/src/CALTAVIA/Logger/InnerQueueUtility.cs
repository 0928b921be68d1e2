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
        private void _ConsumeDeal(T msg)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _TryDeal(Action<T> call)
        {
        }

        /// <summary>
        /// Producer message to Queue.
        /// </summary>
        /// <param name="msg"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ProduceMsg(T msg)
        {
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
        }
    }
}
