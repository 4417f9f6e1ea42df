using System;
using System.Linq;
using System.Reflection;

namespace Galbenia.Reflection
{
    /// <summary>
    /// Searches the types of the assemblies loaded in the current domain at the time of the call.
    /// </summary>
    public class TypeFinder : ITypeFinder
    {
        public Type[] Find(Func<Type, bool> predicate)
        {
            return AppDomain.CurrentDomain.GetAssemblies().SelectMany(GetTypes).Where(predicate).ToArray();
        }

        /// <summary>
        /// An assembly whose types cannot all be loaded still gives those that can.
        /// </summary>
        private static Type[] GetTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(type => type != null).ToArray();
            }
        }
    }
}
