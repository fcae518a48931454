/*
 * Builds the app's Unity dependency-injection container, hands it to Container.SetUnityContainer,
 * and registers the settings service, a connection manager and four content loaders. Every
 * registration uses a container-controlled lifetime, so each interface resolves to one shared
 * instance. Each loader gets its connection manager through an injection constructor whose
 * argument is resolved while registering, so IConnectionManager must be registered before the
 * loaders.
 */
using GalveVio.Logic;
using GalveVio.Logic.Managers.NoticiasLoaderManager;
using GalveVio.Logic.Managers.RankingLoaderManager;
using GalveVio.Logic.Managers.VeladasLoaderManager;
using GalveVio.ServerConnection.Managers;
using GalveVio.Services.AppSettings;
using GalveVio.Services.Droid.AppSettings;
using GalveVio.Logic.Managers.VideosLoaderManager;
using Unity;

namespace FenlaFen.Droid
{
    public static class DroidRegistrationManager
    {
        public static void Register()
        {
            var container = new Unity.UnityContainer();
            Container.SetUnityContainer(container);

            container.RegisterType<IAppSettings, AppSettings>(new Unity.Lifetime.ContainerControlledLifetimeManager());

            container.RegisterType<IConnectionManager, ConnectionManager>(new Unity.Lifetime.ContainerControlledLifetimeManager());
            // Resolving IConnectionManager here creates and caches its singleton straight away, so
            // this loader and the three below are all built with that same instance rather than
            // one chosen when they are resolved.
            container.RegisterType<INoticiasLoader, NoticiasLoader>(new Unity.Lifetime.ContainerControlledLifetimeManager(), new Unity.Injection.InjectionConstructor(container.Resolve<IConnectionManager>()));
            container.RegisterType<IVideosLoader, VideosLoader>(new Unity.Lifetime.ContainerControlledLifetimeManager(), new Unity.Injection.InjectionConstructor(container.Resolve<IConnectionManager>()));
            container.RegisterType<IRankingLoader, RankingLoader>(new Unity.Lifetime.ContainerControlledLifetimeManager(), new Unity.Injection.InjectionConstructor(container.Resolve<IConnectionManager>()));
            container.RegisterType<IVeladasLoader, VeladasLoader>(new Unity.Lifetime.ContainerControlledLifetimeManager(), new Unity.Injection.InjectionConstructor(container.Resolve<IConnectionManager>()));
        }
    }
}
