/*
 * Turns domain notifications into REST resource objects by building the target DTO and copying
 * fields into it. ToRest copies the fields every notification shares, and ToTicketRest copies
 * those plus the ticket fields. Both methods return default on a null input, which is null because
 * the DTO types are classes.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.NotificationsPresenters
{
    using System;
    using Tallarel.Helpdesk.DomainModel.Notifications;
    using Tallarel.Helpdesk.DomainModel.Notifications.Tickets;
    using Tallarel.HelpDesk.Domain.Model.Users.Rest;

    public static class NotificationExtensions
    {
        /// <summary>
        /// The new() constraint lets the method build the DTO itself. The domain Id is turned into
        /// text with ToString, and the recipient is converted through its own ToRest extension.
        /// </summary>
        public static TDto ToRest<TPresentable, TDto>(this TPresentable presentable)
            where TPresentable : Notification
            where TDto : Helpdesk.RestModels.Resources.Notifications.Notification, new()
        {
            // A null input gives a null DTO instead of an exception from reading its members.
            if (presentable == null)
            {
                return default(TDto);
            }

            var restNotification = new TDto
            {
                Id = presentable.Id.ToString(),
                CreationDate = presentable.CreationDate,
                IsRead = presentable.IsRead,
                Type = presentable.Type,
                ImportanceType = presentable.ImportanceType,
                Recipient = presentable.Recipient.ToRest()
            };

            return restNotification;
        }

        /// <summary>
        /// The shared field copy is written out again here rather than calling ToRest. A field
        /// added to the shared mapping above must also be added here, or ticket notifications will
        /// leave it unset.
        /// </summary>
        public static T ToTicketRest<T>(this TicketNotification presentable)
            where T : Helpdesk.RestModels.Resources.Notifications.Tickets.TicketNotification, new()
        {
            if (presentable == null)
            {
                return default(T);
            }

            var restNotification = new T
            {
                Id = presentable.Id.ToString(),
                CreationDate = presentable.CreationDate,
                IsRead = presentable.IsRead,
                Type = presentable.Type,
                ImportanceType = presentable.ImportanceType,
                Recipient = presentable.Recipient.ToRest(),
                TicketSubject = presentable.TicketSubject,
                TicketDisplayId = presentable.TicketDisplayId,
                TicketDeleted = presentable.TicketDeleted
            };

            return restNotification;
        }
    }
}
