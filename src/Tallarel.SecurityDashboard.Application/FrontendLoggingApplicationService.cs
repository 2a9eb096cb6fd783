/*
 * Binds the shared frontend logging service to one fixed NLog logger.
 */
using NLog;

namespace Tallarel.SecurityDashboard.Application
{
    public class FrontendLoggingApplicationService : global::Tallarel.Core.App.Service.Utils.Log.FrontendLoggingApplicationService
    {
        /// <summary>
        /// NLog rules match logger names, so FrontendSD picks the targets.
        /// </summary>
        public FrontendLoggingApplicationService() : base(LogManager.GetLogger("FrontendSD"))
        {
        }
    }
}
