/*
 * Builds one application-wide AutoMapper mapper and registers it in the Windsor container.
 * Initialize creates the mapper only when neither IConfigurationProvider nor IMapper is registered
 * yet. It adds the default string conversion maps, then an instance of each concrete AutoProfile
 * subclass found in loaded assemblies whose names start with a fixed prefix.
 */
using System;
using System.Linq;
using AutoMapper;
using Galbenia.AutoMappers.TypeConverters;
using Galbenia.Dependency;
using Castle.MicroKernel.Registration;

namespace Galbenia.AutoMappers
{
    public interface ILoadAssemblyMapper
    {
        void Initialize();
    }

    public class LoadAssemblyAutoMapper : ILoadAssemblyMapper
    {
        private readonly IIocManager iocManager;

        /// <summary>
        /// Takes the concrete IocManager and keeps it as IIocManager; a null argument makes
        /// Initialize do nothing.
        /// </summary>
        public LoadAssemblyAutoMapper(IocManager ioc)
        {
            iocManager = ioc;
        }

        public void Initialize()
        {
            if (iocManager == null)
            {
                return;
            }

            // Both checks must be false, so a second call, or a container where either service was
            // already registered, leaves the container untouched.
            if (!iocManager.IocContainer.Kernel.HasComponent(typeof(IConfigurationProvider))
                && !iocManager.IocContainer.Kernel.HasComponent(typeof(IMapper)))
            {
                IMapper mapper = CreateMappings(expression =>
                {
                    FindAndAutoMapTypes(expression);
                });

                // The mapper and its configuration are registered as singleton instances, so every
                // resolve returns these same objects.
                iocManager.IocContainer.Register(
                    Component.For<IConfigurationProvider>().Instance(mapper.ConfigurationProvider).LifestyleSingleton(),
                    Component.For<IMapper>().Instance(mapper).LifestyleSingleton()
                );
            }
        }


        /// <summary>
        /// Repeats the converter defaults of CreateMapper.apply but does not add the MapFrom name
        /// mapper; the callback runs after the defaults.
        /// </summary>
        private IMapper CreateMappings(Action<IMapperConfigurationExpression> expression)
        {
            return new MapperConfiguration(configuration =>
            {
                // AutoMapper 10 fails on .NET 7+ when it takes in Enumerable's non-public generic-math helpers.
                configuration.ShouldMapMethod = m => m.IsPublic && !m.IsSpecialName;
                configuration.CreateMap<string, DateTime>()
                    .ConvertUsing<StringToDateTimeTypeConverter>();

                configuration.CreateMap<DateTime, string>()
                    .ConvertUsing<DateTimeToStringConverter>();

                configuration.CreateMap<string, int>()
                    .ConvertUsing<StringToIntConverter>();

                configuration.CreateMap<string, double>()
                    .ConvertUsing<StringToDoubleConverter>();

                configuration.CreateMap<string, decimal>()
                    .ConvertUsing<StringToDecimalConverter>();

                expression?.Invoke(configuration);
            }).CreateMapper();
        }

        private void FindAndAutoMapTypes(IMapperConfigurationExpression configuration)
        {

            foreach (var autoMapType in GetEnumerableOfType<AutoProfile>())
            {
                configuration.AddProfile(autoMapType);
            }
        }

        private System.Collections.Generic.IEnumerable<T> GetEnumerableOfType<T>()
        {
            System.Collections.Generic.List<T> objects = new System.Collections.Generic.List<T>();
            
            // Only assemblies already loaded into the current AppDomain at this moment are
            // scanned.
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a.FullName.StartsWith("TelriDor.Web.")))
            {
                // IsSubclassOf excludes T itself. Each match is built with
                // Activator.CreateInstance, so it needs a public parameterless constructor.
                foreach (var myType in assembly.GetTypes().Where(myType => myType.IsClass
                        && !myType.IsAbstract && myType.IsSubclassOf(typeof(T))))
                {
                    objects.Add((T)Activator.CreateInstance(myType));
                }
            }

            return objects;
        }
    }
}
