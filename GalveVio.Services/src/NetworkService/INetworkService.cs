using System;

namespace GalveVio.Services.NetworkService
{
    public interface INetworkService
    {
        NetworkStatus GetNetworkStatus();
        /// <summary>
        /// Raised on connectivity change; call GetNetworkStatus to read the new state.
        /// </summary>
        event EventHandler OnNetworkChanged;
    }

    public enum NetworkStatus
    {
        NotReachable,                   // la red no está disponible
        ReachableViaCarrierDataNetwork, // la red es alguna de operadora (5g, 4g, 3g, etc...)
        ReachableViaWiFiNetwork         // la red es wifi
    }
}
