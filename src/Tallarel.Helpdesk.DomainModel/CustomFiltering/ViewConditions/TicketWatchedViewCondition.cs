/*
 * Condition on the Watched subject, with no argument or operator; cloning only creates a new
 * instance, which gets a fresh Id.
 */
namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions
{
    public class TicketWatchedViewCondition : ViewCondition
    {
        public override Subject Subject => Subject.Watched;

        public override ViewCondition CloneWithNewId()
        {
            return new TicketWatchedViewCondition();
        }

        // ReSharper disable once EmptyConstructor
        public TicketWatchedViewCondition()
        {
        }
    }
}
