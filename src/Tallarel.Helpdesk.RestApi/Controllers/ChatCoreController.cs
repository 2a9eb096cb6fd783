/*
 * Reports whether chat is available and refreshes a chat session, under the chat route and the
 * ConnectProMode attribute. IsEnabled combines the ChatIsEnabled flag of the injected modules
 * config with the mode from GetChatMode into one EnableStateModel, answered with 200 Ok.
 * UpdateSession does its work only through its authorization attribute and answers 204.
 */
using System.Net;
using System.Web.Http;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Core.Domain.Model.Utils.Settings;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.Helpdesk.RestApi.Models.Chat;
using Tallarel.Helpdesk.Tickets;
using NSwag.Annotations;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
    [RoutePrefix("chat")]
    [ConnectProMode]
    public class ChatCoreController : ApiController
    {
        /// <summary>
        /// Only ChatIsEnabled is read from this config.
        /// </summary>
        private readonly IActiveModulesConfig _chatConfig;
        
        public ChatCoreController(
            IActiveModulesConfig chatConfig)
        {
            _chatConfig = chatConfig;
        }

        [HttpGet]
        [Route("is-enabled")]
        [SwaggerResponse(HttpStatusCode.NoContent, typeof(EnableStateModel))]
        public IHttpActionResult IsEnabled()
        {            
            // The mode comes from the controller via GetChatMode, not from the injected config.
            return Ok(new EnableStateModel()
            {
                IsEnabled = _chatConfig.ChatIsEnabled,
                ChatMode = this.GetChatMode()
            });
        }

        [HttpPost]
        [Route("session-update")]
        [TallarelChatAuthorize(false, false, false)]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        public IHttpActionResult UpdateSession()
        {
            // The body is empty on purpose: passing TallarelChatAuthorize is the whole effect, and
            // the call exists only to refresh the chat session.
            return StatusCode(HttpStatusCode.NoContent);
        }
    }
}
