/*
 * Builds a source metric condition. It takes Type from the base class, parses its own
 * SourceConditionOperator instead of an inherited operator field, and reads one ticket source from
 * Argument.
 */
using System;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.RestModelConverters.ServiceLevelAgreements;

public class SourceConditionConverter : BaseMetricConditionConverter, IRestModelConverter<NewSourceCondition, SourceMetricCondition>
{
    public SourceMetricCondition Convert(NewSourceCondition restModel)
    {
        ConvertCommonFields(restModel);

        Require.IsTrue(
            Enum.TryParse(restModel.Operator, out SourceConditionOperator conditionOperator),
            () => new ArgumentException<EqualConditionOperator>("Operator is not valid"));

        // Argument here is a single string naming one TicketSource, not a list of ids. TryParse
        // also accepts its numeric form.
        Require.IsTrue(
            Enum.TryParse(restModel.Argument, out TicketSource source),
            () => new ArgumentException<TicketSource>("Ticket source is not valid"));

        return new SourceMetricCondition(conditionOperator, source);
    }
}
