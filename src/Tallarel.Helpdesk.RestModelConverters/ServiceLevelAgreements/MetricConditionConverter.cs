/*
 * Entry point for turning any REST metric condition into its domain condition. It parses the
 * model's Type string once to pick a case, then hands the model to the matching injected
 * sub-converter. That sub-converter parses Type again and does the real work: it parses the
 * operator and arguments and looks up the referenced entities. Source conditions use their own
 * model type, NewSourceCondition. The other six types all share NewMultipleCondition.
 */
using System;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.RestModelConverters.ServiceLevelAgreements;

public class MetricConditionConverter : IRestModelConverter<NewMetricCondition, MetricCondition>
{
    private readonly IRestModelConverter<NewMultipleCondition, AssigneeMetricCondition>
        _assigneeConverter;

    private readonly IRestModelConverter<NewMultipleCondition, AssigneeGroupMetricCondition>
        _assigneeGroupConverter;

    private readonly IRestModelConverter<NewMultipleCondition, CategoryMetricCondition>
        _categoryConverter;

    private readonly IRestModelConverter<NewMultipleCondition, PriorityMetricCondition>
        _priorityConverter;

    private readonly IRestModelConverter<NewMultipleCondition, RequestorMetricCondition>
        _requesterConditionConverter;

    private readonly IRestModelConverter<NewMultipleCondition, RequestorGroupMetricCondition>
        _requesterGroupConverter;

    private readonly IRestModelConverter<NewSourceCondition, SourceMetricCondition>
        _sourceConverter;

    /// <summary>
    /// Every dependency is a sub-converter keyed by REST and domain types, one for each case in the
    /// switch below. The parameter order differs from the field order, but each value is assigned
    /// by name.
    /// </summary>
    public MetricConditionConverter(
        IRestModelConverter<NewMultipleCondition, PriorityMetricCondition> priorityConverter,
        IRestModelConverter<NewMultipleCondition, CategoryMetricCondition> categoryConverter,
        IRestModelConverter<NewMultipleCondition, RequestorMetricCondition> requesterConditionConverter,
        IRestModelConverter<NewMultipleCondition, AssigneeMetricCondition> assigneeConverter,
        IRestModelConverter<NewSourceCondition, SourceMetricCondition> sourceConverter,
        IRestModelConverter<NewMultipleCondition, RequestorGroupMetricCondition> requesterGroupConverter,
        IRestModelConverter<NewMultipleCondition, AssigneeGroupMetricCondition> assigneeGroupConverter)
    {
        _priorityConverter = priorityConverter;
        _categoryConverter = categoryConverter;
        _requesterConditionConverter = requesterConditionConverter;
        _assigneeConverter = assigneeConverter;
        _sourceConverter = sourceConverter;
        _requesterGroupConverter = requesterGroupConverter;
        _assigneeGroupConverter = assigneeGroupConverter;
    }

    public MetricCondition Convert(NewMetricCondition restModel)
    {
        // Rejects a Type string that is not a MetricConditionType name or number before any
        // dispatch happens. Enum.TryParse is case-sensitive here, so "source" would fail where
        // "Source" passes.
        Require.IsTrue(
            Enum.TryParse(restModel.Type, out MetricConditionType conditionType),
            () => new ArgumentException<MetricConditionType>("MetricId Condition type not supported"));

        // Each case downcasts with as. A model whose runtime type does not fit the case reaches
        // the sub-converter as null, for example a NewMultipleCondition whose Type is Source.
        switch (conditionType)
        {
            case MetricConditionType.Source:
                return _sourceConverter.Convert(restModel as NewSourceCondition);
            case MetricConditionType.Priority:
                return _priorityConverter.Convert(restModel as NewMultipleCondition);
            case MetricConditionType.Category:
                return _categoryConverter.Convert(restModel as NewMultipleCondition);
            case MetricConditionType.Requestor:
                return _requesterConditionConverter.Convert(restModel as NewMultipleCondition);
            case MetricConditionType.RequestorGroup:
                return _requesterGroupConverter.Convert(restModel as NewMultipleCondition);
            case MetricConditionType.Assignee:
                return _assigneeConverter.Convert(restModel as NewMultipleCondition);
            case MetricConditionType.AssigneeGroup:
                return _assigneeGroupConverter.Convert(restModel as NewMultipleCondition);
            // Reached by any parsed value without a case above, such as a numeric string like
            // "99". TryParse accepts that string even though it names no member.
            default:
                throw new ArgumentOutOfRangeException();
        }
    }
}
