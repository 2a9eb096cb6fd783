/*
 * Reports product metadata read from the entry assembly's file version resource, plus whether the
 * automation runner uses the stock schedule. It has one GET action, and its only state is the
 * injected scheduler config.
 */
using System.Diagnostics;
using System.Net;
using System.Reflection;
using System.Web.Http;
using Tallarel.Helpdesk.Handlers.Jobs;
using Tallarel.Helpdesk.RestApi.Attributes;
using NSwag.Annotations;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
    [RoutePrefix("info")]
    [ConnectProMode]
    public class InfoController : ApiController
    {
        private readonly ISchedulerConfig _schedulerConfig;

        public InfoController(ISchedulerConfig schedulerConfig)
        {
            _schedulerConfig = schedulerConfig;
        }

        [HttpGet]
        [Route("")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(InfoModel))]
        public IHttpActionResult Get()
        {
            // The version fields come from the file of the process's entry assembly, which can
            // differ from the assembly this controller is compiled into.
            var fileVersionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location);

            return Ok(new InfoModel
                      {
                              company = fileVersionInfo.CompanyName,
                              copyright = fileVersionInfo.LegalCopyright,
                              productName = fileVersionInfo.ProductName,
                              productVersion = fileVersionInfo.ProductVersion,
                              automationRunner = _schedulerConfig.AutomationsRunnerCronExpression == "0 0 * * * ?" ? "default" : "custom",
                      });
        }
    }
}
