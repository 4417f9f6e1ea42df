/*
 * Exercises the shared IocManager container, both directly and through the static App facade. It
 * covers registration with lifestyles, keys and the register-if-absent form, and resolution with
 * constructor arguments. It also covers lookups that return null or throw, disposable wrappers,
 * release tracking and conventional registrars. Each test registers nested types of its own, so
 * the shared instance's state from other tests does not change what a test resolves.
 */
using Castle.MicroKernel;
using Galbenia.Dependency;
using Xunit;

namespace Galbenia.Tests;

// The tests share IocManager.Instance, so each registers types of its own.
public class IocTests
{
    public interface IGreeter { string Hello(); }
    public class Greeter : IGreeter { public string Hello() { return "hello"; } }

    public interface IPairA { }
    public class PairA : IPairA { }
    public interface IPairB { }
    public class PairB : IPairB { }

    public interface IKept { }
    public class FirstKept : IKept { }
    public class SecondKept : IKept { }

    public interface INotRegistered { }

    public interface INamed { string Name { get; } }
    public class Named : INamed
    {
        public Named(string name) { Name = name; }
        public string Name { get; }
    }
    public interface IUnkeyedNamed { string Name { get; } }
    public class UnkeyedNamed : IUnkeyedNamed
    {
        public UnkeyedNamed(string name) { Name = name; }
        public string Name { get; }
    }

    public interface ITracked : IDisposable { bool Disposed { get; } }
    public class Tracked : ITracked
    {
        public bool Disposed { get; private set; }
        public void Dispose() { Disposed = true; }
    }
    public class NamedTracked : ITracked
    {
        public bool Disposed { get; private set; }
        public void Dispose() { Disposed = true; }
    }

    public class SingletonThing { }
    public class TransientThing { }
    public class PerThreadThing { }

    public interface IPlugin { }
    public class PluginOne : IPlugin { }
    public class PluginTwo : IPlugin { }

    [Fact]
    public void RegisterAndResolveThroughApp()
    {
        App.Register<IGreeter, Greeter>();

        Assert.Equal("hello", App.GetService<IGreeter>().Hello());
        // Both calls return the same object, so Register without a lifestyle keeps one instance
        // here, and GetService and Resolve read the same registration.
        Assert.Same(App.GetService<IGreeter>(), App.Resolve<IGreeter>());
    }

    [Fact]
    public void RegisterListedPairsWithOneLifestyle()
    {
        // The one lifestyle applies to every listed pair; being Transient, two resolves of IPairA
        // give different objects.
        App.Register(DependencyLifeStyle.Transient, ServiceEx.For<IPairA, PairA>(), ServiceEx.For<IPairB, PairB>());

        Assert.IsType<PairA>(App.Resolve<IPairA>());
        Assert.IsType<PairB>(App.Resolve<IPairB>());
        Assert.NotSame(App.Resolve<IPairA>(), App.Resolve<IPairA>());
    }

    [Fact]
    public void RegisterNotExistsKeepsTheFirstImplementation()
    {
        App.RegisterNotExists<IKept, FirstKept>();
        // IKept already has a component, so this second registration is skipped.
        App.RegisterNotExists<IKept, SecondKept>();

        Assert.IsType<FirstKept>(App.Resolve<IKept>());
        // A count of one shows SecondKept was never added, rather than added behind FirstKept.
        Assert.Single(IocManager.Instance.ResolveAll<IKept>());
    }

    [Fact]
    public void WhatIsNotRegisteredGivesTheDefaultOrThrows()
    {
        // Lookups by type, by unknown key and by argument object all return null for an
        // unregistered service, while GetService is the one that throws Castle's
        // ComponentNotFoundException.
        Assert.Null(App.GetServiceDefault<INotRegistered>());
        Assert.Null(App.ResolveDefault<INotRegistered>());
        Assert.Null(App.Resolve<INotRegistered>("no-such-key"));
        Assert.Null(App.Resolve<INotRegistered>(new { name = "x" }));
        Assert.Throws<ComponentNotFoundException>(() => App.GetService<INotRegistered>());
    }

    [Fact]
    public void ResolveByKeyWithConstructorArguments()
    {
        // Transient, so each resolve builds a fresh instance from the arguments passed with it
        // instead of reusing the first one's name.
        IocManager.Instance.Register<INamed, Named>("ioc-tests-named", DependencyLifeStyle.Transient);
        IocManager.Instance.Register<IUnkeyedNamed, UnkeyedNamed>(DependencyLifeStyle.Transient);

        Assert.True(IocManager.Instance.IsRegistered("ioc-tests-named"));
        Assert.True(IocManager.Instance.IsRegistered<INamed>("ioc-tests-named"));
        // The key names an INamed, not a greeter.
        Assert.False(IocManager.Instance.IsRegistered<IGreeter>("ioc-tests-named"));
        // A key bound to another service type yields null rather than an exception.
        Assert.Null(App.Resolve<IGreeter>("ioc-tests-named"));

        // The anonymous object's property name matches the constructor parameter name, so "Ann"
        // reaches Named(string name).
        Assert.Equal("Ann", App.Resolve<INamed>("ioc-tests-named", new { name = "Ann" }).Name);
        Assert.Equal("Bob", App.Resolve<IUnkeyedNamed>(new { name = "Bob" }).Name);
    }

