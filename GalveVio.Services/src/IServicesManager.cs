/*
 * Takes a Unity container in SetUp and exposes network, message, log, localization and color
 * services.
 */
using GalveVio.Services.AppMessage;
using GalveVio.Services.LogService;
using GalveVio.Services.NetworkService;
using GalveVio.Services.Tools;
using Unity;

namespace GalveVio.Services
{
    /// <summary>
    /// TViewController sets the view type for app messages; TColors sets the color type.
    /// </summary>
    public interface IServicesManager<TViewController, TColors>
    {
        void SetUp(UnityContainer unityContainer);
        INetworkService NetworkService();
        IAppMessage<TViewController> AppMessage();
        ILogService LogService();
        ILocalize Localize();
        IColors<TColors> Colors();
    }
}
