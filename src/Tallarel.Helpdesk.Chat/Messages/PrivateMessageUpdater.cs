/*
 * Describes a partial update to a private message identified by its Guid id, where the read flag
 * is the only property that can change.
 */
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.PropertyUpdater;
using System;

namespace Tallarel.Helpdesk.Chat.Messages
{
    public class PrivateMessageUpdater : IEntityUpdater<Guid, PrivateMessage>
    {
        public Guid Id { get; set; }

        public PropertyUpdater<bool> IsRead { get; set; }
    }
}
