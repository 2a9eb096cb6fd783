/*
 * Lists the web modules the host mounts, each with its own container.
 */
using System.Collections.Generic;

namespace Tallarel.nVision.Web.HttpHost
{
    public interface IHttpHostModulesConfig
    {
        IList<IModuleConfig> Modules { get; }
    }
}
