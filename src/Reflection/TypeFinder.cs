using System;
using System.Linq;

namespace Galbenia.Reflection
{
    /// <summary>
    /// Searches the types of the assemblies loaded in the current domain at the time of the call.
    /// </summary>
    public class TypeFinder : ITypeFinder
    {
        public Type[] Find(Func<Type, bool> predicate)
        {
            return AppDomain.CurrentDomain.GetAssemblies().SelectMany(assembly => assembly.GetTypes()).Where(predicate).ToArray();
        }
    }
}
