namespace Galbenia.Dependency
{
    /// <summary>
    /// Releases the wrapped object to the container on Dispose.
    /// </summary>
    internal class DisposableDependencyObjectWrapper<T> : IDisposableDependencyObjectWrapper<T>
    {
        private readonly IIocResolver iocResolver;

        public DisposableDependencyObjectWrapper(IIocResolver iocResolver, T obj)
        {
            this.iocResolver = iocResolver;
            Object = obj;
        }

        public T Object { get; }

        public void Dispose()
        {
            iocResolver.Release(Object);
        }
    }
}
