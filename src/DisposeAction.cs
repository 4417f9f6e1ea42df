/*
 * Runs a stored callback on Dispose. A null callback makes Dispose do nothing, and each Dispose
 * call runs the callback again.
 */
using System;

namespace Galbenia
{
    public class DisposeAction : IDisposable
    {
        private Action action;
        public DisposeAction(Action action)
        {
            this.action = action;
        }
        public void Dispose()
        {
            if (this.action != null)
            {
                this.action();
            }

        }
    }
}
