/*
 * Builds one AutoMapper IMapper and registers it with its configuration provider as singletons in
 * the Castle Windsor container. Initialize first returns a mapper already in the container.
 * Otherwise CreateMappings sets built-in string, number and date converters, FindAndAutoMapTypes
 * adds maps for types the finder reports, and caller actions run last. Because the check comes
 * before registration, later calls reuse the first mapper and ignore any new action list.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using AutoMapper;
using Galbenia.Dependency;
using Galbenia.Reflection;
using Castle.MicroKernel.Registration;

namespace Galbenia.AutoMappers
{
    public class LoadAssemblyMapper : ILoadAssemblyMapper
    {
        private readonly ITypeFinder typeFinder;
        private readonly IIocManager iocManager;

        public LoadAssemblyMapper(IocManager ioc, ITypeFinder typeFinder)
        {
            this.iocManager = ioc;
            this.typeFinder = typeFinder;
        }

        /// <summary>
        /// 执行初始化映射
        /// </summary>
        public IMapper Initialize(List<Action<IMapperConfigurationExpression>> expressionList = null)
        {
            // With no container there is nowhere to register, so no mapper is built and null is
            // returned.
            if (iocManager == null) return null;

            // Either component being present counts as already initialized, so no second
            // configuration is built.
            if (iocManager.IocContainer.Kernel.HasComponent(typeof(IConfigurationProvider)) 
                || iocManager.IocContainer.Kernel.HasComponent(typeof(IMapper)))
            {
                return iocManager.Resolve<IMapper>();
            }

            var mapper = CreateMappings(expression =>
            {
                FindAndAutoMapTypes(expression);

                // A null list is treated as empty and null entries are skipped. The actions run
                // after the attribute-based maps, so they can add further maps.
                foreach (var action in expressionList ?? new List<Action<IMapperConfigurationExpression>>())
                {
                    action?.Invoke(expression);
                }

            });

            // Registering instances rather than types makes every later Resolve return this same
            // mapper and provider.
            iocManager.IocContainer.Register(
                Component
                    .For<IConfigurationProvider>()
                    .Instance(mapper.ConfigurationProvider)
                    .LifestyleSingleton(),
                Component
                    .For<IMapper>()
                    .Instance(mapper)
                    .LifestyleSingleton()
                );

            return iocManager.Resolve<IMapper>();
        }

        /// <summary>
        /// The interface version passes no extra actions and discards the returned mapper.
        /// </summary>
        void ILoadAssemblyMapper.Initialize() => Initialize();

        /// <summary>
        /// 初始化映射创建
        /// </summary>
        private IMapper CreateMappings(Action<IMapperConfigurationExpression> expression)
        {
            return new MapperConfiguration(configuration =>
            {
                // AutoMapper 10 fails on .NET 7+ when it takes in Enumerable's non-public generic-math helpers.
                configuration.ShouldMapMethod = m => m.IsPublic && !m.IsSpecialName;
                configuration.CreateMap<string, DateTime>().ConvertUsing<TypeConverters.StringToDateTimeTypeConverter>();
                configuration.CreateMap<DateTime, string>().ConvertUsing<TypeConverters.DateTimeToStringConverter>();
                configuration.CreateMap<string, int>().ConvertUsing<TypeConverters.StringToIntConverter>();
                configuration.CreateMap<string, double>().ConvertUsing<TypeConverters.StringToDoubleConverter>();
                configuration.CreateMap<string, decimal>().ConvertUsing<TypeConverters.StringToDecimalConverter>();
                // The caller's configuration runs after the built-in converters are set.
                expression?.Invoke(configuration);
            }).CreateMapper();
        }

        /// <summary>
        /// 查找类并映射
        /// </summary>
        public void FindAndAutoMapTypes(IMapperConfigurationExpression configuration)
        {
            // Without a finder no attribute maps are added, but the caller's actions still run.
            if (typeFinder == null) return;

            foreach (var type in typeFinder.Find(type =>
            {
                var typeInfo = type.GetTypeInfo();
                return typeInfo.IsDefined(typeof(AutoMapAttribute)) ||
                       typeInfo.IsDefined(typeof(CreateMapFromAttribute)) ||
                       typeInfo.IsDefined(typeof(CreateMapToAttribute));
            }))
            {
                // Each type carrying any of the three attributes is handed to
                // CreateAutoAttributeMaps.
                configuration.CreateAutoAttributeMaps(type);
            }
        }
    }
}
