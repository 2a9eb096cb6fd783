/*
 * Replaces user ids in an activity reaction time result with extended user resources, but only for
 * ids that match a user. The JSON is read as an ActivityReactionTimeResult, and each id is
 * converted to int and looked up among all users including deleted ones. Items whose user is found
 * get the presented, extended resource, and the result is serialized with SerializeClean.
 */
using System;
using System.Linq;
using Tallarel.Helpdesk.Reports.ActivitiesReport;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.Users;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using CoreUser = Tallarel.Helpdesk.DomainModel.Users.User;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ReportPresenters.ResultsPresenters
{
    public class UserReactionTimeResultPresenter : IReportResultPresenter
    {
        private readonly IJsonObjectSerializer _jsonObjectSerializer;
        private readonly IPresenter<CoreUser, User> _userPresenter;
        private readonly IUserService _userService;

        public UserReactionTimeResultPresenter(
            IUserService userService,
            IPresenter<CoreUser, User> userPresenter,
            IJsonObjectSerializer jsonObjectSerializer)
        {
            _userService = userService;
            _userPresenter = userPresenter;
            _jsonObjectSerializer = jsonObjectSerializer;
        }

        public string Present(string resultJson) {
            var result = _jsonObjectSerializer.Deserialize<ActivityReactionTimeResult>(resultJson);

            foreach (var item in result.Items) {
                // Numbers and numeric strings both convert; a null identifier becomes 0, which
                // then matches only a user whose id is 0.
                var userId = Convert.ToInt32(item.Identifier);
                var user =
                    _userService.GetUsersWithDeleted()
                        .FirstOrDefault(u => u.Id.Equals(userId));

                // When no user matches, the item keeps its raw numeric identifier instead of being
                // set to null.
                if (user != null) {
                    item.Identifier = _userPresenter.Present(user).AsUserExtended();
                }
            }

            return _jsonObjectSerializer.SerializeClean(result);
        }
    }
}
