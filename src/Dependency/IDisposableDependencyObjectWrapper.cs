/*
 * Disposable holder exposing a wrapped Object of type T.
 */
using System;

namespace Galbenia.Dependency
{
    public interface IDisposableDependencyObjectWrapper<out T> : IDisposable
    {
        T Object { get; }
    }
}
