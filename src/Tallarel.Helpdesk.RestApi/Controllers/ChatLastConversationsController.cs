/*
 * Holds the dependencies for chat last-conversation endpoints, under the chat route with the
 * ConnectProMode attribute. These are the application service, the general presenter facade and a
 * typed presenter from the domain User to the REST User model, all set once in the constructor.
 */
using System.Web.Http;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.Application.Chat;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.Helpdesk.RestModels.Resources.Chat;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using NSwag.Annotations;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
    [RoutePrefix("chat")]
    [ConnectProMode]
    public class ChatLastConversationsController : ApiController
    {
        private readonly LastConversationApplicationService _lastConversationApplicationService;
        private readonly IPresenterFacade _presenter;
        /// <summary>
        /// Typed presenter for users, injected alongside the general facade.
        /// </summary>
        private readonly IPresenter<DomainModel.Users.User, User> _userPresenter;

        public ChatLastConversationsController(LastConversationApplicationService lastConversationApplicationService, IPresenterFacade presenter,
            IPresenter<DomainModel.Users.User, User> userPresenter)
        {
            _lastConversationApplicationService = lastConversationApplicationService;
            _presenter = presenter;
            _userPresenter = userPresenter;
        }        
    }
}
