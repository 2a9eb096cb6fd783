/*
 * Presents a ticket category change made by a user as its REST resource. ToTicketRest builds the
 * ticket part, an injected category presenter converts the old and new categories, and the user
 * who made the change is added.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.NotificationsPresenters.Tickets
{
    using DomainModel;
    using RestModels.Resources.Categories;
    using DomainModel.Notifications.Tickets;
    using HelpDesk.Domain.Model.Users.Rest;

    public class TicketCategoryUpdatedByUserNotificationPresenter
        : IPresenter<TicketCategoryChangedByUserNotification, RestModels.Resources.Notifications.Tickets.TicketCategoryChangedByUserNotification>
    {
        /// <summary>
        /// This is injected through the constructor and used for both category values.
        /// </summary>
        private readonly IPresenter<DomainModel.Category, CategoryWithCategoryFolder> _categoryPresenter;

        public TicketCategoryUpdatedByUserNotificationPresenter(IPresenter<DomainModel.Category, CategoryWithCategoryFolder> categoryPresenter)
        {
            _categoryPresenter = categoryPresenter;
        }

        public RestModels.Resources.Notifications.Tickets.TicketCategoryChangedByUserNotification Present(TicketCategoryChangedByUserNotification categoryChangedByUserNotification)
        {
            var result = categoryChangedByUserNotification.ToTicketRest<RestModels.Resources.Notifications.Tickets.TicketCategoryChangedByUserNotification>();
            result.NewCategory = _categoryPresenter.Present(categoryChangedByUserNotification.TicketEvent.NewCategory);
            result.OldCategory = _categoryPresenter.Present(categoryChangedByUserNotification.TicketEvent.OldCategory);
            // Unlike the automation variant, this resource also names the originating user, in
            // plain rather than extended REST form.
            result.OriginUser = categoryChangedByUserNotification.OriginUser.ToRest();
            return result;
        }
    }
}
