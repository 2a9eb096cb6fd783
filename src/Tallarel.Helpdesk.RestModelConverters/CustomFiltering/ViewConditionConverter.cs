/*
 * Turns REST view-condition models into domain ViewCondition objects used for custom ticket
 * filtering. Convert reads the Subject, casts the incoming model to the single- or
 * multiple-argument generic shape for that subject, and hands it to one private converter per
 * subject. Converters with multiple arguments turn each id into a domain object through the
 * repositories or the user service that were injected. The two date subjects split by operator
 * into an absolute-date condition or a within-range condition, and the minute, hour or day count
 * of a within-range condition is checked against limits from IViewConfig. Rule checks go through
 * Require.IsTrue with a factory for the exception, and unknown subjects or operators throw
 * ArgumentOutOfRangeException.
 */
using System;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.CustomFiltering.Configuration;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.DevicesAndDepartments.Departments;
using Tallarel.Helpdesk.DevicesAndDepartments.Devices;
using Tallarel.Helpdesk.Priorities;
using Tallarel.Helpdesk.Users;
using Tallarel.Helpdesk.Users.Groups;

namespace Tallarel.Helpdesk.RestModelConverters.CustomFiltering
{
    /// <summary>
    /// Keeps no state between calls apart from the injected services, so one instance can convert
    /// any number of conditions.
    /// </summary>
    class ViewConditionConverter:IRestModelConverter<NewBaseViewCondition, ViewCondition>
    {
        /// <summary>
        /// Lookup services that turn argument ids into domain entities. They are set once in the
        /// constructor and never reassigned.
        /// </summary>
        private readonly ICategoryRepository _categoryRepository;
        /// <summary>
        /// Supplies the exclusive upper bounds that ParseMinutes, ParseHours and ParseDays apply to
        /// within-range counts.
        /// </summary>
        private readonly IViewConfig _config;
        private readonly IDeviceRepository _deviceRepository;
        private readonly IDepartmentRepository _departmentRepository;
        private readonly IPriorityRepository _priorityRepository;
        private readonly ILocalUserGroupRepository _userGroupRepository;
        private readonly IUserService _userService;

        public ViewConditionConverter(IPriorityRepository priorityRepository, ICategoryRepository categoryRepository, IUserService userService, ILocalUserGroupRepository userGroupRepository, IDeviceRepository deviceRepository, IDepartmentRepository departmentRepository, IViewConfig config)
        {
            _priorityRepository = priorityRepository;
            _categoryRepository = categoryRepository;
            _userService = userService;
            _deviceRepository = deviceRepository;
            _config = config;
            _departmentRepository = departmentRepository;
            _userGroupRepository = userGroupRepository;
        }

