/*
 * Converts a multiple-value REST condition into an assignee-group metric condition.
 * ConvertCommonFields runs first and sets the inherited Type and group-style Operator fields. The
 * integer group ids in Argument are then matched against the local user groups, and the call fails
 * unless every requested id has a matching group.
 */
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.Users.Groups;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.RestModelConverters.ServiceLevelAgreements;

public class
    AssigneeGroupConditionConverter : GroupOperatorConditionConverter, IRestModelConverter<NewMultipleCondition,
    AssigneeGroupMetricCondition>
{
    private readonly ILocalUserGroupRepository _localUserGroupRepository;

    public AssigneeGroupConditionConverter(ILocalUserGroupRepository localUserGroupRepository)
    {
        _localUserGroupRepository = localUserGroupRepository;
    }

    public AssigneeGroupMetricCondition Convert(NewMultipleCondition restModel)
    {
        ConvertCommonFields(restModel);

        // Select is deferred, so int.Parse runs whenever the Where and All below enumerate this
        // sequence. A non-numeric id such as "abc" throws FormatException there.
        var identifiers = restModel.Argument.Select(int.Parse);

        var userGroups = _localUserGroupRepository.GetAll().Where(group => identifiers.Contains(group.Id));

        // An empty Argument passes this check, and the result then has an empty Values list.
        Require.IsTrue(identifiers.All(id => userGroups.Any(group => group.Id == id)),
            () => new NotFoundException<DomainModel.Users.UserGroup>("User group not found"));

        var condition = new AssigneeGroupMetricCondition
        {
            Operator = Operator,
            ConditionType = Type,
            Values = userGroups.ToList()
        };

        return condition;
    }
}
