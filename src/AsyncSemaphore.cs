using System.Collections.Generic;
using System.Threading.Tasks;

namespace Galbenia
{
    /// <summary>
    ///     Allows limiting parallel access to a typed resource (kind of like a lightweight mutex).
    /// </summary>
    public class AsyncSemaphore
    {
        // Reference to an already-completed Task, to avoid unnecessary allocations
        // of Task objects when the semaphore is uncontested.
        private static readonly Task Completed = Task.FromResult(true);

        // Queue of tasks that are waiting on the semaphore.
        private readonly Queue<TaskCompletionSource<bool>> waitQueue;

        // Keep track of semaphore count.
        private int semaphore;

        /// <summary>
        ///     Initializes the semaphore to a given value.
        /// </summary>
        public AsyncSemaphore(int semaphore)
        {
            // Zero is allowed and makes every WaitAsync wait until a Release.
            if (semaphore < 0)
            {
                throw new System.ArgumentOutOfRangeException("semaphore");
            }
            waitQueue = new Queue<TaskCompletionSource<bool>>();
            this.semaphore = semaphore;
        }

        /// <summary>
        ///     Asynchronously waits to enter the <see cref="AsyncSemaphore" />.
        /// </summary>
        public Task WaitAsync()
        {
            lock (waitQueue)
            {
                // The count only drops here, and waiters queue only once it is zero, so it never
                // goes negative.
                if (semaphore > 0)
                {
                    --semaphore;
                    return Completed;
                }
                else
                {
                    var waiter = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
                    waitQueue.Enqueue(waiter);
                    return waiter.Task;
                }
            }
        }
        /// <summary>
        ///     Releases the <see cref="AsyncSemaphore" /> once.
        /// </summary>
        public void Release()
        {
            lock (waitQueue)
            {
                TaskCompletionSource<bool> toRelease = null;
                // A release with waiters hands the slot straight to the oldest waiter, first in
                // first out, without changing the count. Only with no waiters does the count rise,
                // so extra releases lift it past the initial value.
                if (waitQueue.Count > 0)
                {
                    toRelease = waitQueue.Dequeue();
                }
                else
                {
                    ++semaphore;
                }
                // Signalling does not need to be in the lock, but doing so helps guarantee fairness.
                if (toRelease != null)
                {
                    // The waiter's continuation runs asynchronously, never on this thread under the lock.
                    toRelease.SetResult(true);
                }
            }
        }
    }
}
