/*
 * Settings for one HTTP host module: its name, REST path, Windsor container and WS server flag.
 * Only code in this assembly can set them.
 */
using Tallarel.nVision.Web.HttpHost;
using Castle.Windsor;

namespace Tallarel.nVision.Web
{
    internal class ModuleConfig : IModuleConfig
    {
        public IWindsorContainer Container { get; internal set; }

        public bool IsWSServerSupported { get; internal set; }

        public nVisionWebModule ModuleName { get; internal set; }

        public string RestApiPath { get; internal set; }
    }
}
