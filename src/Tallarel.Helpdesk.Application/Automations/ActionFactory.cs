/*
 * Turns an incoming action description into a domain automation action. It parses the Type text
 * into TicketActionType and picks the matching concrete action class. Most cases read a string
 * Argument from NewAction, while the email case reads subject, recipients and content from a
 * NewEmailAction argument.
 */
using System;
using Tallarel.Conditionals;
using Tallarel.Helpdesk.Automations.Tickets.TicketActions;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Exceptions;
using Tallarel.Helpdesk.RestModels.New;
using Action = Tallarel.Helpdesk.DomainModel.Automations.Action;

namespace Tallarel.Helpdesk.Application.Automations
{
    public class ActionFactory : IActionFactory
    {
        public Action CreateAction(BaseNewAction newAction)
        {
            // This parse is case-sensitive, so an unknown or differently cased name throws
            // ArgumentException before any case runs.
            var actionType = (TicketActionType)Enum.Parse(typeof(TicketActionType), newAction.Type);
            switch (actionType)
            {
                case TicketActionType.SetStatus:
                    // Status text is parsed ignoring case, so "closed" and "Closed" give the same
                    // value, and New is refused with ArgumentException<Automation>.
                    var ticketStatus = (TicketStatus) Enum.Parse(typeof (TicketStatus), ((NewAction) newAction).Argument, true);
                    Require.IsFalse<ArgumentException<Automation>>(ticketStatus == TicketStatus.New, () => new ArgumentException<Automation>("Cannot add action \"set status to new\"."));
                    return new SetTicketStatusAction(ticketStatus);
                case TicketActionType.SetPriority:
                    // The cast throws InvalidCastException if the object is not a NewAction, and
                    // new Guid throws FormatException for malformed text.
                    return new SetTicketPriorityAction(new Guid(((NewAction) newAction).Argument));
                case TicketActionType.SetCategory:
                    return new SetTicketCategoryAction(new Guid(((NewAction) newAction).Argument));
                case TicketActionType.SetRelatedDevice:
                    return new SetTicketRelatedDeviceAction(((NewAction) newAction).Argument);
                case TicketActionType.ExtendSubject:
                    return new ExtendTicketSubjectAction(((NewAction) newAction).Argument);
                case TicketActionType.AddInternalComment:
                    return new AddInternalCommentToTicketAction(((NewAction) newAction).Argument);
                case (TicketActionType.SendEmailNotification):
                    // Each field is read through its own cast, so the object must be a
                    // NewEmailAction.
                    return new SendTicketEmailNotificationAction(((NewEmailAction)newAction).Argument.Subject,
                                                                                 ((NewEmailAction)newAction).Argument.ToAddresses,
                                                                                 ((NewEmailAction)newAction).Argument.Content);
                default:
                    // Reached when Type parses to a value with no case, for example a numeric
                    // string such as "99", which Enum.Parse accepts.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
