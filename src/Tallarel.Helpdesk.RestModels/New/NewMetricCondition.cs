/*
 * Polymorphic metric conditions handled by NJsonSchema's inheritance converter, which picks the
 * concrete class from a "type" JSON property. Each discriminator is a MetricConditionType member
 * name taken with nameof, so renaming an enum member changes the accepted string. Most subclasses
 * close NewMultipleCondition over an argument type and an operator type; the source condition
 * holds a single TicketSource instead.
 */
using System;
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;
using NJsonSchema.Converters;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.RestModels.New
{
    /// <summary>
    /// The converter knows only the seven classes listed here, so a new subclass needs its own
    /// JsonInheritance entry before it can be chosen.
    /// </summary>
    [JsonInheritanceConverter(typeof(NewMetricCondition), "type")]
    [JsonInheritance(nameof(MetricConditionType.TicketSource), typeof(NewSourceCondition))]
    [JsonInheritance(nameof(MetricConditionType.TicketPriority), typeof(NewTicketPriority))]
    [JsonInheritance(nameof(MetricConditionType.TicketCategory), typeof(NewTicketCategory))]
    [JsonInheritance(nameof(MetricConditionType.TicketRequester), typeof(NewTicketRequester))]
    [JsonInheritance(nameof(MetricConditionType.TicketAssignee), typeof(NewTicketAssignee))]
    [JsonInheritance(nameof(MetricConditionType.TicketRequesterGroup), typeof(NewTicketRequesterGroup))]
    [JsonInheritance(nameof(MetricConditionType.TicketAssigneeGroup), typeof(NewTicketAssigneeGroup))]
    public abstract class NewMetricCondition
    {
        protected NewMetricCondition()
        {
        }

        public MetricConditionType Type { get; set; }
    }

    /// <summary>
    /// Argument is a sequence, so one condition can list several values, such as two priority
    /// Guids.
    /// </summary>
    public class NewMultipleCondition<TArgument, TOperator> : NewMetricCondition
    {
        public TOperator Operator { get; set; }
        public IEnumerable<TArgument> Argument { get; set; }
    }

    public class NewSourceCondition : NewMetricCondition
    {
        public SourceConditionOperator Operator { get; set; }
        public TicketSource Argument { get; set; }
    }

    /// <summary>
    /// Priority and category take Guid arguments, while requester and assignee take int arguments,
    /// all with EqualConditionOperator; the group variants below use GroupConditionOperator.
    /// </summary>
    public class NewTicketPriority : NewMultipleCondition<Guid, EqualConditionOperator> { }
    public class NewTicketCategory : NewMultipleCondition<Guid, EqualConditionOperator> { }
    public class NewTicketRequester : NewMultipleCondition<int, EqualConditionOperator> { }
    public class NewTicketAssignee : NewMultipleCondition<int, EqualConditionOperator> { }
    public class NewTicketRequesterGroup : NewMultipleCondition<int, GroupConditionOperator> { }
    public class NewTicketAssigneeGroup : NewMultipleCondition<int, GroupConditionOperator>
    {
    }
}
