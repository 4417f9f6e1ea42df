/*
 * Keeps named settings in one dictionary for the conventional registrars. Values are read with a
 * fallback default, or created on demand when missing.
 */
using System;
using System.Collections.Generic;

namespace Galbenia.Dependency
{
    /// <summary>
    ///     依赖注入配置: named settings for the conventional registrars.
    /// </summary>
    public class ConventionalRegistrationConfig : IDictionaryBasedConfig
    {
        private readonly Dictionary<string, object> settings = new Dictionary<string, object>();

        public void Set<T>(string name, T value)
        {
            // Overwrites a name that is already set instead of throwing.
            settings[name] = value;
        }

        public object Get(string name)
        {
            return Get(name, null);
        }

        public T Get<T>(string name)
        {
            return Get(name, default(T));
        }

        public object Get(string name, object defaultValue)
        {
            return settings.TryGetValue(name, out var value) ? value : defaultValue;
        }

        public T Get<T>(string name, T defaultValue)
        {
            // A missing name returns defaultValue; a stored value that is not a T makes the cast
            // throw InvalidCastException.
            return (T)Get(name, (object)defaultValue);
        }

        /// <summary>
        /// A missing name is given creator's value, which is kept for later calls.
        /// </summary>
        public T GetOrCreate<T>(string name, Func<T> creator)
        {
            if (!settings.TryGetValue(name, out var value))
            {
                // creator runs only on the first miss for a name; a null it returns is stored too,
                // so later calls return null without calling creator again.
                value = creator();
                settings[name] = value;
            }
            return (T)value;
        }
    }
}
