/*
 * Ranks the users of a group by total printed pages. After the license check and a check that the
 * group exists, it reads printing summaries for the group's user ids and loads each row's user. It
 * sorts by TotalPages descending and returns the top DisplayRange items. The ordering argument is
 * not used.
 */
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.Helpdesk;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Users;
using Tallarel.SecurityDashboard.DomainModel.nVision;
using Tallarel.SecurityDashboard.nVision.Proxy.Exceptions;
using Tallarel.SecurityDashboard.nVision.Proxy.Views;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Data
{
    public class PrintingRankingDataService : BaseWidgetDataService, IWidgetDataService<PrintingRankingWidget>
    {
        private readonly INVisionGroupsService _nVisionGroupsService;

        private readonly INVisionUsersInGroupService _nVisionUsersInGroupService;

        private readonly IPrintingSummaryContext _printingSummaryContext;

        public PrintingRankingDataService(IPrintingSummaryContext printingSummaryContext,
            INVisionUsersInGroupService nVisionUsersInGroupService, INVisionGroupsService nVisionGroupsService, IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
            _printingSummaryContext = printingSummaryContext;
            _nVisionUsersInGroupService = nVisionUsersInGroupService;
            _nVisionGroupsService = nVisionGroupsService;
        }

        public object GetData(PrintingRankingWidget widget, object ordering)
        {
            TestLicense(widget);
            Require.IsTrue(_nVisionGroupsService.GetGroup(widget.GroupType, widget.GroupId) != null,
                () => new GroupNotFoundException(widget.GroupType, widget.GroupId));
            IQueryable<PrintsOutSummary> currentUserMonitor = _printingSummaryContext.PrintingSummary.AsQueryable();
            int[] userIds = _nVisionUsersInGroupService.GetUserInGroup(widget.GroupType, widget.GroupId);
            // Everything up to ToList runs as one query, and the UserModel mapping runs afterwards
            // in memory. For example, group users with 120, 300 and 80 pages and DisplayRange 2
            // yield 300, then 120. An empty id list yields an empty array.
            var result = currentUserMonitor
                .Where(u => userIds.Contains(u.User.Id)).Include(d => d.User)
                .OrderByDescending(p => p.TotalPages)
                .Take(widget.DisplayRange).ToList().Select(d => new PrintingRankingWidgetItem
                {
                    TotalPages = d.TotalPages,
                    User = d.User != null ? new UserModel(d.User) : null
                })
                .ToArray();

            return result;
        }

        /// <summary>
        /// One ranking entry; only TotalPages carries [Required], and User is null when the summary
        /// has no user.
        /// </summary>
        public class PrintingRankingWidgetItem
        {
            [Required]
            public int TotalPages { get; set; }

            public UserModel User { get; set; }
        }
    }
}
