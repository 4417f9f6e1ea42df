using System;
using System.Linq;
using System.Reflection;

namespace Galbenia
{
    public static class TypeExtensions
    {
        public static Assembly GetAssembly(this Type type)
        {
            return type.GetTypeInfo().Assembly;
        }

        /// <summary>
        /// Gets a method by name and parameter count.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="methodName">Name of the method.</param>
        /// <param name="pParametersCount">generic parameter count</param>
        /// <param name="pGenericArgumentsCount">generic generic arguments count</param>
        /// <returns>Method info</returns>
        public static MethodInfo GetMethod(this Type type, string methodName, int pParametersCount = 0,
            int pGenericArgumentsCount = 0)
        {
            // Matches public methods on parameter and generic-argument counts only. Among
            // overloads with equal counts, the first one reflection returns wins, and no match
            // throws from First. Instance Type.GetMethod overloads take precedence, so a call with
            // only a name, or with a literal 0 as the second argument (convertible to
            // BindingFlags), never reaches here.
            return type.GetMethods()
                .Where(m => m.Name == methodName)
                .ToList()
                .Select(m => new { Method = m, Params = m.GetParameters(), Args = m.GetGenericArguments() })
                .Where(x => x.Params.Length == pParametersCount && x.Args.Length == pGenericArgumentsCount)
                .Select(x => x.Method)
                .First();
        }
    }
}
