/*
 * Builds an assignee metric condition from a multiple-value REST model. It parses Type and an
 * equal-style Operator, turns each Argument string into an integer user id, and keeps the users
 * returned by GetUsers whose ids appear in that list.
 */
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.Users;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.RestModelConverters.ServiceLevelAgreements;

public class AssigneeConditionConverter : EqualOperatorConditionConverter,
    IRestModelConverter<NewMultipleCondition, AssigneeMetricCondition>
{
    private readonly IUserService _userService;

    public AssigneeConditionConverter(IUserService userService)
    {
        _userService = userService;
    }

    public AssigneeMetricCondition Convert(NewMultipleCondition restModel)
    {
        ConvertCommonFields(restModel);

        var identifiers = restModel.Argument.Select(int.Parse);

        var users = _userService.GetUsers().Where(user => identifiers.Contains(user.Id));

        // Throws not-found if any requested id has no matching user. An empty Argument passes and
        // gives empty Values.
        Require.IsTrue(identifiers.All(id => users.Any(user => user.Id == id)),
            () => new NotFoundException<DomainModel.Users.User>("Requester not found"));

        var condition = new AssigneeMetricCondition
        {
            ConditionType = Type,
            Operator = Operator,
            Values = users.ToList()
        };

        return condition;
    }
}
