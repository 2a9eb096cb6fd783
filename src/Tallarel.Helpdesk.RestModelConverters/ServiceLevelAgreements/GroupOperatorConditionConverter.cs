/*
 * Same as the equal-operator base, but parses Operator as a GroupConditionOperator. The
 * assignee-group and requester-group converters use it.
 */
using System;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.RestModelConverters.ServiceLevelAgreements;

public abstract class GroupOperatorConditionConverter : BaseMetricConditionConverter
{
    protected GroupConditionOperator Operator;

    protected override void ConvertCommonFields(NewMetricCondition restModel)
    {
        base.ConvertCommonFields(restModel);

        // TryParse also accepts numeric strings. On failure it leaves Operator at its default
        // before the error is thrown.
        Require.IsTrue(
            Enum.TryParse(restModel.Operator, out Operator),
            () => new ArgumentException<GroupConditionOperator>("MetricId operation type not supported"));
    }
}
