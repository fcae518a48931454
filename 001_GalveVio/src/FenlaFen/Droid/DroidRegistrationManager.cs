using GalveVio.Logic;
using GalveVio.Logic.Managers.NoticiasLoaderManager;
using GalveVio.Logic.Managers.RankingLoaderManager;
using GalveVio.Logic.Managers.VeladasLoaderManager;
using GalveVio.ServerConnection.Managers;
using GalveVio.Services.AppSettings;
using GalveVio.Services.Droid.AppSettings;
using GalveVio.Logic.Managers.VideosLoaderManager;
using Microsoft.Practices.Unity;

namespace FenlaFen.Droid
{
    /// <summary>
    /// Builds the app-wide container. Register must run before anything reads Container, or those
    /// lookups find no container.
    /// </summary>
    public static class DroidRegistrationManager
    {
        public static void Register()
        {
            var c = new Microsoft.Practices.Unity.UnityContainer();
            // The container is published first, so code that goes through Container sees every
            // registration made below.
            Container.SetUnityContainer(c);

            c.RegisterType<IAppSettings, AppSettings>(new Microsoft.Practices.Unity.ContainerControlledLifetimeManager());

            c.RegisterType<IConnectionManager, ConnectionManager>(new Microsoft.Practices.Unity.ContainerControlledLifetimeManager());
            // InjectionConstructor takes the already-resolved instance, so the connection manager
            // is created here, at registration, not when a loader is first resolved.
            c.RegisterType<INoticiasLoader, NoticiasLoader>(new Microsoft.Practices.Unity.ContainerControlledLifetimeManager(), new Microsoft.Practices.Unity.InjectionConstructor(c.Resolve<IConnectionManager>()));
            c.RegisterType<IVideosLoader, VideosLoader>(new Microsoft.Practices.Unity.ContainerControlledLifetimeManager(), new Microsoft.Practices.Unity.InjectionConstructor(c.Resolve<IConnectionManager>()));
            c.RegisterType<IRankingLoader, RankingLoader>(new Microsoft.Practices.Unity.ContainerControlledLifetimeManager(), new Microsoft.Practices.Unity.InjectionConstructor(c.Resolve<IConnectionManager>()));
            c.RegisterType<IVeladasLoader, VeladasLoader>(new Microsoft.Practices.Unity.ContainerControlledLifetimeManager(), new Microsoft.Practices.Unity.InjectionConstructor(c.Resolve<IConnectionManager>()));
        }
    }
}
