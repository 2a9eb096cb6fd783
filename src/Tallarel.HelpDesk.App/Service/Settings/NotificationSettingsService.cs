/*
 * Decides whether a notification may be sent and reads or writes per-group notification settings.
 * Settings are stored only as "ignore" rows, one per muted NotificationTypeGroup, so a group with
 * no row counts as active. A fixed map assigns each NotificationType to a group, and its key order
 * is the display order of groups. Reads query the ignore-settings set directly, and writes replace
 * the whole set.
 */
using Tallarel.Helpdesk.DomainModel.NotificationSettings;
using Tallarel.HelpDesk.Domain.Interface.Settings;
using Tallarel.HelpDesk.Domain.Model.Settings;
using Tallarel.Helpdesk.DomainModel.Notifications;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;

namespace Tallarel.HelpDesk.App.Service.Settings
{
    public class NotificationSettingsService : INotificationSettingsService
    {
        private readonly IIgnoreNotificationSettingsContext _ignoreNotificationSettingsContext;

        public NotificationSettingsService(IIgnoreNotificationSettingsContext ignoreNotificationContext)
        {
            _ignoreNotificationSettingsContext = ignoreNotificationContext;
        }

        /// <summary>
        /// Each type appears in at most one list, because GetGroup returns the first match. Key
        /// order drives the sort in GetNotificationSettings: StatusChangedSolved sits after
        /// DecisionChanged, not next to the other status groups.
        /// </summary>
        private readonly Dictionary<NotificationTypeGroup, List<NotificationType>> _groupsAndDefaultOrders = new Dictionary<NotificationTypeGroup, List<NotificationType>>() {
            {NotificationTypeGroup.TicketCreatedFromEmail, new List<NotificationType>() { NotificationType.TicketCreatedViaEmail_Creator } },
            {NotificationTypeGroup.AssigneeChanged, new List<NotificationType>() { NotificationType.TicketAutoAssigned_Assignee, NotificationType.TicketAutoAssigned_Watcher, NotificationType.TicketAssigneeSet_NewAssignee, NotificationType.TicketAssigneeSet_Watcher, NotificationType.TicketAssigneeChanged_NewAssignee, NotificationType.TicketAssigneeChanged_OldAssignee, NotificationType.TicketAssigneeChanged_Watcher, NotificationType.TicketAssigneeRemoved_RootAdmin, NotificationType.TicketAssigneeRemoved_OldAssignee, NotificationType.TicketAssigneeRemoved_Watcher } },
            {NotificationTypeGroup.RequesterChanged, new List<NotificationType>() { NotificationType.TicketRequesterChanged_NewRequester, NotificationType.TicketRequesterChanged_OldRequester, NotificationType.TicketRequesterChanged_Watcher } },
            {NotificationTypeGroup.PublicCommentAdded, new List<NotificationType>() { NotificationType.TicketPublicCommentAddedByUser_Requester, NotificationType.TicketPublicCommentAddedByUser_Watcher, NotificationType.TicketPublicCommentAddedByAutomation_Requester, NotificationType.TicketPublicCommentAddedByAutomation_Watcher } },
            {NotificationTypeGroup.InternalCommentAdded, new List<NotificationType>() { NotificationType.TicketInternalCommentAddedByUser_Requester, NotificationType.TicketInternalCommentAddedByUser_Watcher, NotificationType.TicketInternalCommentAddedByAutomation_Requester, NotificationType.TicketInternalCommentAddedByAutomation_Watcher } },
            {NotificationTypeGroup.WatcherListChanged, new List<NotificationType>() { NotificationType.WatcherAdded_NewWatcher, NotificationType.WatcherRemoved_OldWatcher } },
            {NotificationTypeGroup.AbsenceChanged, new List<NotificationType>() { NotificationType.AbsenceAdded_AbsentUser, NotificationType.AbsenceAdded_ReplacingUser, NotificationType.AbsenceRemoved_AbsentUser, NotificationType.AbsenceRemoved_ReplacingUser, NotificationType.AbsenceUpdated_AbsentUser, NotificationType.AbsenceUpdated_ReplacingUser, NotificationType.AbsenceUpdated_OldReplacingUser } },
            {NotificationTypeGroup.AbsencePeriodElapsed, new List<NotificationType>() { NotificationType.AbsenceStarted_AbsentUser, NotificationType.AbsenceStarted_ReplacingUser, NotificationType.AbsenceEnded_AbsentUser, NotificationType.AbsenceEnded_ReplacingUser } },
            {NotificationTypeGroup.ErrorOccurred, new List<NotificationType>() { NotificationType.ErrorMessageFromUnknownEmailAddress_RootAdmin, NotificationType.ErrorMessageFromEmailAddressMatchingMultipleUsers_RootAdmin, NotificationType.ErrorMessageFromDisabledOrNotActivatedUser_RootAdmin, NotificationType.ErrorCannotCreateTicketFromEmailMessage_Sender, NotificationType.AutomationActionFailed_RootAdmin } },
            {NotificationTypeGroup.StatusChangedOpen, new List<NotificationType>() { NotificationType.StatusChangedOpenChangedByUser_Watcher, NotificationType.StatusChangedOpenChangedByAutomation_Watcher } },
            {NotificationTypeGroup.StatusChangedInApproval, new List<NotificationType>() { NotificationType.StatusChangedInApprovalChangedByUser_Watcher, NotificationType.StatusChangedInApprovalChangedByAutomation_Watcher } },
            {NotificationTypeGroup.StatusChangedWaitingForResponse, new List<NotificationType>() { NotificationType.StatusChangedWaitingForResponseChangedByUser_Watcher, NotificationType.StatusChangedWaitingForResponseChangedByAutomation_Watcher } },
            {NotificationTypeGroup.StatusChangedSuspended, new List<NotificationType>() { NotificationType.StatusChangedSuspendedChangedByUser_Watcher, NotificationType.StatusChangedSuspendedChangedByAutomation_Watcher } },
            {NotificationTypeGroup.StatusChangedClosed, new List<NotificationType>() { NotificationType.StatusChangedClosedChangedByUser_Watcher, NotificationType.StatusChangedClosedChangedByAutomation_Watcher } },
            {NotificationTypeGroup.ApprovalNeeded, new List<NotificationType>() { NotificationType.TicketAwaitsYourApproval } },
            {NotificationTypeGroup.DecisionChanged, new List<NotificationType>() { NotificationType.TicketWasAccepted, NotificationType.TicketWasRejected, NotificationType.YourDecisionWasWithdrawn, NotificationType.YouWereRemovedFromTheApprovalList, NotificationType.YouWereRemovedFromTheApprovalListAndYourDecisionWasWithdrawn, NotificationType.TicketApprovalDecisionWasWithdrawn } },
            {NotificationTypeGroup.StatusChangedSolved, new List<NotificationType>() { NotificationType.StatusChangedSolvedChangedByUser_Watcher, NotificationType.StatusChangedSolvedChangedByAutomation_Watcher } },
            {NotificationTypeGroup.CategoryChanged, new List<NotificationType>() { NotificationType.CategoryChangedChangedByUser_Watcher, NotificationType.CategoryChangedChangedByAutomation_Watcher } },
            {NotificationTypeGroup.PriorityChanged, new List<NotificationType>() { NotificationType.PriorityChangedChangedByUser_Watcher, NotificationType.PriorityChangedChangedByAutomation_Watcher } },
            {NotificationTypeGroup.SubjectChanged, new List<NotificationType>() { NotificationType.SubjectChangedChangedByUser_Watcher, NotificationType.SubjectChangedChangedByAutomation_Watcher } },
        };

