/*
 * Named configuration store: values are set and read by name, with optional defaults, or created
 * on demand through GetOrCreate.
 */
using System;

namespace Galbenia.Dependency
{
    public interface IDictionaryBasedConfig
    {
        void Set<T>(string name, T value);
        object Get(string name);

        T Get<T>(string name);

        object Get(string name, object defaultValue);

        T Get<T>(string name, T defaultValue);

        T GetOrCreate<T>(string name, Func<T> creator);
    }
}
