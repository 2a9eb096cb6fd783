/*
 * Domain event asking for user activity data older than DeleteOlderThen to be removed, tagged with
 * the Origin of the request.
 */
using System;
using Tallarel.BusinessView.Domain.Model.EventBus;
using Tallarel.BusinessView.DomainModel;

namespace Tallarel.BusinessView.Productivity.DomainEvents
{
    public class UsersActivityDataDeleteRequest : IDomainEvent
    {
        public UsersActivityDataDeleteRequest(DateTime deleteOlderThen, Origin origin)
        {
            DeleteOlderThen = deleteOlderThen;
            Origin = origin;
        }

        public DateTime DeleteOlderThen { get; }

        public Origin Origin { get; }
    }
}
