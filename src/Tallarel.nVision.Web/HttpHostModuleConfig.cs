/*
 * Carries the list of module configurations handed to the HTTP host.
 */
using Tallarel.nVision.Web.HttpHost;
using System.Collections.Generic;

namespace Tallarel.nVision.Web
{
    internal class HttpHostModuleConfig : IHttpHostModulesConfig
    {   
        public IList<IModuleConfig> Modules { get; set; }
    }
}
