/*
 * Logs frontend messages through the shared base service, using an NLog logger named "FrontendBV".
 */
using Tallarel.Core.App.Service.Utils.Log;
using NLog;

namespace Tallarel.BusinessView.Application
{
    public class FrontendLoggingApplicationService : Tallarel.Core.App.Service.Utils.Log.FrontendLoggingApplicationService
    {
        public FrontendLoggingApplicationService() : base(LogManager.GetLogger("FrontendBV")){}
    }
}
