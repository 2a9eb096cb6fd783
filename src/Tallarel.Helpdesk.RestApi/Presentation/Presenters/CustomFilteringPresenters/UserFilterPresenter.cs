/*
 * Turns any domain filter into its REST resource by dispatching on two levels. Present first
 * switches on FilterType.Subject to pick a group method, such as ticket, article or notification.
 * That method then switches on the enum for that subject and hands the filter to one dedicated
 * sub-presenter. The constructor builds all sub-presenters once, around the single filter type
 * presenter it receives, and they are reused for every call. An unrecognised subject or type ends
 * in NotSupportedException rather than a partial result. Adding a new filter kind needs a field, a
 * constructor line and a case in the matching group method.
 */
using System;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Articles;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Automations;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Notifications;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.TicketAssignments;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.TicketEvent;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes;
using Tallarel.Helpdesk.RestApi.Presentation.Presenters.CustomFilteringPresenters.FilterPresenters;
using Tallarel.Helpdesk.RestModels.Resources.CustomFiltering;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Filter = Tallarel.Helpdesk.DomainModel.CustomFiltering.Filter;
using TicketAssignmentCategoryFilter = Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.TicketAssignments.TicketAssignmentCategoryFilter;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CustomFilteringPresenters
{
    public class UserFilterPresenter : IPresenter<Filter, RestModels.Resources.CustomFiltering.Filter>
    {
        /// <summary>
        /// There is one presenter per concrete filter kind, 21 in all. Each is created in the
        /// constructor and kept for the life of this instance. The group methods below choose among
        /// them.
        /// </summary>
        private readonly AssigneeUserFilterPresenter _assigneeUserFilterPresenter;
        private readonly AutomationActionUserFilterPresenter _automationActionUserFilterPresenter;
        private readonly AutomationStatusUserFilterPresenter _automationStatusUserFilterPresenter;
        private readonly AutomationTriggerUserFilterPresenter _automationTriggerUserFilterPresenter;
        private readonly CategoryUserFilterPresenter _categoryUserFilterPresenter;
        private readonly DateUserFilterPresenter _dateUserFilterPresenter;
        private readonly NotificationDateUserFilterPresenter _notificationDateUserFilterPresenter;
        private readonly NotificationImportanceUserFilterPresenter _notificationImportanceUserFilterPresenter;
        private readonly NotificationSubjectUserFilterPresenter _notificationSubjectUserFilterPresenter;
        private readonly PriorityUserFilterPresenter _priorityUserFilterPresenter;
        private readonly StatusUserFilterPresenter _statusUserFilterPresenter;
        private readonly ApprovalDecisionFilterPresenter _approvalDecisionFilterPresenter;
        private readonly TicketAssignmentCategoryUserFilterPresenter _ticketAssignmentCategoryUserFilterPresenter;
        private readonly TicketAssignmentDepartmentUserFilterPresenter _ticketAssignmentDepartmentUserFilterPresenter;
        private readonly TicketAssignmentStatusUserFilterPresenter _ticketAssignmentStatusUserFilterPresenter;
        private readonly TicketAssignmentUserFilterPresenter _ticketAssignmentUserFilterPresenter;
        private readonly TicketEventDateFilterPresenters _ticketEventDateFilterPresenter;
        private readonly TicketEventInitiatorFilterPresenter _ticketEventInitiatorFilterPresenter;
        private readonly TicketEventTheEventFilterPresenter _ticketEventTheEventFilterPresenter;
        private readonly ArticleStatusUserFilterPresenter _articleStatusUserFilterPresenter;
        private readonly ArticleCategoryUserFilterPresenter _articleCategoryUserFilterPresenter;

        /// <summary>
        /// Every sub-presenter receives the same filterTypePresenter instance. No assignment reads
        /// another field, so the order of these lines does not matter.
        /// </summary>
        public UserFilterPresenter(IPresenter<Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterType, string> filterTypePresenter)
        {
            _assigneeUserFilterPresenter = new AssigneeUserFilterPresenter(filterTypePresenter);
            _statusUserFilterPresenter = new StatusUserFilterPresenter(filterTypePresenter);
            _approvalDecisionFilterPresenter = new ApprovalDecisionFilterPresenter(filterTypePresenter);
            _categoryUserFilterPresenter = new CategoryUserFilterPresenter(filterTypePresenter);
            _priorityUserFilterPresenter = new PriorityUserFilterPresenter(filterTypePresenter);
            _dateUserFilterPresenter = new DateUserFilterPresenter(filterTypePresenter);
            _articleStatusUserFilterPresenter = new ArticleStatusUserFilterPresenter(filterTypePresenter);
            _articleCategoryUserFilterPresenter = new ArticleCategoryUserFilterPresenter(filterTypePresenter);
            _ticketAssignmentCategoryUserFilterPresenter = new TicketAssignmentCategoryUserFilterPresenter(filterTypePresenter);
            _ticketAssignmentDepartmentUserFilterPresenter = new TicketAssignmentDepartmentUserFilterPresenter(filterTypePresenter);
            _ticketAssignmentStatusUserFilterPresenter = new TicketAssignmentStatusUserFilterPresenter(filterTypePresenter);
            _ticketAssignmentUserFilterPresenter = new TicketAssignmentUserFilterPresenter(filterTypePresenter);
            _ticketEventDateFilterPresenter = new TicketEventDateFilterPresenters(filterTypePresenter);
            _ticketEventInitiatorFilterPresenter = new TicketEventInitiatorFilterPresenter(filterTypePresenter);
            _ticketEventTheEventFilterPresenter = new TicketEventTheEventFilterPresenter(filterTypePresenter);
            _automationStatusUserFilterPresenter = new AutomationStatusUserFilterPresenter(filterTypePresenter);
            _automationTriggerUserFilterPresenter = new AutomationTriggerUserFilterPresenter(filterTypePresenter);
            _automationActionUserFilterPresenter = new AutomationActionUserFilterPresenter(filterTypePresenter);
            _notificationSubjectUserFilterPresenter = new NotificationSubjectUserFilterPresenter(filterTypePresenter);
            _notificationImportanceUserFilterPresenter = new NotificationImportanceUserFilterPresenter(filterTypePresenter);
            _notificationDateUserFilterPresenter = new NotificationDateUserFilterPresenter(filterTypePresenter);
        }

        /// <summary>
        /// The domain filter is passed down as the base type. Each leaf case downcasts it with `as`
        /// to the class its presenter expects. Example: Subject Notification with
        /// NotificationFilterType Importance goes to PresentNotificationFilter, then to the
        /// importance presenter, whose value is the ImportanceType name.
        /// </summary>
        public RestModels.Resources.CustomFiltering.Filter Present(Filter presentable)
        {
            // A null filter gives a null resource instead of an exception.
            if (presentable == null)
                return null;
            
            // Only Subject is read here; the per-subject type enums are read inside the group
            // methods.
            switch (presentable.FilterType.Subject)
            {
                case FilterSubject.Ticket:
                    return PresentTicketFilter(presentable);
                case FilterSubject.Article:
                    return PresentArticleFilter(presentable);
                case FilterSubject.TicketAssignment:
                    return PresentTicketAssignmentFilter(presentable);
                case FilterSubject.TicketEvent:
                    return PresentTicketEventFilter(presentable);
                case FilterSubject.Automation:
                    return PresentAutomationFilter(presentable);
                case FilterSubject.Notification:
                    return PresentNotificationFilter(presentable);
                // Any subject without a case lands here, and its value is put in the message. A
                // new FilterSubject member must get a case above.
                default:
                    throw new NotSupportedException("Filter subject not supported: " + presentable.FilterType.Subject);
            }
        }

        private RestModels.Resources.CustomFiltering.Filter PresentArticleFilter(Filter presentable)
        {
            // Only ArticleFilterType is read for article filters; the other type enums on
            // FilterType are ignored.
            switch (presentable.FilterType.ArticleFilterType)
            {
                case ArticleFilterType.Status:
                    // The presenter is chosen from the FilterType value, not the runtime class. If
                    // the object is not an ArticleStatusFilter, `as` yields null, and that null is
                    // what the presenter receives.
                    return _articleStatusUserFilterPresenter.Present(presentable as ArticleStatusFilter);
                case ArticleFilterType.Category:
                    return _articleCategoryUserFilterPresenter.Present(presentable as ArticleCategoryFilter);
                default:
                    throw new NotSupportedException("Filter type not supported: " + presentable.FilterType.ArticleFilterType);
            }
        }

        private RestModels.Resources.CustomFiltering.Filter PresentAutomationFilter(Filter presentable)
        {
            // AutomationFilterType selects among three presenters: status, trigger and action.
            switch (presentable.FilterType.AutomationFilterType)
            {
                case AutomationFilterType.Status:
                    // `as` gives null when the object's class differs from what the type enum
                    // says, and that null is passed on as is.
                    return _automationStatusUserFilterPresenter.Present(presentable as AutomationStatusFilter);
                case AutomationFilterType.Trigger:
                    return _automationTriggerUserFilterPresenter.Present(presentable as AutomationTriggerFilter);
                case AutomationFilterType.Action:
                    return _automationActionUserFilterPresenter.Present(presentable as AutomationActionFilter);
                default:
                    // An automation type with no case throws, with the type value in the message.
                    throw new NotSupportedException("Filter type not supported: " + presentable.FilterType.AutomationFilterType);
            }
        }

        private RestModels.Resources.CustomFiltering.Filter PresentNotificationFilter(Filter presentable)
        {
            // NotificationFilterType selects among the three notification presenters, which all
            // return a null label and an enum name as the value.
            switch (presentable.FilterType.NotificationFilterType)
            {
                case NotificationFilterType.Subject:
                    // The cast target must match the class the notification presenter was built
                    // for. On mismatch, `as` passes null rather than throwing.
                    return _notificationSubjectUserFilterPresenter.Present(presentable as NotificationSubjectFilter);
                case NotificationFilterType.Importance:
                    return _notificationImportanceUserFilterPresenter.Present(presentable as NotificationImportanceFilter);
                case NotificationFilterType.Date:
                    return _notificationDateUserFilterPresenter.Present(presentable as NotificationDateFilter);
                default:
                    // A notification type with no case throws NotSupportedException, with the type
                    // value in the message.
                    throw new NotSupportedException("Filter type not supported: " + presentable.FilterType.NotificationFilterType);
            }
        }

        /// <summary>
        /// The Enabled type is handled by the presenter for enabled-user filters, not by a
        /// presenter named after the Enabled filter.
        /// </summary>
        private RestModels.Resources.CustomFiltering.Filter PresentTicketAssignmentFilter(Filter presentable)
        {
            // TicketAssignmentFilterType picks one of four presenters. Any other value throws.
            switch (presentable.FilterType.TicketAssignmentFilterType)
            {
                case TicketAssignmentFilterType.Category:
                    return _ticketAssignmentCategoryUserFilterPresenter.Present(presentable as TicketAssignmentCategoryFilter);
                case TicketAssignmentFilterType.Department:
                    return _ticketAssignmentDepartmentUserFilterPresenter.Present(presentable as TicketAssignmentDepartmentFilter);
                case TicketAssignmentFilterType.Status:
                    return _ticketAssignmentStatusUserFilterPresenter.Present(presentable as TicketAssignmentStatusFilter);
                case TicketAssignmentFilterType.User:
                    // The User type is cast to TicketAssignmentEnabledUserFilter, so a filter
                    // object of any other class reaches the presenter as null.
                    return _ticketAssignmentUserFilterPresenter.Present(presentable as TicketAssignmentEnabledUserFilter);
                default:
                    throw new NotSupportedException("Filter type not supported: " + presentable.FilterType.TicketAssignmentFilterType);
            }
        }

        private RestModels.Resources.CustomFiltering.Filter PresentTicketEventFilter(Filter presentable)
        {
            // TicketEventFilterType picks among date, initiator and event type. Each cast targets
            // the matching TicketEvent filter class.
            switch (presentable.FilterType.TicketEventFilterType)
            {
                case TicketEventFilterType.Date:
                    return _ticketEventDateFilterPresenter.Present(presentable as TicketEventDateFilter);
                case TicketEventFilterType.Initiator:
                    return _ticketEventInitiatorFilterPresenter.Present(presentable as TicketEventInitiatorFilter);
                case TicketEventFilterType.EventType:
                    // The EventType case maps to the presenter and filter class named TheEvent.
                    return _ticketEventTheEventFilterPresenter.Present(presentable as TicketEventTheEventFilter);
                default:
                    throw new NotSupportedException("Filter type not supported: " + presentable.FilterType.TicketEventFilterType);
            }
        }

        private RestModels.Resources.CustomFiltering.Filter PresentTicketFilter(Filter presentable)
        {
            // Ticket filters have the most cases, six. Each pairs one TicketFilterType member with
            // one filter class and one presenter.
            switch (presentable.FilterType.TicketFilterType)
            {
                case TicketFilterType.Assignee:
                    // An Assignee filter is cast to TicketAssigneeFilter; a different runtime
                    // class reaches the presenter as null.
                    return _assigneeUserFilterPresenter.Present(presentable as TicketAssigneeFilter);
                case TicketFilterType.Status:
                    return _statusUserFilterPresenter.Present(presentable as TicketStatusFilter);
                case TicketFilterType.ApprovalDecision:
                    return _approvalDecisionFilterPresenter.Present(presentable as TicketApprovalDecisionFilter);
                case TicketFilterType.Priority:
                    return _priorityUserFilterPresenter.Present(presentable as TicketPriorityFilter);
                case TicketFilterType.Category:
                    return _categoryUserFilterPresenter.Present(presentable as TicketCategoryFilter);
                case TicketFilterType.Date:
                    // The Date case uses the ticket date presenter, separate from the notification
                    // and ticket event date presenters.
                    return _dateUserFilterPresenter.Present(presentable as TicketDateFilter);
                default:
                    throw new NotSupportedException("Filter type not supported: " + presentable.FilterType.TicketFilterType);
            }
        }
    }
}
