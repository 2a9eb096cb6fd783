/*
 * Builds a requester-group metric condition from a multiple-value REST model. It uses the
 * group-style operator from GroupOperatorConditionConverter and matches the integer ids in
 * Argument against the local user group repository.
 */
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.Users.Groups;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.RestModelConverters.ServiceLevelAgreements;

public class RequesterGroupConditionConverter : GroupOperatorConditionConverter,
    IRestModelConverter<NewMultipleCondition, RequestorGroupMetricCondition>
{
    private readonly ILocalUserGroupRepository _localUserGroupRepository;

    public RequesterGroupConditionConverter(ILocalUserGroupRepository localUserGroupRepository)
    {
        _localUserGroupRepository = localUserGroupRepository;
    }

    public RequestorGroupMetricCondition Convert(NewMultipleCondition restModel)
    {
        ConvertCommonFields(restModel);

        // Deferred: int.Parse runs only when Where or All enumerates the ids. A non-numeric string
        // throws FormatException at that point.
        var identifiers = restModel.Argument.Select(int.Parse);

        var userGroups = _localUserGroupRepository.GetAll().Where(group => identifiers.Contains(group.Id));

        // Throws not-found if any requested id has no group. An empty Argument passes the check,
        // and Values ends up empty.
        Require.IsTrue(identifiers.All(id => userGroups.Any(group => group.Id == id)),
            () => new NotFoundException<DomainModel.Users.UserGroup>("User group not found"));

        var condition = new RequestorGroupMetricCondition
        {
            Operator = Operator,
            ConditionType = Type,
            Values = userGroups.ToList()
        };

            return condition;
    }
}
