/*
 * Declares a Web API controller under the diagnostics route prefix that defines no actions and
 * holds no state.
 */
using System.Net.Http;
using System.Web.Http;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.RestApi.Attributes;

namespace Tallarel.Helpdesk.RestApi.Controllers.Diagnostics
{
    [RoutePrefix("diagnostics")]
    public class DiagnosticsAppController : ApiController
    {
        public DiagnosticsAppController()
        {
        }
    }
}
