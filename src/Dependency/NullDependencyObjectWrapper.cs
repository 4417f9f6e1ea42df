namespace Galbenia.Dependency
{
    /// <summary>
    /// Stands for a type that is not registered: Object is default(T) and Dispose does nothing.
    /// </summary>
    public class NullDependencyObjectWrapper<T> : IDisposableDependencyObjectWrapper<T>
    {
        public NullDependencyObjectWrapper(IIocManager iocManager)
        {
        }

        public T Object
        {
            get { return default(T); }
        }

        public void Dispose()
        {
        }
    }
}
