/*
 * Maps a ticket status to the watcher notification type for a status change, with one mapping for
 * changes made by a user and one for changes made by an automation. The Notify methods run the
 * matching mapping and invoke the callback only when a type comes back, so a change to New
 * triggers nothing. Both switches must list every TicketStatus member, because any unlisted value
 * throws NotImplementedException.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DomainModel.Notifications
{
    public static class NotificationTypeExtensions
    {
        /// <summary>
        /// action runs at most once and is skipped when the status maps to null.
        /// </summary>
        public static void NotifyByUser(this TicketStatus status, Action<NotificationType> action)
        {
            var nt = status.ToNotificationType_User();
            if (nt.HasValue)
            {
                action(nt.Value);
            }

            return;
        }

        public static void NotifyByAutomation(this TicketStatus status, Action<NotificationType> action)
        {
            var nt = status.ToNotificationType_Automation();
            if (nt.HasValue)
            {
                action(nt.Value);
            }

            return;
        }

        public static NotificationType? ToNotificationType_User(this TicketStatus status)
        {
            switch (status)
            {
                // New has no notification type; default here is a null NotificationType?.
                case TicketStatus.New: return default;
                case TicketStatus.Open: return NotificationType.StatusChangedOpenChangedByUser_Watcher;
                case TicketStatus.WaitingForResponse: return NotificationType.StatusChangedWaitingForResponseChangedByUser_Watcher;
                case TicketStatus.Suspended: return NotificationType.StatusChangedSuspendedChangedByUser_Watcher;
                case TicketStatus.Solved: return NotificationType.StatusChangedSolvedChangedByUser_Watcher;
                case TicketStatus.Closed: return NotificationType.StatusChangedClosedChangedByUser_Watcher;
                case TicketStatus.InApproval: return NotificationType.StatusChangedInApprovalChangedByUser_Watcher;
                // A status missing from this switch throws instead of being ignored, so a new
                // status needs a case here and in ToNotificationType_Automation.
                default: throw new NotImplementedException();
            }
        }

        public static NotificationType? ToNotificationType_Automation(this TicketStatus status)
        {
            switch (status)
            {
                // Mirrors ToNotificationType_User case for case, returning the ChangedByAutomation
                // variants.
                case TicketStatus.New: return default;
                case TicketStatus.Open: return NotificationType.StatusChangedOpenChangedByAutomation_Watcher;
                case TicketStatus.WaitingForResponse: return NotificationType.StatusChangedWaitingForResponseChangedByAutomation_Watcher;
                case TicketStatus.Suspended: return NotificationType.StatusChangedSuspendedChangedByAutomation_Watcher;
                case TicketStatus.Solved: return NotificationType.StatusChangedSolvedChangedByAutomation_Watcher;
                case TicketStatus.Closed: return NotificationType.StatusChangedClosedChangedByAutomation_Watcher;
                case TicketStatus.InApproval: return NotificationType.StatusChangedInApprovalChangedByAutomation_Watcher;
                default: throw new NotImplementedException();
            }
        }
    }
}
