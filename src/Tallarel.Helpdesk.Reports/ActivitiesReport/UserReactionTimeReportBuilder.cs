/*
 * Adapts the generic reaction-time report to users. It supplies the base builder with the selected
 * users (deleted ones included), a filter that matches a user's reaction comments, the user id as
 * the row identifier, and a rule for skipping rows. The per-user reaction time lists are produced
 * by the base class and passed back into the skip rule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Users;
using Tallarel.nVision.Web.DateAndTime;
using Tallarel.nVision.Web.DomainCore.CoreModels;

namespace Tallarel.Helpdesk.Reports.ActivitiesReport
{
    internal class UserReactionTimeReportBuilder: BaseReactionTimeReportBuilder<User>
    {
        private readonly IUserService _userService;

        public UserReactionTimeReportBuilder(ITicketContext ticketContext, IUserService userService,
            IJsonObjectSerializer jsonObjectSerializer,
            DateTimeZones dateTimeZones) : base(ticketContext, jsonObjectSerializer, dateTimeZones)
        {
            _userService = userService;
        }

        public override ReportType ReportType => ReportType.UserReactionTime;
        protected override bool IncludeAverage => false;

        protected override Func<ReactionComment, bool> FilterPredicate(User user, Parameters parameters)
        {
            // Matches reaction comments by the id of the user who wrote the comment.
            return e => e.CommentUser.Id == user.Id;
        }

        protected override IEnumerable<User> GetDataRange(Parameters parameters)
        {
            // Uses the same ordering as the activity report: active users first, then deleted
            // ones, each group sorted by full name. ToList materializes the users once.
            return _userService.GetUsersWithDeleted().Where(u => parameters.UserIds.Contains(u.Id))
                .OrderBy(u => u.Deleted)
                .ThenBy(u => u.FullName).ToList();
        }

        protected override object PresentIdentifier(User user, Parameters parameters)
        {
            return user.Id;
        }

        protected override bool SkipElementBasedOnIdentifierData(List<TimeSpan> times, User user)
        {
            // A deleted user with no reaction times in the report is dropped. Active users stay
            // even when their list is empty.
            return user.Deleted && !times.Any();
        }
    }
}
