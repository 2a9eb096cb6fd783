/*
 * Turns an incoming metric request model into a domain Metric, rejecting input that breaks the
 * configured rules. Convert checks the optional subscriber email and the time limit range, and
 * builds the working week only when working hours are used. It then routes each condition through
 * ConvertCondition, which picks a typed Convert overload by the condition's Type. The lookup
 * overloads resolve the submitted identifiers against the priority, category, user or user group
 * sources and fail when any identifier has no match. The all-condition validator then checks the
 * converted conditions together before the Metric is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Priorities;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.ServiceLevelAgreements.Configuration;
using Tallarel.Helpdesk.Users;
using Tallarel.Helpdesk.Users.Groups;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.RestModelConverters.ServiceLevelAgreements
{
    public class MetricConverter :
        IRestModelConverter<NewMetric, Metric>
    {
        /// <summary>
        /// Judges the converted condition list as a whole, after each condition has been resolved
        /// on its own.
        /// </summary>
        private readonly IMetricAllConditionValidator _allConditionValidator;
        /// <summary>
        /// Supplies the inclusive minimum and maximum for a metric's time limit.
        /// </summary>
        private readonly IServiceLevelAgreementConfig _config;
        private readonly IRestModelConverter<NewWeek, Week> _weekConverter;
        private readonly ICategoryRepository _categoryRepository;
        private readonly IPriorityRepository _priorityRepository;
        private readonly IUserService _userService;
        private readonly ILocalUserGroupRepository _localUserGroupRepository;

        public MetricConverter(
            IRestModelConverter<NewWeek, Week> weekConverter,
            IServiceLevelAgreementConfig config,
            IMetricAllConditionValidator allConditionValidator,
            ICategoryRepository categoryRepository,
            IPriorityRepository priorityRepository,
            IUserService userService,
            ILocalUserGroupRepository localUserGroupRepository)
        {
            _weekConverter = weekConverter;
            _config = config;
            _allConditionValidator = allConditionValidator;
            _categoryRepository = categoryRepository;
            _priorityRepository = priorityRepository;
            _userService = userService;
            _localUserGroupRepository = localUserGroupRepository;
        }

        public Metric Convert(NewMetric restModel)
        {
            // An empty or null email means no subscriber, so the format check runs only when a
            // value is present.
            if (!string.IsNullOrEmpty(restModel.SubscriberEmail))
                Require.IsEmail(restModel.SubscriberEmail, () => new nVision.Web.Exceptions.ArgumentException<NewMetric>("MetricId subscriber email is not corect format"));

            // Both bounds are inclusive: a time limit equal to MinMetricTimeLimit or
            // MaxMetricTimeLimit passes, and one unit outside either bound fails.
            Require.IsTrue(restModel.TimeLimit <= _config.MaxMetricTimeLimit && restModel.TimeLimit >= _config.MinMetricTimeLimit, () => new nVision.Web.Exceptions.ArgumentException<int>("MetricId time limit must be between 30 minutes and 31 days"));

            // When working hours are off, the request's Week is not read at all and a default Week
            // is stored instead.
            var week = restModel.UseWorkingHours ? _weekConverter.Convert(restModel.Week) : new Week();

            // A missing condition list becomes an empty one, so the validator and the Metric
            // always receive a list.
            var conditions =
                restModel.Conditions != null
                    ? restModel.Conditions.Select(ConvertCondition).ToList()
                    : new List<MetricCondition>();


            // Runs only after every condition has been converted, so lookup failures such as an
            // unknown category surface before this combined check.
            Require.IsTrue(_allConditionValidator.AreConditionsValid(conditions), () => new nVision.Web.Exceptions.ArgumentException<NewMetricCondition>("There should only one condition of given type and operator"));

            var subscriberEmail = restModel.SubscriberEmail;

            return new Metric(restModel.TimeLimit, restModel.TimeResolveType, restModel.UseFreeWorkDays, restModel.UseWorkingHours, week, conditions, subscriberEmail);
        }

        public MetricCondition ConvertCondition(NewMetricCondition restModel)
        {
            // Dispatch relies on Type matching the request object's concrete class; the as cast's
            // target type decides which Convert overload is called.
            switch (restModel.Type)
            {
                case MetricConditionType.TicketSource:
                    return Convert(restModel as NewSourceCondition);
                case MetricConditionType.TicketPriority:
                    return Convert(restModel as NewTicketPriority);
                case MetricConditionType.TicketCategory:
                    return Convert(restModel as NewTicketCategory);
                case MetricConditionType.TicketRequester:
                    return Convert(restModel as NewTicketRequester);
                case MetricConditionType.TicketRequesterGroup:
                    return Convert(restModel as NewTicketRequesterGroup);
                case MetricConditionType.TicketAssignee:
                    return Convert(restModel as NewTicketAssignee);
                case MetricConditionType.TicketAssigneeGroup:
                    return Convert(restModel as NewTicketAssigneeGroup);
                default:
                    // Any Type value without a case here is rejected.
                    throw new ArgumentOutOfRangeException();
            }
        }

        private SourceMetricCondition Convert(NewSourceCondition restModel)
        {
            // Source conditions need no lookup; the operator and argument are copied straight into
            // the domain condition.
            return new SourceMetricCondition(restModel.Operator, restModel.Argument);
        }

        public PriorityMetricCondition Convert(NewTicketPriority restModel)
        {
            // A null argument is treated as an empty list; with no identifiers the All check below
            // passes trivially and Values ends up empty.
            var identifiers = restModel.Argument ?? Array.Empty<Guid>();
            // Where is deferred, so priorities stays a query over GetAll until ToList below
            // materializes the matches.
            var priorities = _priorityRepository.GetAll().Where(cat => identifiers.Contains(cat.Id));

            // Every requested id must match a stored priority. Example: ids {A, B} with only A
            // stored makes All false and raises a not-found error; ids {A, A} pass and Values
            // holds A once, because the matches come from the repository, not from the id list.
            Require.IsTrue(identifiers.All(id => priorities.Any(p => p.Id.Equals(id))), () => new NotFoundException<Priority>("Priority not found"));

            return new PriorityMetricCondition
            {
                ConditionType = restModel.Type,
                Operator = restModel.Operator,
                Values = priorities.ToList()
            };
        }

        public CategoryMetricCondition Convert(NewTicketCategory restModel)
        {
            var identifiers = restModel.Argument ?? Array.Empty<Guid>();
            // Resolved the same way as priorities: a null argument means empty, and each id must
            // match a stored category.
            var categories = _categoryRepository.GetAll().Where(cat => identifiers.Contains(cat.Id));

            Require.IsTrue(identifiers.All(id => categories.Any(cat => cat.Id.Equals(id))), () => new NotFoundException<Category>("Category not found"));

            return new CategoryMetricCondition
            {
                ConditionType = restModel.Type,
                Operator = restModel.Operator,
                Values = categories.ToList()
            };
        }

        public RequestorMetricCondition Convert(NewTicketRequester restModel)
        {
            var identifiers = restModel.Argument ?? Array.Empty<int>();
            // Users are matched by integer id against the full user list returned by the user
            // service.
            var users = _userService.GetUsers().Where(user => identifiers.Contains(user.Id));

            Require.IsTrue(identifiers.All(id => users.Any(user => user.Id == id)), () => new NotFoundException<User>("Requester not found"));

            return new RequestorMetricCondition
            {
                ConditionType = restModel.Type,
                Operator = restModel.Operator,
                Values = users.ToList()
            };
        }

        public AssigneeMetricCondition Convert(NewTicketAssignee restModel)
        {
            var identifiers = restModel.Argument ?? Array.Empty<int>();
            // Assignees are resolved from the same user list as requesters; only the resulting
            // condition class differs.
            var users = _userService.GetUsers().Where(user => identifiers.Contains(user.Id));

            Require.IsTrue(identifiers.All(id => users.Any(user => user.Id == id)), () => new NotFoundException<User>("Requester not found"));

            return new AssigneeMetricCondition
            {
                ConditionType = restModel.Type,
                Operator = restModel.Operator,
                Values = users.ToList()
            };
        }

        public RequestorGroupMetricCondition Convert(NewTicketRequesterGroup restModel)
        {
            var identifiers = restModel.Argument ?? Array.Empty<int>();
            // User group ids are checked against the local user group repository, and an unknown
            // id fails with a not-found error for UserGroup.
            var userGroups = _localUserGroupRepository.GetAll().Where(group => identifiers.Contains(group.Id));

            Require.IsTrue(identifiers.All(id => userGroups.Any(group => group.Id == id)), () => new NotFoundException<UserGroup>("User group not found"));

            return new RequestorGroupMetricCondition
            {
                ConditionType = restModel.Type,
                Operator = restModel.Operator,
                Values = userGroups.ToList()
            };
        }

        public AssigneeGroupMetricCondition Convert(NewTicketAssigneeGroup restModel)
        {
            var identifiers = restModel.Argument ?? Array.Empty<int>();
            // Resolved exactly like requester groups; the result is wrapped as an assignee group
            // condition instead.
            var userGroups = _localUserGroupRepository.GetAll().Where(group => identifiers.Contains(group.Id));

            Require.IsTrue(identifiers.All(id => userGroups.Any(group => group.Id == id)), () => new NotFoundException<UserGroup>("User group not found"));

            return new AssigneeGroupMetricCondition
            {
                ConditionType = restModel.Type,
                Operator = restModel.Operator,
                Values = userGroups.ToList()
            };
        }
    }
}
