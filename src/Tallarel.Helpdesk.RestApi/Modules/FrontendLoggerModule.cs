/*
 * Accepts log entries posted by the frontend and passes their JsonLog to the logging service,
 * answering 201 Created.
 */
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.Application;
using Nancy;
using Nancy.ModelBinding;

namespace Tallarel.Helpdesk.RestApi.Modules
{
    public class FrontendLoggerModule : NancyModule
    {
        public FrontendLoggerModule(FrontendLoggingApplicationService loggingApplicationService) : base("frontend-logger")
        {
            Post["/"] = _ =>
            {
                var newFrontendLog = this.Bind<NewFrontendLog>();

                // Passing the value as dynamic makes the Log overload be chosen at run time from
                // the actual JsonLog type.
                dynamic data = newFrontendLog.JsonLog;

                loggingApplicationService.Log(data);

                return HttpStatusCode.Created;
            };
        }
    }
}
