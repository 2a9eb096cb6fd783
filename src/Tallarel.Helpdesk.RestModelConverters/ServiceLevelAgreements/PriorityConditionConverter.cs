/*
 * Builds a priority metric condition from a multiple-value REST model. Each Argument string is
 * parsed as a Guid, the matching priorities are taken from the repository, and a not-found error
 * is raised if any Guid has no priority.
 */
using System;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.Priorities;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.RestModelConverters.ServiceLevelAgreements;

public class PriorityConditionConverter : EqualOperatorConditionConverter,
    IRestModelConverter<NewMultipleCondition, PriorityMetricCondition>
{
    private readonly IPriorityRepository _priorityRepository;

    public PriorityConditionConverter(IPriorityRepository priorityRepository)
    {
        _priorityRepository = priorityRepository;
    }

    public PriorityMetricCondition Convert(NewMultipleCondition restModel)
    {
        ConvertCommonFields(restModel);

        // Deferred: new Guid runs during the Where and All enumerations. A malformed string throws
        // FormatException there.
        var identifiers = restModel.Argument.Select(id => new Guid(id));

        var priorities = _priorityRepository.GetAll().Where(p => identifiers.Contains(p.Id));

        // Any() is re-evaluated over the filtered sequence for each id. An empty Argument passes
        // and gives empty Values.
        Require.IsTrue(identifiers.All(id => priorities.Any(p => p.Id.Equals(id))),
            () => new NotFoundException<DomainModel.Priority>("Priority not found"));

        var condition = new PriorityMetricCondition
        {
            Operator = Operator,
            ConditionType = Type,
            Values = priorities.ToList()
        };

        return condition;
    }
}
