/*
 * Reads conversation statuses either page by page, with a nullable limit and an offset, or singly
 * by user and room. It also pages complaint rooms with their last event.
 */
using System;
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Chat.LastConversations;

namespace Tallarel.Helpdesk.Chat.LastConversations
{
    public interface ILastConversationRepository
    {
        IEnumerable<ConversationStatus> Get(int? limit, int offset);
        IEnumerable<ComplaintRoom> GetComplaintRoomsWithLastEvent(int? limit, int offset);
        ConversationStatus Get(int userId, Guid roomId);
    }
}
