/*
 * Domain event linking a user to another user merged into it, identified by MergedUserId.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Domain.Users.Events
{
    public class UserMergedEvent : UserDomainEvent
    {
        public int MergedUserId { get; private set; }

        protected UserMergedEvent() : base() { }

        public UserMergedEvent(int id, int mergedUserId) : base(id)
        {
            MergedUserId = mergedUserId;
        }
    }
}
