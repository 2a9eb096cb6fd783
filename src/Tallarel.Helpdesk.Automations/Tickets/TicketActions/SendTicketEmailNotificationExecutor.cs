/*
 * Gathers the recipients of an automation's email action on a ticket (requester, assignee and the
 * assignee's replacement, fixed addresses and selected users), then triggers one send-email event
 * on the event bus. Requester problems throw before anything is sent. Problems with the assignee
 * or selected users are collected and thrown together after the event. The all-ticket converter
 * given to the base class lets this run on closed tickets as well.
 */
using System;
using System.Linq;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.DomainModel.Automations;
using System.Collections.Generic;
using Tallarel.Helpdesk.Automations.DomainEvents;
using Tallarel.Helpdesk.Automations.AutomationExceptions;
using Tallarel.Helpdesk.Automations.Tickets.TicketActions.TargetConverters;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketActions
{
    public class SendTicketEmailNotificationExecutor<T> : BaseTicketExecutor<T, SendTicketEmailNotificationAction>
        where T : IEntity<Guid>
    {
        private readonly IEventBus _eventBus;
        private readonly IUserService _userService;
        private readonly IOriginContext _originContext;

        public SendTicketEmailNotificationExecutor(
            IEventBus eventBus,
            IOriginContext originContext,
            IUserService userService,
            ITargetConverter<T, Ticket> targetConverter)
            : base(new ToAllTicketConverter<T>(targetConverter))
        {
            _eventBus = eventBus;
            _originContext = originContext;
            _userService = userService;
        }

        protected override AutomationActionRun Execute(SendTicketEmailNotificationAction ticketAction, Ticket ticket)
        {
            var errors = new List<AutomationRunError>();
            // Sources can share an address, so duplicates are kept here and removed once when the
            // event is built; a requester who is also the assignee gets one email.
            var emailsToSend = new List<string>();

            // A deleted, inactive or email-less requester aborts the run at once, before any email
            // is triggered.
            if (ticketAction.ToRequester && ticket.Requester != null)
            {
                if (ticket.Requester.Deleted || !ticket.Requester.Activated)
                {
                    throw new AutomationRunException(new UserDeletedAutomationRunError(ticket.Requester.Id));
                }
                
                if (string.IsNullOrEmpty(ticket.Requester.Email))
                {
                    throw new AutomationRunException(new MissingEmailAutomationRunError(ticket.Requester.Id));
                }
                   
                emailsToSend.Add(ticket.Requester.Email);
            }

            if (ticketAction.ToAssignee && ticket.Assignee != null)
            {
                var usersToSend = new List<User>();
                // The assignee stays a recipient during an absence, and the replacement is added
                // alongside rather than instead.
                usersToSend.Add(ticket.Assignee);
                
                if (ticket.Assignee.OngoingAbsence != null)
                {
                    var replacement = ticket.Assignee.OngoingAbsence.ReplacementUser;
                    
                    // Follows replacements until one has no ongoing absence: A absent for B, B
                    // absent for C, gives recipients A and C.
                    while (replacement.OngoingAbsence != null)
                    {
                        replacement = replacement.OngoingAbsence.ReplacementUser;
                    }
                    
                    usersToSend.Add(replacement);
                }
                
                foreach (var user in usersToSend)
                {
                    // Unlike the selected-users loop below, there is no continue here, so a
                    // deleted user who also lacks an email records two errors.
                    if (user.Deleted || !user.Activated)
                    {
                        errors.Add(new UserDeletedAutomationRunError(user.Id));
                    }
       
                    if (string.IsNullOrEmpty(user.Email))
                    {
                        errors.Add(new MissingEmailAutomationRunError(user.Id));
                    }
                }
                
                // Only users who passed both checks above contribute an address; the errors alone
                // report the rest.
                emailsToSend.AddRange(usersToSend
                    .Where(u => !u.Deleted && u.Activated && !string.IsNullOrEmpty(u.Email))
                    .Select(u => u.Email).Distinct());
            }

            if (ticketAction.Addresses.Any())
            {
                // Fixed addresses go in as given, with no user lookup or checks.
                emailsToSend.AddRange(ticketAction.Addresses);
            }

            if (ticketAction.UserIds.Any())
            {
                // Deleted users are included in the query so they can be reported as errors. An ID
                // with no matching user yields neither an address nor an error.
                var users = _userService
                    .GetUsersWithDeleted()
                    .Where(u => ticketAction.UserIds.Contains(u.Id))
                    .ToList();

                var usersToSend = new List<User>();
                // Selected users who are deleted, inactive or lack an email are recorded as errors
                // and skipped.
                foreach (var u in users)
                {
                    if (u.Deleted || !u.Activated)
                    {
                        errors.Add(new UserDeletedAutomationRunError(u.Id));
                        continue;
                    }       

                    if (string.IsNullOrEmpty(u.Email))
                    {
                        errors.Add(new MissingEmailAutomationRunError(u.Id));
                        continue;
                    }
                    
                    usersToSend.Add(u);
                }

                emailsToSend.AddRange(usersToSend.Select(u => u.Email).Distinct());
            }

            // The email is triggered before collected errors are thrown, so valid recipients are
            // still notified when the run then fails.
            _eventBus.Trigger(new AutomationActionSendEmailWithFooter(
                emailsToSend.Distinct(),
                ticketAction.EmailSubject,
                ticketAction.Content,
                ticketAction.Automation.Id,
                ticket.Id));

            // Every problem gathered above is reported together in one exception.
            if (errors.Any())
            {
                // Reached only after the email event has been triggered, so the run fails even
                // though some recipients were notified.
                throw new AutomationRunException(errors.ToArray());
            }

            // No ticket event is recorded for an email, so the run carries null.
            return new AutomationActionRun(true, ticketAction, null);
        }
    }
}
