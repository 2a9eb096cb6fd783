/*
 * Builds the REST model for a change of a ticket's category. Base event fields come from
 * ToBaseRest. The old and new domain categories each go through the injected category presenter,
 * so both are shown with their category folder.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.RestModels.Resources.Categories;
using Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Category = Tallarel.Helpdesk.DomainModel.Category;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketsPresenters.TicketEventPresenters
{
    public class TicketCategoryChangedEventPresenter : IPresenter<TicketCategoryChangedEvent, TicketCategoryChangedEventRest>
    {
        private readonly IPresenter<Category, CategoryWithCategoryFolder> _categoryPresenter;

        public TicketCategoryChangedEventPresenter(IPresenter<Category, CategoryWithCategoryFolder> categoryPresenter)
        {
            _categoryPresenter = categoryPresenter;
        }

        public TicketCategoryChangedEventRest Present(TicketCategoryChangedEvent e)
        {
            var ticketCategoryChangedEventRest = e.ToBaseRest<TicketCategoryChangedEvent, TicketCategoryChangedEventRest>();
            // Old and new categories use the same presenter instance, so both sides of the change
            // have one shape.
            ticketCategoryChangedEventRest.OldCategory = _categoryPresenter.Present(e.OldCategory);
            ticketCategoryChangedEventRest.NewCategory = _categoryPresenter.Present(e.NewCategory);
            // ApprovalPathTemplate is filled from the event's NewSubject value, not from either
            // category.
            ticketCategoryChangedEventRest.ApprovalPathTemplate = e.NewSubject;

            return ticketCategoryChangedEventRest;
        }
    }
}
