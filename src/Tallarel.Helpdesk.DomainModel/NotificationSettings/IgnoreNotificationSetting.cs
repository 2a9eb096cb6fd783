/*
 * Marks a notification type group as ignored. The constructor keeps a caller-given id; when id is
 * null it uses Guid.NewGuid() instead.
 */
using Tallarel.nVision.Web.DomainCore;
using System;

namespace Tallarel.Helpdesk.DomainModel.NotificationSettings
{
    public class IgnoreNotificationSetting : IEntity<Guid>
    {
        public IgnoreNotificationSetting(NotificationTypeGroup typeGrp, Guid? id = null)
        {
            Id = id ?? Guid.NewGuid();
            TypeGroup = typeGrp;
        }

        public IgnoreNotificationSetting()
        {
        }

        public Guid Id { get; set; }
        public NotificationTypeGroup TypeGroup { get; set; }
    }
}
