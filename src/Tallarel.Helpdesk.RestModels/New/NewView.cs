/*
 * Request shape for a view: a name, a view type and a list of polymorphic conditions.
 * NJsonSchema's inheritance converter picks each condition's class from its "subject" JSON value,
 * which equals a Subject member name via nameof. The base condition holds Subject,
 * NewViewCondition adds an operator, and the two leaf classes add either one argument or a
 * sequence of them. The ToString overrides build readable text from those parts.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using NJsonSchema.Converters;
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators;
using Tallarel.Helpdesk.DomainModel.Tickets;
using System;

namespace Tallarel.Helpdesk.RestModels.New
{
    public class NewView
    {
        [Required]
        public List<NewBaseViewCondition> Conditions { get; set; }

        [Required]
        public string Name { get; set; }

        /// <summary>
        /// Required never fails for an enum such as ViewType, because a value type is never null;
        /// an omitted value arrives as the enum's default.
        /// </summary>
        [Required]
        public ViewType ViewType { get; set; }
    }

    // DisplayId is the only subject with a single argument and Watched the only one with none.
    // LastUpdate and CreationDate share DateOperator with object arguments, and AssigneeGroup and
    // RequesterGroup share UserGroupOperator with ints.
    [JsonInheritanceConverter(typeof(NewBaseViewCondition), "subject")]
    [JsonInheritance(nameof(Subject.DisplayId), typeof(NewViewConditionSingleArgument<DisplayIdOperator, int>))]
    [JsonInheritance(nameof(Subject.Status), typeof(NewViewConditionMultipleArguments<StatusOperator, TicketStatus>))]
    [JsonInheritance(nameof(Subject.Priority), typeof(NewViewConditionMultipleArguments<PriorityOperator, Guid>))]
    [JsonInheritance(nameof(Subject.Subject), typeof(NewViewConditionMultipleArguments<SubjectOperator, string>))]
    [JsonInheritance(nameof(Subject.Category), typeof(NewViewConditionMultipleArguments<CategoryOperator, Guid>))]
    [JsonInheritance(nameof(Subject.LastUpdate), typeof(NewViewConditionMultipleArguments<DateOperator, object>))]
    [JsonInheritance(nameof(Subject.Requester), typeof(NewViewConditionMultipleArguments<RequesterOperator, int>))]
    [JsonInheritance(nameof(Subject.Assignee), typeof(NewViewConditionMultipleArguments<AssigneeOperator, int>))]
    [JsonInheritance(nameof(Subject.RelatedDevice), typeof(NewViewConditionMultipleArguments<RelatedDeviceOperator, int>))]
    [JsonInheritance(nameof(Subject.RelatedDeviceDepartment), typeof(NewViewConditionMultipleArguments<RelatedDeviceDepartmentOperator, int>))]
    [JsonInheritance(nameof(Subject.CreationDate), typeof(NewViewConditionMultipleArguments<DateOperator, object>))]
    [JsonInheritance(nameof(Subject.Watched), typeof(NewEmptyViewCondition))]
    [JsonInheritance(nameof(Subject.AssigneeGroup), typeof(NewViewConditionMultipleArguments<UserGroupOperator, int>))]
    [JsonInheritance(nameof(Subject.RequesterGroup), typeof(NewViewConditionMultipleArguments<UserGroupOperator, int>))]
    [JsonInheritance(nameof(Subject.ApprovalPath), typeof(NewViewConditionMultipleArguments<ApprovalPathOperator, int>))]

    public abstract class NewBaseViewCondition
    {
        [Required]
        public Subject Subject { get; set; }

        // Yields only the subject name, for example "Watched" for an empty condition.
        public override string ToString()
        {
            return $"{Subject}";
        }
    }

    public class NewEmptyViewCondition : NewBaseViewCondition
    {
    }

    public abstract class NewViewCondition<TOperator> : NewBaseViewCondition
    {
        [Required]
        public TOperator Operator { get; set; }

        public override string ToString()
        {
            return $"{Subject} {Operator}";
        }
    }

    public class NewViewConditionMultipleArguments<TOperator, TArgument> : NewViewCondition<TOperator>
    {
        public IEnumerable<TArgument> Argument { get; set; }

        public override string ToString()
        {
            // Arguments are joined with " or ", so on Priority an operator X with Guids g1 and g2
            // gives "Priority X g1 or g2". A null Argument leaves a trailing space, and a null
            // element makes this throw NullReferenceException.
            var arg = Argument != null ? string.Join(" or ", Argument.Select(s => s.ToString())) : null;
            return $"{Subject} {Operator} {arg}";
        }
    }

    public class NewViewConditionSingleArgument<TOperator, TArgument> : NewViewCondition<TOperator>
    {
        [Required]
        public TArgument Argument { get; set; }

        public override string ToString()
        {
            // When Argument is null it prints as empty text, leaving a trailing space after the
            // operator.
            return $"{Subject} {Operator} {Argument}";
        }
    }
}
