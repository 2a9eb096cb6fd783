/*
 * Holds a time window and turns it into a LINQ expression that selects room events created inside
 * that window.
 */
using Tallarel.Helpdesk.DomainModel.Chat;
using System;

namespace Tallarel.Helpdesk.Chat.Rooms
{
    public class ChatUserMemberPeriod
    {
        public ChatUserMemberPeriod(DateTime from, DateTime to)
        {
            From = from;
            To = to;
        }

        public DateTime From
        {
            get;
            private set;
        }

        public DateTime To
        {
            get;
            private set;
        }

        public System.Linq.Expressions.Expression<Func<RoomEvent, bool>> ToExpression()
        {
            // Both bounds are inclusive, so an event created exactly at To still matches.
            return e => e.CreationDate >= From && e.CreationDate <= To;
        }
    }
}
