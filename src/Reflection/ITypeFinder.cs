using System;

namespace Galbenia.Reflection
{
    /// <summary>
    /// Finds types among the loaded assemblies.
    /// </summary>
    public interface ITypeFinder
    {
        Type[] Find(Func<Type, bool> predicate);
    }
}