        /// <summary>
        /// Each case casts to the generic type with the operator enum and argument type that belong
        /// to that subject. If the concrete runtime type of restModel does not match, the cast
        /// throws InvalidCastException before any conversion starts.
        /// </summary>
        public ViewCondition Convert(NewBaseViewCondition restModel)
        {
            switch (restModel.Subject)
            {
                case Subject.DisplayId:
                    return ConvertTicketDisplayIdViewCondition((NewViewConditionSingleArgument<DisplayIdOperator, int>)restModel);
                case Subject.Status:
                    return ConvertTicketStatusViewCondition((NewViewConditionMultipleArguments<StatusOperator,TicketStatus>)restModel);
                case Subject.Priority:
                    return ConvertTicketPriorityViewCondition((NewViewConditionMultipleArguments<PriorityOperator, Guid>)restModel);
                case Subject.Subject:
                    return ConvertTicketSubjectViewCondition((NewViewConditionSingleArgument<SubjectOperator, string>)restModel);
                case Subject.Category:
                    return ConvertTicketCategoryViewCondition((NewViewConditionMultipleArguments<CategoryOperator, Guid>)restModel);
                case Subject.LastUpdate:
                    // Date subjects use an object argument because it holds either a boxed
                    // DateTime or a boxed number, depending on the operator.
                    return ConvertTicketLastUpdateViewCondition((NewViewConditionSingleArgument<DateOperator,object>)restModel);
                case Subject.Requester:
                    return ConvertTicketRequesterViewCondition((NewViewConditionMultipleArguments<RequesterOperator, int>)restModel);
                case Subject.Assignee:
                    return ConvertTicketAssigneeViewCondition((NewViewConditionMultipleArguments<AssigneeOperator, int>)restModel);
                case Subject.RelatedDevice:
                    return ConvertTicketRelatedDeviceViewCondition((NewViewConditionMultipleArguments<RelatedDeviceOperator, int>)restModel);
                case Subject.RelatedDeviceDepartment:
                    return ConvertTicketRelatedDeviceDepartmentViewCondition((NewViewConditionMultipleArguments<RelatedDeviceDepartmentOperator, int>)restModel);
                case Subject.CreationDate:
                    return ConvertTicketCreationDateViewCondition((NewViewConditionSingleArgument<DateOperator, object>)restModel);
                case Subject.Watched:
                    // Watched takes no operator or argument, so nothing is read from restModel
                    // beyond its Subject.
                    return new TicketWatchedViewCondition();
                case Subject.AssigneeGroup:
                    return ConvertTicketAssigneeGroupViewCondition((NewViewConditionMultipleArguments<UserGroupOperator, int>)restModel);
                case Subject.RequesterGroup:
                    return ConvertTicketRequesterGroupViewCondition((NewViewConditionMultipleArguments<UserGroupOperator, int>)restModel);
                case Subject.ApprovalPath:
                    return ConvertApprovalPathViewCondition((NewViewConditionMultipleArguments<ApprovalPathOperator, int>)restModel);
                default:
                    // Reached for any Subject value that has no case above.
                    throw new ArgumentOutOfRangeException();
            }
        }

        private TicketAssigneeGroupViewCondition ConvertTicketAssigneeGroupViewCondition(NewViewConditionMultipleArguments<UserGroupOperator, int> restModel)
        {
            // A null Argument stays null, while a present list makes one repository Get call per
            // id, in the same order and keeping duplicates. For example, ids [4, 4] give two
            // lookups and a two-element array.
            return new TicketAssigneeGroupViewCondition {Operator = restModel.Operator,  Argument = restModel.Argument?.Select(x => _userGroupRepository.Get(x)).ToArray()};
        }
        private TicketAssigneeViewCondition ConvertTicketAssigneeViewCondition(NewViewConditionMultipleArguments<AssigneeOperator,int> restModel)
        {
            var op = restModel.Operator;
            // ToArray runs every lookup before the end-user check below, so every id is resolved
            // even when the check then fails.
            var assignee = restModel.Argument?.Select(x => _userService.Get(x)).ToArray();

            // The role check covers only Is and IsNot, so other operators accept end users. A null
            // argument list passes because the null result is replaced by false.
            if (op == AssigneeOperator.Is || op == AssigneeOperator.IsNot)
            {
                // End users may not appear as assignees, but this is only checked for Is and
                // IsNot. Other operators accept any user. A null argument list passes because of
                // the ?? false.
                Require.IsTrue(!(assignee?.Any(u => u.UserRoleHd == UserRoleHd.EndUser) ?? false), () => new ArgumentException<User>("All assignees in assignee view can not be end users"));
            }

            return new TicketAssigneeViewCondition { Operator = op, Argument = assignee};
        }

        private TicketCategoryViewCondition ConvertTicketCategoryViewCondition(NewViewConditionMultipleArguments<CategoryOperator, Guid> restModel)
        {
            var ticketCategoryViewCondition = new TicketCategoryViewCondition { Operator = restModel.Operator };
            // Category ids are Guids and are resolved one by one, and a null argument list stays
            // null.
            ticketCategoryViewCondition.Argument = restModel.Argument?.Select(x=>_categoryRepository.Get(x)).ToArray();
            return ticketCategoryViewCondition;
        }

