/*
 * Replaces each user id in a current-ticket report result with an extended user resource. Items
 * are deserialized as a CurrentTicketResult, and each numeric id is matched among all users
 * including deleted ones. The match goes through the user presenter and AsUserExtended, and the
 * rewritten result is serialized with SerializeClean.
 */
using System;
using System.Linq;
using Tallarel.Helpdesk.Reports.CurrentTicketReport;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.Users;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using CoreUser = Tallarel.Helpdesk.DomainModel.Users.User;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ReportPresenters.ResultsPresenters
{
    public class CurrentTicketByAssigneeResultPresenter : IReportResultPresenter
    {
        private readonly IJsonObjectSerializer _jsonObjectSerializer;
        private readonly IPresenter<CoreUser, User> _userPresenter;
        private readonly IUserService _userService;

        public CurrentTicketByAssigneeResultPresenter(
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
            var result = _jsonObjectSerializer.Deserialize<CurrentTicketResult>(resultJson);

            foreach (var item in result.Items)
            {
                // Convert.ToInt32 handles a boxed integer or a numeric string alike; null becomes
                // 0 rather than throwing.
                var userId = Convert.ToInt32(item.Identifier);
                var user =
                    _userService.GetUsersWithDeleted()
                        .FirstOrDefault(u => u.Id.Equals(userId));

                // The match may be null when no user, deleted or not, has this id; that value is
                // passed to the presenter as is.
                item.Identifier = _userPresenter.Present(user).AsUserExtended();
            }

            return _jsonObjectSerializer.SerializeClean(result);
        }
    }
}
