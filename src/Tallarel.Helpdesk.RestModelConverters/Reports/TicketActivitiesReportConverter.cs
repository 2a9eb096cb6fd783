/*
 * Checks a ticket-activity report request and converts it into report Parameters. The report type
 * string must parse to one of six activity or reaction-time types. The user list is then either
 * taken from the request or, when AllUsers is set, built from admins, agents and ticket assignees,
 * deleted ones included.
 */
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using System;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.RestModels.Resources.Reports;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Users;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.Helpdesk.Reports.ActivitiesReport;
using Tallarel.Core.Domain;

namespace Tallarel.Helpdesk.RestModelConverters.Reports
{
	internal class TicketActivitiesReportConverter : IRestModelConverter<TicketActivityParameters, Parameters>
	{
		private readonly ITicketRepositoryWithDeleted _ticketRepository;
		private readonly IUserService _userService;

		public TicketActivitiesReportConverter(IUserService userService,
								 ITicketRepositoryWithDeleted ticketRepository)
		{
			_userService = userService;
			_ticketRepository = ticketRepository;
		}

		public Parameters Convert(TicketActivityParameters model)
		{
			ReportType reportType;
			// Enum.TryParse is case-sensitive, and it accepts numeric strings; those still have to
			// match one of the six types below.
			Require.IsTrue<ArgumentException<ReportType>>(Enum.TryParse(model.ReportType, out reportType), () => new ArgumentException<ReportType>("Unable to resolve the report type."));
			Require.IsTrue<ArgumentException<Report>>(reportType == ReportType.ActivitiesSummary ||
													  reportType == ReportType.UserActivities ||
													  reportType == ReportType.ReactionTimeDays ||
													  reportType == ReportType.ReactionTimeWeeks ||
													  reportType == ReportType.ReactionTimeMonths  ||
													  reportType == ReportType.UserReactionTime
													  , () => new ArgumentException<Report>("incorrect report type"));

			return new Parameters
			{
				ReportType = reportType,
				StartDate = model.StartDate,
				EndDate = model.EndDate,
				AllUsers = model.AllUsers,
				UserIds = GetUsersIds(model)
			};
		}

		/// <summary>
		/// Returns the user ids for the report and never returns null.
		/// </summary>
		private int[] GetUsersIds(TicketActivityParameters model)
		{
			if(model.AllUsers)
			{
				// Deleted users are included, so activity by removed admins or agents still shows
				// in the report.
				var users = _userService.GetUsersWithDeleted().Where(u => u.UserRoleHd == UserRoleHd.Admin || u.UserRoleHd == UserRoleHd.Agent).Select(u => u.Id);
				var assinees = _ticketRepository.GetAllWithDeleted().Where(t => t.Assignee != null).Select(t => t.Assignee.Id).Distinct();

				// Union drops duplicates. For example, admins and agents {1, 2} plus assignees {2,
				// 7} give {1, 2, 7}. Any UserIds sent in the request are ignored on this path.
				return users.Union(assinees).ToArray();
			}

			var ids = model.UserIds;
			// A null UserIds gives an empty array. Ids are copied as sent, without any check that
			// the users exist.
			return ids?.ToArray() ?? Enumerable.Empty<int>().ToArray();
		}
	}
}
