/*
 * Defines an automation action that extends a ticket's subject with the given text, equal only to
 * another action with identical text.
 */
namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions
{
    public class ExtendTicketSubjectAction : AutomationAction
    {
        public ExtendTicketSubjectAction( string extendSubject )
        {
            ExtendSubject = extendSubject;
        }

        protected ExtendTicketSubjectAction()
        {
        }

        public override TicketActionType Type => TicketActionType.ExtendTicketSubject;

        public override bool Equals( AutomationAction other )
        {
            // String == is ordinal, so "Urgent" and "urgent" are different actions.
            return other is ExtendTicketSubjectAction e && e.ExtendSubject == ExtendSubject;
        }
    }
}
