/*
 * Describes one mounted module: its Windsor container, REST API path, name, and whether it maps
 * the VNC WebSocket route.
 */
using Castle.Windsor;

namespace Tallarel.nVision.Web.HttpHost
{
    public interface IModuleConfig
    {
        IWindsorContainer Container { get; }

        bool IsWSServerSupported { get; }

        nVisionWebModule ModuleName { get;  }

        string RestApiPath { get; }
    }

    public enum nVisionWebModule
    {
        Helpdesk,
        BusinessView,
        Service,
        SecurityDashboard
    }
}
