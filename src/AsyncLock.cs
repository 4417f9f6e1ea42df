/*
 * Asynchronous mutual exclusion built on a one-slot AsyncSemaphore. LockAsync hands out an
 * IDisposable whose Dispose releases the slot, so the caller awaits it and holds the lock for the
 * length of a using block.
 */
using System;
using System.Threading.Tasks;

namespace Galbenia
{
    public class AsyncLock
    {
        private readonly AsyncSemaphore semaphore;

        public AsyncLock()
        {
            semaphore = new AsyncSemaphore(1);
        }

        public Task<IDisposable> LockAsync()
        {
            var wait = semaphore.WaitAsync();
            // Fast path: an uncontested wait is already complete, so the release token is returned
            // without scheduling a continuation.
            if (wait.IsCompleted)
            {
                return Task.FromResult((IDisposable)new DisposeAction(() => semaphore.Release()));
            }
            return wait.ContinueWith(
              (_, state) => (IDisposable)new DisposeAction(() => semaphore.Release()),
              this, System.Threading.CancellationToken.None,
              TaskContinuationOptions.ExecuteSynchronously, TaskScheduler.Default);
        }
    }
}