        public bool CanSendThisNotification(NotificationType nType)
        {
            var typeGroup = GetGroup(nType);

            // Types not mapped to any group have no setting and can always be sent.
            if (typeGroup == null)
            {
                return true;
            }

            var typeGroupValue = typeGroup.Value;

            // The Any query runs against the context on every call, so a newly saved ignore row
            // takes effect on the next check.
            return !_ignoreNotificationSettingsContext.IgnoreNotificationSettings.Any(x => x.TypeGroup == typeGroupValue);
        }

        public async Task<IList<NotificationSetting>> GetNotificationSettings()
        {
            var settings = await _ignoreNotificationSettingsContext.IgnoreNotificationSettings.ToArrayAsync();

            var allGroups = Enum.GetValues(typeof(NotificationTypeGroup)).Cast<NotificationTypeGroup>();
            // Groups with a stored ignore row are inactive (false). ToDictionary throws if two
            // stored rows share a TypeGroup.
            var hasActiveGroups = settings.ToDictionary(n => n.TypeGroup, n => false);
            // Every other enum value is active (true), including values that are absent from the
            // order map.
            var hasntActiveGroups = allGroups.Except(hasActiveGroups.Keys).ToDictionary(m => m, m => true);

            // The two key sets are disjoint, so Union drops nothing and each enum value yields
            // exactly one setting.
            List<NotificationSetting> unsortedSettings = hasActiveGroups.Union(hasntActiveGroups).Select(n => new NotificationSetting() { TypeGroup = n.Key, IsActive = n.Value }).ToList();

            var defaultOrderGroup = _groupsAndDefaultOrders.Keys.ToList();
            // The comparer subtracts positions in the map's key order. For example,
            // PriorityChanged (18) versus SubjectChanged (19) gives -1, so PriorityChanged comes
            // first. Enum values missing from the map get IndexOf -1 and sort ahead of all mapped
            // groups. OrderBy is stable, so such values keep their relative order.
            List<NotificationSetting> orderedSetting = unsortedSettings.OrderBy(n => n, Comparer<NotificationSetting>.Create((previous, next) => defaultOrderGroup.IndexOf(previous.TypeGroup) - defaultOrderGroup.IndexOf(next.TypeGroup))).ToList();

            return orderedSetting;
        }        

