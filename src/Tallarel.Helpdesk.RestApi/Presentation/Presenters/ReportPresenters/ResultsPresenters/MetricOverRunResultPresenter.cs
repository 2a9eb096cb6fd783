/*
 * Expands each item of a metric overrun result from raw ids into resources for its category,
 * priority, optional assignee and requester, and ticket. Category and priority Guids are resolved
 * with Single over repositories that include deleted rows. Users are fetched one by one through
 * GetWithDeleted. The ticket Guid in Identifier is resolved last, because Identifier is then
 * overwritten with the ticket's display id. The result is serialized with an explicit date format.
 */
using System;
using System.Linq;
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Priorities;
using Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricOverRunReport;
using Tallarel.Helpdesk.RestModels.Resources.Categories;
using Tallarel.Helpdesk.RestModels.Resources.Priorities;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using CoreCategory = Tallarel.Helpdesk.DomainModel.Category;
using CorePriority = Tallarel.Helpdesk.DomainModel.Priority;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ReportPresenters.ResultsPresenters
{
    public class MetricOverRunResultPresenter : IReportResultPresenter
    {
        private readonly IPresenter<CoreCategory, Category> _categoryPresenter;
        private readonly ICategoryRepositoryWithDeleted _categoryRepository;
        private readonly IJsonObjectSerializer _jsonObjectSerializer;
        private readonly IPresenter<CorePriority, Priority> _priorityPresenter;
        private readonly IPriorityRepositoryWithDeleted _priorityRepository;
        private readonly ITicketRepositoryWithDeleted _ticketRepository;
        private readonly IUserService _userService;

        public MetricOverRunResultPresenter(
            IJsonObjectSerializer jsonObjectSerializer,
            IPresenter<CoreCategory, Category> categoryPresenter,
            IPresenter<CorePriority, Priority> priorityPresenter,
            ICategoryRepositoryWithDeleted categoryRepository,
            IPriorityRepositoryWithDeleted priorityRepository,
            ITicketRepositoryWithDeleted ticketRepository,
            IUserService userService)
        {
            _jsonObjectSerializer = jsonObjectSerializer;
            _categoryPresenter = categoryPresenter;
            _priorityPresenter = priorityPresenter;
            _categoryRepository = categoryRepository;
            _priorityRepository = priorityRepository;
            _ticketRepository = ticketRepository;
            _userService = userService;
        }

        public string Present(string resultJson)
        {
            var result = _jsonObjectSerializer.Deserialize<MetricOverRunResult>(resultJson);

            foreach (var item in result.Items)
            {
                // Category and Priority arrive as raw ids and are replaced in place, so each item
                // is read and then overwritten property by property.
                var categoryId = ConvertToGuid(item.Category);
                // Single throws if no category, or more than one, has this id. An unknown or
                // duplicated id therefore fails the whole report instead of yielding null.
                var category = _categoryRepository.GetAllWithDeleted().Single(c => c.Id == categoryId);
                item.Category = _categoryPresenter.Present(category);

                var priorityId = ConvertToGuid(item.Priority);
                // Same rule as for categories: exactly one priority, deleted or not, must match,
                // or Single throws.
                var priority = _priorityRepository.GetAllWithDeleted().Single(p => p.Id == priorityId);
                item.Priority = _priorityPresenter.Present(priority);

                // Assignee is optional; a null id leaves it null, while a present id is parsed and
                // must resolve through GetWithDeleted.
                if (item.Assignee != null)
                {
                    var userId = ConvertToInt(item.Assignee);
                    var assignee = _userService.GetWithDeleted(userId);
                    // The assignee gets the extended user shape, unlike the requester below.
                    item.Assignee = assignee.ToRest().AsUserExtended();
                }

                // Requester is optional too, but is converted with ToRest only, without
                // AsUserExtended.
                if (item.Requester != null)
                {
                    var userId = ConvertToInt(item.Requester);
                    var requester = _userService.GetWithDeleted(userId);
                    item.Requester = requester.ToRest();
                }

                // Identifier still holds the ticket Guid here; it must be read before the
                // assignment further down replaces it.
                var ticketId = ConvertToGuid(item.Identifier);
                // The ticket is fetched from the repository that includes deleted tickets, so
                // overrun items for deleted tickets still get a subject, and the Deleted flag
                // tells them apart.
                var ticket = _ticketRepository.Get(ticketId);

                // An anonymous object carries just Subject and Deleted, so other ticket fields are
                // not serialized.
                item.Ticket = new
                {
                    ticket.Subject,
                    Deleted = ticket.Deleted
                };

                // The Guid is replaced by an object holding only DisplayId, so the output shows
                // the display id instead of the internal key.
                item.Identifier = new
                {
                    ticket.DisplayId
                };
            }

            // Only this presenter sets a date format before serializing; the others here use the
            // serializer's default.
            return _jsonObjectSerializer
                .WithDateFormat("yyyy-MM-ddTHH:mm:ssZ")
                .SerializeClean(result);
        }

        /// <summary>
        /// Goes through ToString, so the value must print as a Guid. Null or malformed text throws.
        /// </summary>
        private Guid ConvertToGuid(object identifier)
        {
            return new Guid(identifier.ToString());
        }

        /// <summary>
        /// Text that is not an integer throws FormatException, and null throws at ToString.
        /// </summary>
        private int ConvertToInt(object identifier)
        {
            return int.Parse(identifier.ToString());
        }
    }
}
