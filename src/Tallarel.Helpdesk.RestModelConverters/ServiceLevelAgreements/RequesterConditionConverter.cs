/*
 * Builds a requester metric condition from a multiple-value REST model. Argument strings are
 * parsed as integer user ids, users are looked up through the user service, and the equal-style
 * Operator and Type come from ConvertCommonFields.
 */
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.Users;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.RestModelConverters.ServiceLevelAgreements;

public class RequesterConditionConverter : EqualOperatorConditionConverter,
    IRestModelConverter<NewMultipleCondition, RequestorMetricCondition>
{
    private readonly IUserService _userService;

    public RequesterConditionConverter(IUserService userService)
    {
        _userService = userService;
    }

    public RequestorMetricCondition Convert(NewMultipleCondition restModel)
    {
        ConvertCommonFields(restModel);

        // int.Parse runs lazily when Where or All enumerates the ids. A value such as "12a" throws
        // FormatException.
        var identifiers = restModel.Argument.Select(int.Parse);

        var users = _userService.GetUsers().Where(user => identifiers.Contains(user.Id));

        // Fails if any id has no user. An empty Argument passes with empty Values.
        Require.IsTrue(identifiers.All(id => users.Any(user => user.Id == id)),
            () => new NotFoundException<DomainModel.Users.User>("Requester not found"));

        var condition = new RequestorMetricCondition { Operator = Operator, ConditionType = Type, Values = users.ToList() };

        return condition;
    }
}
