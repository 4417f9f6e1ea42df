using System;

namespace Galbenia
{
    public static class LockExtensions
    {
        /// <summary>
        ///     该扩展方法可以锁住当前对象
        /// </summary>
        /// <param name="source">源</param>
        /// <param name="action">锁中的执行方法</param>
        public static void Locking(this object source, Action action)
        {
            // Locks on source itself, so source must be a non-null reference shared by all
            // callers. A value type is boxed afresh on each call and excludes nothing. The lock is
            // re-entrant on the same thread and is released if action throws.
            lock (source)
            {
                action();
            }
        }

        /// <summary>
        ///     该扩展方法可以锁住当前对象
        /// </summary>
        /// <param name="source">源</param>
        /// <param name="action">锁中的执行方法</param>
        public static void Locking<T>(this T source, Action<T> action)
            where T : class
        {
            // The class constraint keeps value types out, and the locked object is passed to the
            // action.
            lock (source)
            {
                action(source);
            }
        }

        /// <summary>
        ///     该扩展方法可以锁住当前对象
        /// </summary>
        /// <param name="source">源</param>
        /// <param name="func">锁中的执行方法</param>
        public static TResult Locking<TResult>(this object source, Func<TResult> func)
        {
            lock (source)
            {
                return func();
            }
        }

        /// <summary>
        ///     该扩展方法可以锁住当前对象
        /// </summary>
        /// <param name="source">源</param>
        /// <param name="func">锁中的执行方法</param>
        public static TResult Locking<T, TResult>(this T source, Func<T, TResult> func)
            where T : class
        {
            lock (source)
            {
                return func(source);
            }
        }
    }
}
