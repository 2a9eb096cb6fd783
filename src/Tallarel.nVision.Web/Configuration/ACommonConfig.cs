/*
 * Adds an event bus wait timeout, parsed from the EventBus_WaitTimeout app setting, to the shared
 * HTTP host settings.
 */
using System.Configuration;

namespace Tallarel.nVision.Web.Configuration
{
    public abstract class ACommonConfig : ACommonHttpHostConfig
    {
        public int WaitTimeout => int.Parse(ConfigurationManager.AppSettings["EventBus_WaitTimeout"]);
    }
}
