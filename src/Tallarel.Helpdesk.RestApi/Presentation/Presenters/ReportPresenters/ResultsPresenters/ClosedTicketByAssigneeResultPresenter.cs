/*
 * Swaps each user id in a closed-ticket report result for an extended user resource. Items are
 * deserialized as a ClosedTicketResult, and each id is matched against all users including deleted
 * ones. The match is turned into a User resource by the injected presenter and then extended. The
 * result is serialized back with SerializeClean.
 */
using System;
using System.Linq;
using Tallarel.Helpdesk.Reports.ClosedTicketsReport;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.Users;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using CoreUser = Tallarel.Helpdesk.DomainModel.Users.User;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ReportPresenters.ResultsPresenters
{
    public class ClosedTicketByAssigneeResultPresenter : IReportResultPresenter
    {
        private readonly IJsonObjectSerializer _jsonObjectSerializer;
        private readonly IPresenter<CoreUser, User> _userPresenter;
        private readonly IUserService _userService;

        public ClosedTicketByAssigneeResultPresenter(
            IUserService userService,
            IPresenter<CoreUser, User> userPresenter,
            IJsonObjectSerializer jsonObjectSerializer)
        {
            _userService = userService;
            _userPresenter = userPresenter;
            _jsonObjectSerializer = jsonObjectSerializer;
        }

        public string Present(string resultJson)
        {
            var result = _jsonObjectSerializer.Deserialize<ClosedTicketResult>(resultJson);

            foreach (var item in result.Items)
            {
                // Convert.ToInt32 accepts the identifier whether deserialization produced a number
                // or a numeric string; a null identifier becomes 0.
                var userId = Convert.ToInt32(item.Identifier);
                var user =
                    _userService.GetUsersWithDeleted()
                        .FirstOrDefault(u => u.Id.Equals(userId));

                // The presenter's User output is widened with AsUserExtended before it replaces
                // the numeric id in the item.
                item.Identifier = _userPresenter.Present(user).AsUserExtended();
            }

            return _jsonObjectSerializer.SerializeClean(result);
        }
    }
}