        private ViewCondition ConvertTicketCreationDateViewCondition(NewViewConditionSingleArgument<DateOperator, object> restModel)
        {
            // Earlier/later operators build an absolute-date condition, while the three
            // within-last operators build a range condition with a validated count.
            switch (restModel.Operator)
            {
                case DateOperator.IsEarlierThan:
                case DateOperator.IsLaterThan:
                    // SpecifyKind only relabels the value as UTC and does not shift the clock
                    // time, so 10:00 of any kind becomes 10:00 UTC. The argument must be a boxed
                    // DateTime, or the cast throws.
                    return new TicketCreationDateViewCondition{Operator = restModel.Operator, Argument = DateTime.SpecifyKind((DateTime)restModel.Argument, DateTimeKind.Utc) };
                case DateOperator.IsWithinLastMinutes:
                    return new TicketCreationWithinRangeViewCondition { Operator = restModel.Operator, Argument = ParseMinutes(restModel.Argument) };
                case DateOperator.IsWithinLastHours:
                    return new TicketCreationWithinRangeViewCondition { Operator = restModel.Operator, Argument = ParseHours(restModel.Argument) };
                case DateOperator.IsWithinLastDays:
                    return new TicketCreationWithinRangeViewCondition { Operator = restModel.Operator, Argument = ParseDays(restModel.Argument) };
                default:
                    // Any other DateOperator value is rejected for creation date.
                    throw new ArgumentOutOfRangeException();
            }
        }

        private TicketDisplayIdViewCondition ConvertTicketDisplayIdViewCondition(
            NewViewConditionSingleArgument<DisplayIdOperator, int> restModel)
        {
            // Display id is a plain int and is copied without a lookup or a range check.
            return new TicketDisplayIdViewCondition { Operator = restModel.Operator, Argument = restModel.Argument };
        }

