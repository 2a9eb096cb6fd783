/*
 * Presents a ticket category change made by an automation as its REST resource. ToTicketRest
 * builds the ticket part, and an injected category presenter converts the old and new categories
 * taken from the ticket event.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.NotificationsPresenters.Tickets
{
    using DomainModel;
    using RestModels.Resources.Categories;
    using DomainModel.Notifications.Tickets;

    public class TicketCategoryUpdatedByAutomationNotificationPresenter
        : IPresenter<TicketCategoryChangedByAutomationNotification, RestModels.Resources.Notifications.Tickets.TicketCategoryChangedByAutomationNotification>
    {
        /// <summary>
        /// This is supplied by the constructor and called twice per Present, so it must be set
        /// before any presentation.
        /// </summary>
        private readonly IPresenter<DomainModel.Category, CategoryWithCategoryFolder> _categoryPresenter;

        public TicketCategoryUpdatedByAutomationNotificationPresenter(IPresenter<DomainModel.Category, CategoryWithCategoryFolder> categoryPresenter)
        {
            _categoryPresenter = categoryPresenter;
        }

        public RestModels.Resources.Notifications.Tickets.TicketCategoryChangedByAutomationNotification Present(TicketCategoryChangedByAutomationNotification categoryChangedByAutomationNotification)
        {
            var result = categoryChangedByAutomationNotification.ToTicketRest<RestModels.Resources.Notifications.Tickets.TicketCategoryChangedByAutomationNotification>();
            result.NewCategory = _categoryPresenter.Present(categoryChangedByAutomationNotification.TicketEvent.NewCategory);
            // No null check is made here; the category presenter receives TicketEvent.OldCategory
            // exactly as stored.
            result.OldCategory = _categoryPresenter.Present(categoryChangedByAutomationNotification.TicketEvent.OldCategory);

            return result;
        }
    }
}
