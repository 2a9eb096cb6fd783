/*
 * Settings for the VNC WebSocket proxy: timeouts in milliseconds, the limit on concurrent
 * handshakes, the route pattern, and the back-end URIs with the path markers that choose between
 * them.
 */
namespace Tallarel.nVision.Web.HttpHost
{
    public interface IVncConfig
    {
        int CloseTimeoutMS { get; }

        int ConnectTimeoutMS { get; }

        bool IsWSServerSupported { get; }

        int MaxPendingConnections { get; }

        string ProxyLocationRegex { get; }

        string ProxyURI { get; }

        string NVisionDotNetProxyURI { get; }

        string[] NVisionDotNetWsRequestUrlMarkers { get; }
    }
}
