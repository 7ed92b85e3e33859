/*
 * Runs queued delegates on four worker threads started by the static constructor on first use of
 * the class. Each worker polls only its own queue, taking one task under that queue's lock and
 * running it outside the lock, so tasks given the same index run one at a time in the order added.
 * RemoveWorkerThreads aborts every worker.
 */
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;

namespace Shared.Utils
{
    public class ParallelUtils
    {
        public delegate void ThreadFunc();

        private static Thread[] workers;
        /// <summary>
        /// Queue is not thread-safe, so AddTask and the worker lock it on each access; volatile
        /// only covers the array reference.
        /// </summary>
        private static volatile Queue<ThreadFunc>[] queues;

        static ParallelUtils()
        {
            workers = new Thread[4];
            queues = new Queue<ThreadFunc>[4];

            queues[0] = new Queue<ThreadFunc>();
            queues[1] = new Queue<ThreadFunc>();
            queues[2] = new Queue<ThreadFunc>();
            queues[3] = new Queue<ThreadFunc>();
            
            // Threads are created as foreground threads, so they keep the process alive until
            // aborted.
            workers[0] = new Thread(new ParameterizedThreadStart(ThreadStartFunc));
            workers[0].Start(0);
            
            workers[1] = new Thread(new ParameterizedThreadStart(ThreadStartFunc));
            workers[1].Start(1);
            
            workers[2] = new Thread(new ParameterizedThreadStart(ThreadStartFunc));
            workers[2].Start(2);
            
            workers[3] = new Thread(new ParameterizedThreadStart(ThreadStartFunc));
            workers[3].Start(3);            
        }

        protected static void ThreadStartFunc(object obj)
        {
            int index = (int)obj;

            while (true)
            {
                ThreadFunc tRep;
                while (true)
                {
                    // With an empty queue the worker yields with Sleep(0) and polls again, so it
                    // keeps spinning rather than blocking.
                    lock (queues[index])
                    {
                        if (queues[index].Count > 0)
                        {
                            tRep = queues[index].Dequeue();
                            break;
                        }
                    }
                    Thread.Sleep(0);
                }

                // Invoked after the lock is released, so AddTask can enqueue while a task runs.
                tRep.Invoke();
            }
        }

        public static void AddTask(ThreadFunc func, int index)
        {
            Debug.Assert(index < 4, "There are only 4 threads!");
            lock (queues[index])
            {
                queues[index].Enqueue(func);
            }
        }

        public static void RemoveWorkerThreads()
        {
            for (int i = 0; i < workers.Length; i++)
            {
                workers[i].Abort();
                workers[i] = null;
            }
        }
    }
}
