/*
 * Query expression over room events that keeps only message events whose sender's Id equals the
 * user id given at construction.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Chat.Filters.RoomEventFilters
{
    /// <summary>
    /// Messages of a room sent by one user.
    /// </summary>
    public class MessageSentByUserFilter : IFilter<RoomEvent>
    {
        private readonly int _userId;

        public MessageSentByUserFilter(int userId)
        {
            _userId = userId;
        }

        /// <summary>
        /// Any other kind of room event fails the type test and never matches, whatever user it
        /// involves.
        /// </summary>
        public Expression<Func<RoomEvent, bool>> Filter =>
            e => e is MessageEvent && (e as MessageEvent).Sender.Id == _userId;
    }
}
