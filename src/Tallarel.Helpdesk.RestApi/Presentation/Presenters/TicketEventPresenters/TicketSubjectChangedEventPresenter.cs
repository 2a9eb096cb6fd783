/*
 * Presents a subject change by copying the old and new subject text onto the REST event the base
 * presenter builds. Both values come straight from the event, with no lookup of the ticket's
 * current subject.
 */
using DomainTicketSubjectChangedEvent = Tallarel.Helpdesk.DomainModel.TicketEvents.TicketSubjectChangedEvent;
using RestTicketSubjectChangedEvent = Tallarel.Helpdesk.RestModels.Resources.TicketEvent.TicketSubjectChangedEvent;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketEventPresenters
{
    public class TicketSubjectChangedEventPresenter : ATicketEventPresenter<DomainTicketSubjectChangedEvent, RestTicketSubjectChangedEvent>
    {
        public override RestTicketSubjectChangedEvent Present(DomainTicketSubjectChangedEvent e)
        {
            RestTicketSubjectChangedEvent presentable = base.Present(e);
            presentable.NewSubject = e.NewSubject;
            presentable.OldSubject = e.OldSubject;
            return presentable;
        }
    }
}
