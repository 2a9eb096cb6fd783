/*
 * Presents any notification as its REST form; Present calls the ToRest extension, and it is
 * virtual so a subclass can map more fields.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.NotificationsPresenters
{
    using Tallarel.Helpdesk.DomainModel.Notifications;

    public abstract class ANotificationPresenter<TPresentable, TDto> : IPresenter<TPresentable, TDto>
        where TPresentable : Notification
        where TDto : Helpdesk.RestModels.Resources.Notifications.Notification, new()
    {
        public virtual TDto Present(TPresentable presentable)
        {
            return presentable.ToRest<TPresentable, TDto>();
        }
    }
}