    [Fact]
    public void ResolveAsDisposableReleasesOnDispose()
    {
        App.Register<ITracked, Tracked>(DependencyLifeStyle.Transient);
        // ITracked now has an unkeyed component (Tracked) and a keyed one (NamedTracked); the two
        // resolves below pick them apart.
        IocManager.Instance.Register<ITracked, NamedTracked>("ioc-tests-tracked", DependencyLifeStyle.Transient);

        ITracked tracked;
        using (var wrapper = App.ResolveAsDisposable<ITracked>())
        {
            tracked = wrapper.Object;
            Assert.IsType<Tracked>(tracked);
            Assert.False(tracked.Disposed);
        }
        // Leaving the using block disposes the wrapper, and by then the resolved transient's own
        // Dispose has run.
        Assert.True(tracked.Disposed);

        using (var wrapper = App.ResolveAsDisposable<ITracked>("ioc-tests-tracked"))
        {
            tracked = wrapper.Object;
            Assert.IsType<NamedTracked>(tracked);
        }
        Assert.True(tracked.Disposed);

        // For an unregistered service the wrapper is a NullDependencyObjectWrapper holding null,
        // and disposing it does not throw; an unknown key gives the same wrapper type.
        var missing = App.ResolveAsDisposable<INotRegistered>();
        Assert.IsType<NullDependencyObjectWrapper<INotRegistered>>(missing);
        Assert.Null(missing.Object);
        missing.Dispose();
        Assert.IsType<NullDependencyObjectWrapper<INotRegistered>>(App.ResolveAsDisposable<INotRegistered>("ioc-tests-missing"));
    }

    [Fact]
    public void LifestylesOfTheContainer()
    {
        var ioc = IocManager.Instance;
        ioc.Register<SingletonThing>();
        ioc.Register<TransientThing>(DependencyLifeStyle.Transient);
        ioc.Register(typeof(PerThreadThing), DependencyLifeStyle.PerThread);

        Assert.Same(ioc.Resolve<SingletonThing>(), ioc.Resolve<SingletonThing>());
        Assert.NotSame(ioc.Resolve<TransientThing>(), ioc.Resolve<TransientThing>());

        var here = ioc.Resolve<PerThreadThing>();
        // Within one thread, the generic and Type overloads return the same per-thread instance.
        Assert.Same(here, ioc.Resolve(typeof(PerThreadThing)));
        PerThreadThing there = null;
        var thread = new Thread(() => there = ioc.Resolve<PerThreadThing>());
        thread.Start();
        // Join makes sure the other thread has written `there` before the asserts read it.
        thread.Join();
        Assert.NotNull(there);
        Assert.NotSame(here, there);
    }

    [Fact]
    public void ResolveAllAndRelease()
    {
        var ioc = IocManager.Instance;
        ioc.Register(typeof(IPlugin), typeof(PluginOne), DependencyLifeStyle.Transient);
        ioc.Register(typeof(IPlugin), typeof(PluginTwo), DependencyLifeStyle.Transient);

        var plugins = ioc.ResolveAll<IPlugin>();
        // ResolveAll returns the components in registration order: PluginOne, then PluginTwo.
        Assert.Equal(new[] { typeof(PluginOne), typeof(PluginTwo) }, plugins.Select(p => p.GetType()));
        Assert.Equal(2, ioc.ResolveAll(typeof(IPlugin)).Length);

        // A released transient is no longer tracked by the container.
        ioc.Register<ITrackedRelease, TrackedRelease>(DependencyLifeStyle.Transient);
        var tracked = ioc.Resolve<ITrackedRelease>();
        // ITrackedRelease derives from IDisposable, so the kernel's release policy holds a track
        // on the resolved transient.
        Assert.True(ioc.IocContainer.Kernel.ReleasePolicy.HasTrack(tracked));
        ioc.Release(tracked);
        Assert.False(ioc.IocContainer.Kernel.ReleasePolicy.HasTrack(tracked));
        Assert.True(tracked.Disposed);
    }

    /// <summary>
    /// A separate service type, so resolving it cannot pick up Tracked or NamedTracked already
    /// registered under ITracked.
    /// </summary>
    public interface ITrackedRelease : ITracked { }
    public class TrackedRelease : ITrackedRelease
    {
        public bool Disposed { get; private set; }
        public void Dispose() { Disposed = true; }
    }

    /// <summary>
    /// Records each context instead of registering anything, so the test can inspect what
    /// RegisterAssemblyByConvention passes along.
    /// </summary>
    public class RecordingRegistrar : IConventionalDependencyRegistrar
    {
        public List<IConventionalRegistrationContext> Contexts { get; } = new List<IConventionalRegistrationContext>();

        public void RegisterAssembly(IConventionalRegistrationContext context)
        {
            Contexts.Add(context);
        }
    }

    [Fact]
    public void ConventionalRegistrarGetsTheAssemblyAndConfig()
    {
        var registrar = new RecordingRegistrar();
        IocManager.Instance.AddConventionalRegistrar(registrar);
        var assembly = typeof(IocTests).Assembly;
        var config = new ConventionalRegistrationConfig();
        config.Set("suffix", "Service");

        IocManager.Instance.RegisterAssemblyByConvention(assembly, config);
        // Without a config argument, the registrar still receives a context, with a config that
        // lacks "suffix".
        IocManager.Instance.RegisterAssemblyByConvention(assembly);

        // Both calls reach the registrar added above, in call order.
        Assert.Equal(2, registrar.Contexts.Count);
        var context = registrar.Contexts[0];
        Assert.Same(assembly, context.Assembly);
        Assert.Same(IocManager.Instance, context.IocManager);
        Assert.Equal("Service", context.Config.Get<string>("suffix"));
        // The second context has no "suffix", so Get falls back to the supplied default "none".
        Assert.Equal("none", registrar.Contexts[1].Config.Get("suffix", "none"));
        Assert.Equal(3, registrar.Contexts[1].Config.GetOrCreate("count", () => 3));
        // GetOrCreate stored 3 on the first call, so the second factory (4) is not used.
        Assert.Equal(3, registrar.Contexts[1].Config.GetOrCreate("count", () => 4));
    }
}
