/*
 * Groups the ticket, ticket comment, attachment, article and chat search services with a presenter
 * under the search route prefix, and is marked with the ConnectProMode attribute.
 */
using System.Web.Http;
using Tallarel.Helpdesk.Application.Search;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
    [RoutePrefix("search")]
    [ConnectProMode]
    public class SearchController : ApiController
    {
        private readonly IArticleSearchService _articleSearchService;
        private readonly IAttachmentSearchService _attachmentSearchService;
        private readonly IChatSearchService _chatSearchService;
        private readonly IPresenterFacade _presenter;
        private readonly ITicketCommentSearchService _ticketCommentSearchService;
        private readonly ITicketSearchService _ticketSearchService;

        /// <summary>
        /// Each argument is assigned to its matching read-only field with no checks or
        /// transformation; the presenter is the same facade type the reports controller uses to map
        /// domain objects to REST models.
        /// </summary>
        public SearchController(ITicketSearchService ticketSearchService,
            ITicketCommentSearchService ticketCommentSearchService,
            IAttachmentSearchService attachmentSearchService,
            IArticleSearchService articleSearchService, IChatSearchService chatSearchService,
            IPresenterFacade presenter)
        {
            _ticketSearchService = ticketSearchService;
            _ticketCommentSearchService = ticketCommentSearchService;
            _attachmentSearchService = attachmentSearchService;
            _articleSearchService = articleSearchService;
            _chatSearchService = chatSearchService;
            _presenter = presenter;
        }
    }
}
