/*
 * Carries the scanned assembly, the manager to register into and the settings, one instance shared
 * by every registrar during a single RegisterAssemblyByConvention call.
 */
using System.Reflection;

namespace Galbenia.Dependency
{
    /// <summary>
    /// What RegisterAssemblyByConvention hands each registrar.
    /// </summary>
    internal class ConventionalRegistrationContext : IConventionalRegistrationContext
    {
        public ConventionalRegistrationContext(Assembly assembly, IIocManager iocManager, ConventionalRegistrationConfig config)
        {
            Assembly = assembly;
            IocManager = iocManager;
            Config = config;
        }

        public Assembly Assembly { get; }

        public IIocManager IocManager { get; }

        public ConventionalRegistrationConfig Config { get; }
    }
}
