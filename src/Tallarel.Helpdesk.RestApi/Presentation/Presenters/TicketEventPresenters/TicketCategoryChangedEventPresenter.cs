/*
 * Presents a ticket category change by adding the new and old category names to the common event
 * fields. The names are copied from the event, so no category lookup is made.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.RestApi.Presentation.Attributes;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketEventPresenters
{
    [Presenter(typeof(TicketCategoryChangedEvent))]
    public class TicketCategoryChangedEventPresenter : ATicketEventPresenter<TicketCategoryChangedEvent, RestModels.Resources.TicketEvent.TicketCategoryChangedEvent>
    {
        public override RestModels.Resources.TicketEvent.TicketCategoryChangedEvent Present(TicketCategoryChangedEvent e)
        {
            // The base call fills the id, ticket, type, origin and date before the names are
            // added.
            var restTicketCategoryChangedEvent = base.Present(e);

            restTicketCategoryChangedEvent.NewCategoryName = e.NewCategoryName;
            restTicketCategoryChangedEvent.OldCategoryName = e.OldCategoryName;

            return restTicketCategoryChangedEvent;
        }
    }
}