        private ViewCondition ConvertTicketLastUpdateViewCondition(NewViewConditionSingleArgument<DateOperator, object> restModel)
        {
            // Follows the same operator split as creation date but builds last-update condition
            // types.
            switch (restModel.Operator)
            {
                case DateOperator.IsEarlierThan:
                case DateOperator.IsLaterThan:
                    // As with creation date, the value is relabelled as UTC rather than converted.
                    return new TicketLastUpdateViewCondition { Operator = restModel.Operator, Argument = DateTime.SpecifyKind((DateTime)restModel.Argument, DateTimeKind.Utc) };
                case DateOperator.IsWithinLastMinutes:
                    return new TicketLastUpdateWithinRangeViewCondition { Operator = restModel.Operator, Argument = ParseMinutes(restModel.Argument) };
                case DateOperator.IsWithinLastHours:
                    return new TicketLastUpdateWithinRangeViewCondition { Operator = restModel.Operator, Argument = ParseHours(restModel.Argument) };
                case DateOperator.IsWithinLastDays:
                    return new TicketLastUpdateWithinRangeViewCondition { Operator = restModel.Operator, Argument = ParseDays(restModel.Argument) };
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private TicketPriorityViewCondition ConvertTicketPriorityViewCondition(
           NewViewConditionMultipleArguments<PriorityOperator, Guid> restModel)
        {
            var op = restModel.Operator;
            // Priority ids are resolved before the operator check, so every lookup has run by the
            // time the check can fail.
            var arg = restModel.Argument?.Select(x => _priorityRepository.Get(x)).ToArray();
            if (op == PriorityOperator.IsGreaterThan || op == PriorityOperator.IsLessThan)
            {
                // IsGreaterThan and IsLessThan compare against a single reference priority, so exactly one is
                // required. A null argument also fails here, because null == 1 is false.
                Require.IsTrue(arg?.Length == 1,
                    () =>
                        new ArgumentException<PriorityOperator>($"Only one priority is accepted for operator: {op}"));
            }
            return new TicketPriorityViewCondition {Operator = op,  Argument = arg};
        }

        private TicketRelatedDeviceViewCondition ConvertTicketRelatedDeviceViewCondition(NewViewConditionMultipleArguments<RelatedDeviceOperator, int> restModel)
        {
            // Device ids are resolved one per call, and a null argument list stays null.
            return new TicketRelatedDeviceViewCondition { Operator = restModel.Operator, Argument = restModel.Argument?.Select(x => _deviceRepository.Get(x)).ToArray() };
        }

        private TicketRelatedDeviceDepartmentViewCondition ConvertTicketRelatedDeviceDepartmentViewCondition(NewViewConditionMultipleArguments<RelatedDeviceDepartmentOperator, int> restModel)
        {
            // Department ids are resolved through the department repository, and a null list stays
            // null.
            return new TicketRelatedDeviceDepartmentViewCondition { Operator = restModel.Operator, Argument = restModel.Argument?.Select(x => _departmentRepository.Get(x)).ToArray() };
        }

        private TicketRequesterGroupViewCondition ConvertTicketRequesterGroupViewCondition(NewViewConditionMultipleArguments<UserGroupOperator, int> restModel)
        {
            // Uses the same group repository as the assignee-group converter but builds the
            // requester-group condition.
            return new TicketRequesterGroupViewCondition { Operator = restModel.Operator, Argument = restModel.Argument?.Select(x => _userGroupRepository.Get(x)).ToArray() };
        }

        private TicketRequesterViewCondition ConvertTicketRequesterViewCondition(NewViewConditionMultipleArguments<RequesterOperator, int> restModel)
        {
            // Requesters are looked up through the user service and, unlike assignees, have no
            // role check.
            return new TicketRequesterViewCondition { Operator = restModel.Operator, Argument = restModel.Argument?.Select(x => _userService.Get(x)).ToArray() };
        }

        private ApprovalPathViewCondition ConvertApprovalPathViewCondition(NewViewConditionMultipleArguments<ApprovalPathOperator, int> restModel)
        {
            // Approval-path arguments are user ids resolved through the user service, and a null
            // list stays null.
            return new ApprovalPathViewCondition { Operator = restModel.Operator, Argument = restModel.Argument?.Select(x => _userService.Get(x)).ToArray() };
        }

        private TicketStatusViewCondition ConvertTicketStatusViewCondition(
            NewViewConditionMultipleArguments<StatusOperator, TicketStatus> restModel)
        {
            // Statuses are enum values, so no lookup is needed. Argument is used without a null
            // check, so it must be present, because ToArray on null throws ArgumentNullException.
            return new TicketStatusViewCondition { Operator = restModel.Operator, Argument = restModel.Argument.ToArray() };
        }

        private TicketSubjectViewCondition ConvertTicketSubjectViewCondition(
            NewViewConditionSingleArgument<SubjectOperator, string> restModel)
        {
            // The subject string is passed through unchanged into CommaSeparatedStrings, and no
            // splitting happens here.
            return new TicketSubjectViewCondition { Operator = restModel.Operator, CommaSeparatedStrings = restModel.Argument };
        }

        private int ParseDays(object argument)
        {
            // The argument must be a boxed long, as a whole JSON number usually arrives, because
            // unboxing any other type throws InvalidCastException. Convert.ToInt32 throws
            // OverflowException for values outside the int range.
            var days = System.Convert.ToInt32((long)argument);
            Require.IsTrue(days > 0, () => new ArgumentException("Days number must be greater then zero"));
            // The bound is exclusive: if MaxViewDaysRange were 30, then 29 would pass and 30 would
            // fail. Together with the check above, the valid range is 1 up to one less than the
            // maximum.
            Require.IsTrue(days < _config.MaxViewDaysRange, () => new ArgumentException("Days number id greater than maximum"));
            return days;
        }

        private int ParseHours(object argument)
        {
            // Same unboxing and overflow rules as ParseDays, applied to an hour count.
            var hours = System.Convert.ToInt32((long)argument);
            Require.IsTrue(hours > 0, () => new ArgumentException("Hours number must be greater then zero"));
            // Hours must be at least 1 and strictly below MaxViewHoursRange.
            Require.IsTrue(hours < _config.MaxViewHoursRange, () => new ArgumentException("Hours number id greater than maximum"));
            return hours;
        }

        private int ParseMinutes(object argument)
        {
            // Same unboxing and overflow rules as ParseDays, applied to a minute count.
            var minutes = System.Convert.ToInt32((long)argument);
            Require.IsTrue(minutes > 0, () => new ArgumentException("Minutes number must be greater then zero"));
            // Minutes must be at least 1 and strictly below MaxViewMinutesRange, so a count equal
            // to the maximum is rejected.
            Require.IsTrue(minutes < _config.MaxViewMinutesRange, () => new ArgumentException("Minutes number id greater than maximum"));
            return minutes;
        }
    }
}
