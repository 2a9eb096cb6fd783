/*
 * Base for the condition converters. ConvertCommonFields parses the model's Type string into the
 * protected Type field, and derived Convert methods read that field afterwards.
 */
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.RestModelConverters.ServiceLevelAgreements;

public abstract class BaseMetricConditionConverter
{
    protected MetricConditionType Type;

    protected virtual void ConvertCommonFields(NewMetricCondition restModel)
    {
        // Enum.Parse throws ArgumentException for a name that is not in MetricConditionType.
        Type = (MetricConditionType)System.Enum.Parse(typeof(MetricConditionType), restModel.Type);
    }
}
