/*
 * Castle Windsor installer that turns on the typed-factory facility and registers the core type
 * finder and object-mapping components. Each component is exposed both as its interface and as its
 * concrete class. The mapper creator is transient, so each resolve gets a new instance; the others
 * are singletons shared for the container's lifetime.
 */
using Galbenia.AutoMappers;
using Galbenia.Reflection;
using Castle.Facilities.TypedFactory;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Galbenia
{
    internal class GalbeniaCoreInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.AddFacility<TypedFactoryFacility>();

            //build ITypeFinder
            container.Register(
                Component.For<ITypeFinder, TypeFinder>().ImplementedBy<TypeFinder>().LifestyleSingleton(),
                Component.For<ICreateMapper, CreateMapper>().ImplementedBy<CreateMapper>().LifestyleTransient(), Component.For<IAutoMapperConfiguration, GalbeniaAutoMapperConfiguration>().ImplementedBy<GalbeniaAutoMapperConfiguration>().LifestyleSingleton(),
                Component.For<ILoadAssemblyMapper, LoadAssemblyAutoMapper>().ImplementedBy<LoadAssemblyAutoMapper>().LifestyleSingleton(),
                Component.For<IGalbeniaObjectMapper, AutoMapperObjectMapper>().ImplementedBy<AutoMapperObjectMapper>().LifestyleSingleton()

            );
        }
    }
}
