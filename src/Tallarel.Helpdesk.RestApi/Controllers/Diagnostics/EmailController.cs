/*
 * Serves one read-only diagnostics endpoint: a GET request asks the injected email database
 * context for its statistics and returns the result unchanged in a 200 response.
 */
using Tallarel.HelpDesk.Domain.Extensions.Utils.Email;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.Core.Domain;
using System.Data.Entity;
using System.Web.Http;

namespace Tallarel.Helpdesk.RestApi.Controllers.Diagnostics
{
    using Tallarel.Helpdesk.RestApi.Attributes;

    [ConnectProMode]
    [RoutePrefix("diagnostics/email")]
    public class EmailController : ApiController
    {
        private readonly IEmailDbContext _emailDbContext;

        public EmailController(IEmailDbContext emailDbContext)
        {
            _emailDbContext = emailDbContext;
        }

        /// <summary>
        /// The empty route combines with the prefix, so this action answers GET diagnostics/email
        /// itself and takes no parameters.
        /// </summary>
        [HttpGet]
        [Route("")]
        public IHttpActionResult GetStatistics()
        {
            EmailStatsModel emailStatsModel = _emailDbContext.GetEmailStats();

            return Ok(emailStatsModel);
        }
    }
}
