/*
 * Extends the base parsing with an EqualConditionOperator. Derived converters call
 * ConvertCommonFields once and then read both Type and Operator.
 */
using System;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.RestModelConverters.ServiceLevelAgreements;

public abstract class EqualOperatorConditionConverter : BaseMetricConditionConverter
{
    protected EqualConditionOperator Operator;

    protected override void ConvertCommonFields(NewMetricCondition restModel)
    {
        base.ConvertCommonFields(restModel);

        // TryParse also accepts numeric strings. On failure it leaves Operator at its default
        // before the error is thrown.
        Require.IsTrue(
            Enum.TryParse(restModel.Operator, out Operator),
            () => new ArgumentException<EqualConditionOperator>("MetricId operation type not supported"));
    }
}
