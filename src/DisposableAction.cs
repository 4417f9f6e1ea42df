using System;

namespace Galbenia
{
    /// <summary>
    /// Runs the action on every Dispose call, not only the first. A null action is rejected at
    /// construction.
    /// </summary>
    public class DisposableAction : IDisposable
    {
        private readonly Action _action;

        /// <summary>
        ///     Creates a new <see cref="DisposableAction" /> object.
        /// </summary>
        /// <param name="action">Action to be executed when this object is disposed.</param>
        public DisposableAction(Action action)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            _action = action;
        }

        public void Dispose()
        {
            _action();
        }
    }
}
