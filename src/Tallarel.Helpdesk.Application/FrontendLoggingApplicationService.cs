namespace Tallarel.Helpdesk.Application
{
    using Tallarel.Core.App.Service.Utils.Log;

    using NLog;

    /// <summary>
    /// The frontend logging application service.
    /// </summary>
    public class FrontendLoggingApplicationService : Tallarel.Core.App.Service.Utils.Log.FrontendLoggingApplicationService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FrontendLoggingApplicationService"/> class.
        /// </summary>
        public FrontendLoggingApplicationService() : base(LogManager.GetLogger("FrontendHD"))
        {
        }
    }
}
