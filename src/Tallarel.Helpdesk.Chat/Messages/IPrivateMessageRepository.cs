using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.Chat.Messages
{
    /// <summary>
    /// Private messages between two users; every call needs chat to be enabled.
    /// </summary>
    public interface IPrivateMessageRepository : IReadingRepository<Guid, PrivateMessage>,
                                                 IReadingWithFiltersAndOrderingRepository<Guid, PrivateMessage>
    {
        void Add(PrivateMessage message);

        /// <summary>
        /// Newest first; no filters returns every message.
        /// </summary>
        IOrderedQueryable<PrivateMessage> Get(IEnumerable<IFilter<PrivateMessage>> filters = null);
    }
}
