/*
 * Domain event for undoing a merge; it carries the user's id and MergedUserId.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Domain.Users.Events
{
    public class UserUnMergedEvent : UserDomainEvent
    {
        public int MergedUserId { get; private set; }

        protected UserUnMergedEvent() : base() { }

        public UserUnMergedEvent(int id, int mergedUserId) : base(id)
        {
            MergedUserId = mergedUserId;
        }
    }
}
