/*
 * Selects the private messages exchanged between two users, in either direction.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Search.Filters.PrivateMessages
{
    public class UserPrivateMessagesFilter : IFilter<PrivateMessage>
    {
        private readonly int _interlocutorId;
        private readonly int _userId;

        public UserPrivateMessagesFilter(int userId, int interlocutorId)
        {
            _userId = userId;
            _interlocutorId = interlocutorId;
        }

        public Expression<Func<PrivateMessage, bool>> Filter
        {
            get
            {
                // && binds tighter than ||, so this reads as two sender and receiver pairs; for
                // user 5 and interlocutor 9 it keeps messages from 5 to 9 and from 9 to 5 only.
                return t => t.Receiver.Id == _userId && t.Sender.Id == _interlocutorId ||
                            t.Receiver.Id == _interlocutorId && t.Sender.Id == _userId;
            }
        }
    }
}
