/*
 * Converts a domain metric condition into its REST form by switching on ConditionType to one typed
 * overload per condition kind. Each overload copies Id, ConditionType and Operator, then builds
 * Argument from the condition's values. Priorities, categories, users and user groups are handed
 * to the injected presenters, so the nested output depends on them. Source conditions carry a
 * single Value that is copied as is. Present is the entry point, but the typed overloads are also
 * public and can be called directly.
 */
using System;
using System.Linq;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;
using Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements;
using Tallarel.Helpdesk.RestModels.Resources.Users;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using MetricCondition = Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition.MetricCondition;
using SourceMetricCondition = Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition.SourceMetricCondition;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ServiceLevelAgreements
{
    public class MetricConditionPresenter : IPresenter<MetricCondition, MetricConditionRest>
    {
        /// <summary>
        /// These are the element presenters used to build Argument lists, and each overload uses
        /// one of them. The user and group presenters are shared between the requester and assignee
        /// kinds.
        /// </summary>
        private readonly IPresenter<Priority, Helpdesk.RestModels.Resources.Priorities.Priority> _priorityPresenter;
        private readonly IPresenter<Category, Helpdesk.RestModels.Resources.Categories.Category> _categoryPresenter;
        private readonly IPresenter<Helpdesk.DomainModel.Users.User, User> _userPresenter;
        private readonly IPresenter<Helpdesk.DomainModel.Users.UserGroup, UserGroup> _userGroupPresenter;

        public MetricConditionPresenter(
            IPresenter<Priority, Helpdesk.RestModels.Resources.Priorities.Priority> priorityPresenter, 
            IPresenter<Category, Helpdesk.RestModels.Resources.Categories.Category> categoryPresenter, 
            IPresenter<Helpdesk.DomainModel.Users.User, User> userPresenter,
            IPresenter<Helpdesk.DomainModel.Users.UserGroup, UserGroup> userGroupPresenter)
        {
            _priorityPresenter = priorityPresenter;
            _categoryPresenter = categoryPresenter;
            _userPresenter = userPresenter;
            _userGroupPresenter = userGroupPresenter;
        }

        public MetricConditionRest Present(MetricCondition presentable)
        {
            // Each case casts with as, so the static type picks the matching PresentRest overload
            // at compile time. The runtime object must be the subclass its ConditionType names: on
            // a mismatch the cast yields null, and the overload then throws NullReferenceException
            // on presentable.Id.
            switch (presentable.ConditionType)
            {
                case MetricConditionType.TicketSource:
                    return PresentRest(presentable as SourceMetricCondition);
                case MetricConditionType.TicketPriority:
                    return PresentRest(presentable as PriorityMetricCondition);
                case MetricConditionType.TicketCategory:
                    return PresentRest(presentable as CategoryMetricCondition);
                case MetricConditionType.TicketRequester:
                    return PresentRest(presentable as RequestorMetricCondition);
                case MetricConditionType.TicketAssignee:
                    return PresentRest(presentable as AssigneeMetricCondition);
                case MetricConditionType.TicketRequesterGroup:
                    return PresentRest(presentable as RequestorGroupMetricCondition);
                case MetricConditionType.TicketAssigneeGroup:
                    return PresentRest(presentable as AssigneeGroupMetricCondition);
                // Any ConditionType value not listed above ends here, including a newly added enum
                // member. A new condition kind therefore needs both a case here and an overload
                // below.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public PriorityMetricConditionRest PresentRest(PriorityMetricCondition presentable)
        {
            return new PriorityMetricConditionRest()
            {
                Id = presentable.Id,
                Type = presentable.ConditionType,
                Operator = presentable.Operator,
                Argument = presentable.Values.Select(p => _priorityPresenter.Present(p)).ToList()
             };
        }

        public RequestorMetricConditionRest PresentRest(RequestorMetricCondition presentable)
        {
            return new RequestorMetricConditionRest()
            {
                Id = presentable.Id,
                Type = presentable.ConditionType,
                Operator = presentable.Operator,
                Argument = presentable.Values.Select(user => _userPresenter.Present(user)).ToList()
            };
        }

        public RequestorGroupMetricConditionRest PresentRest(RequestorGroupMetricCondition presentable)
        {
            return new RequestorGroupMetricConditionRest()
            {
                Id = presentable.Id,
                Type = presentable.ConditionType,
                Operator = presentable.Operator,
                Argument = presentable.Values.Select(user => _userGroupPresenter.Present(user)).ToList()
            };
        }

        public SourceMetricConditionRest PresentRest(SourceMetricCondition presentable)
        {
            return new SourceMetricConditionRest()
            {
                Id = presentable.Id,
                Type = presentable.ConditionType,
                Operator = presentable.Operator,
                Argument = presentable.Value
             };
        }

        public AssigneeMetricConditionRest PresentRest(AssigneeMetricCondition presentable)
        {
            return new AssigneeMetricConditionRest()
            {
                Id = presentable.Id,
                Type = presentable.ConditionType,
                Operator = presentable.Operator,
                Argument = presentable.Values.Select(user => _userPresenter.Present(user).AsUserExtended()).ToList()
            };
        }

        public AssigneeGroupMetricConditionRest PresentRest(AssigneeGroupMetricCondition presentable)
        {
            return new AssigneeGroupMetricConditionRest()
            {
                Id = presentable.Id,
                Type = presentable.ConditionType,
                Operator = presentable.Operator,
                Argument = presentable.Values.Select(user => _userGroupPresenter.Present(user)).ToList()
            };
        }

        public CategoryMetricConditionRest PresentRest(CategoryMetricCondition presentable)
        {
            return new CategoryMetricConditionRest()
            {
                Id = presentable.Id,
                Type = presentable.ConditionType,
                Operator = presentable.Operator,
                Argument = presentable.Values.Select(cat => _categoryPresenter.Present(cat)).ToList()
            };
        }
    }
}
