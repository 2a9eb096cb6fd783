/*
 * Builds a usage summary for one custom field id from three Entity Framework count queries over
 * two contexts: form items come from the custom field form context, ticket links from the ticket
 * context. Each count is translated to a database query and runs when awaited, so no rows are
 * loaded into memory.
 */
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.Core.App;
using Tallarel.Helpdesk.CustomFieldForm.Context;
using Tallarel.Helpdesk.CustomFieldForm.Queries;
using Tallarel.Helpdesk.RestModels.Resources.CustomFields;
using Tallarel.Helpdesk.Tickets;

namespace Tallarel.HelpDesk.CQHandle.Query.CustomFieldForms
{
    /// <summary>
    /// Counts where one custom field is in use: form items whose field is not deleted, and tickets
    /// that are not deleted, split by whether they are finished.
    /// </summary>
    public sealed class GetCustomFieldUsageByIdQueryHandler			: BaseHandler,
                                                                      IQueryHandler<GetCustomFieldUsageByIdQuery, CustomFieldUsage>
    {
        private readonly ICustomFieldFormContext _customFieldFormContext;
        private readonly ITicketContext _ticketContext;

        public GetCustomFieldUsageByIdQueryHandler(ICustomFieldFormContext customFieldFormContext,
                                                   ITicketContext ticketContext)
        {
            _customFieldFormContext = customFieldFormContext;
            _ticketContext   = ticketContext;
        }

        public async Task<CustomFieldUsage> HandleQuery(GetCustomFieldUsageByIdQuery query)
        {
            // The counts are awaited one after another, never at once. Ticket counts tally link
            // rows in TicketCustomFields, and any status other than Closed counts as unclosed. For
            // example, a field on three live tickets, one of them Closed, gives UnclosedTickets 2
            // and ClosedTickets 1; deleted tickets appear in neither count.
            return new CustomFieldUsage
                   {
                       CustomFiledForms = await _customFieldFormContext.CustomFieldFormItems
                                                                       .CountAsync(x => x.CustomFieldId == query.Id && x.CustomField.IsDeleted == false),
                       UnclosedTickets = await _ticketContext.TicketCustomFields
                                                             .Where(x => x.Ticket.Status != Tallarel.Helpdesk.DomainModel.Tickets.TicketStatus.Closed && x.Ticket.Deleted == false)
                                                             .CountAsync(x => x.CustomFieldId == query.Id),
                       ClosedTickets = await _ticketContext.TicketCustomFields
                                                           .Where(x => x.Ticket.Status == Tallarel.Helpdesk.DomainModel.Tickets.TicketStatus.Closed && x.Ticket.Deleted == false)
                                                           .CountAsync(x => x.CustomFieldId == query.Id)
                   };
        }
    }
}