        public async Task SetNotificationSettings(IEnumerable<NotificationTypeGroup> ignoreNotificationSettings)
        {
            if (ignoreNotificationSettings == null)
            {
                throw new ArgumentNullException(nameof(ignoreNotificationSettings));
            }

            // The input is materialized once so it is enumerated only a single time. Duplicate
            // groups are not removed, so each one becomes its own row.
            var ignoreSettings = ignoreNotificationSettings.ToList();
            var readySettings = ignoreSettings.Select(t => new IgnoreNotificationSetting(t)).ToList();            

            // All existing rows are loaded and removed, so the new list fully replaces the old one
            // rather than merging with it. An empty input therefore makes every group active.
            var oldSettings = await _ignoreNotificationSettingsContext.IgnoreNotificationSettings.ToArrayAsync();
            _ignoreNotificationSettingsContext.IgnoreNotificationSettings.RemoveRange(oldSettings);

            // The method only stages the removals and additions on the set; it does not save the
            // context itself.
            _ignoreNotificationSettingsContext.IgnoreNotificationSettings.AddRange(readySettings);
        }

        public async Task SetNotificationSettings(IDictionary<NotificationTypeGroup, bool> settings)
        {
            if(settings == null)
            {
                throw new ArgumentNullException(nameof(settings));
            }
            // A true value means active, so only entries with false become ignore rows. Groups
            // left out of the dictionary also end up active, because the full set is replaced. For
            // example, {AssigneeChanged: false, PriorityChanged: true} stores a single
            // AssigneeChanged row.
            await SetNotificationSettings(settings.Where(x => !x.Value).Select(x => x.Key));
        }

        private NotificationTypeGroup? GetGroup(NotificationType nType)
        {
            // Flattens the map into (type, group) pairs and scans them linearly; this is
            // recomputed on each call.
            var allGroups = from g in _groupsAndDefaultOrders from v in g.Value select new { v, g = g.Key };

            var foundElement = allGroups.FirstOrDefault(g => g.v == nType);

            // The anonymous type is a reference type, so FirstOrDefault returns null when no list
            // contains nType.
            if (foundElement != null)
            {
                return foundElement.g;
            }

            return null;
        }
    }
}
