/*
 * Builds the network usage ranking for a user group. After the license check and a check that the
 * group exists, it turns the widget's sorting column into a descending ordering. It limits
 * bandwidth consumer rows to the group's users, sorts them, takes DisplayRange rows and maps them
 * to NetworkUsageRankingModel. The ordering argument is ignored, so the widget alone decides the
 * sort. Filtering, ordering and Take run in the query before ToList, and the model mapping runs in
 * memory after it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.Helpdesk;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Users;
using Tallarel.SecurityDashboard.nVision.Proxy.Exceptions;
using Tallarel.SecurityDashboard.nVision.Proxy.Ordering.NetworkUsageRanking;
using Tallarel.SecurityDashboard.nVision.Proxy.Views;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Data
{
    public class NetworkUsageRankingDataService : BaseWidgetDataService, IWidgetDataService<NetworkUsageRankingWidget>
    {
        private readonly IBandwidthConsumersRankingContext _bandwidthConsumersRankingContext;
        private readonly INVisionGroupsService _nVisionGroupsService;
        private readonly INVisionUsersInGroupService _nVisionUsersInGroupService;

        public NetworkUsageRankingDataService(IBandwidthConsumersRankingContext bandwidthConsumersRankingContext,
            INVisionUsersInGroupService nVisionUsersInGroupService, INVisionGroupsService nVisionGroupsService, IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
            _bandwidthConsumersRankingContext = bandwidthConsumersRankingContext;
            _nVisionUsersInGroupService = nVisionUsersInGroupService;
            _nVisionGroupsService = nVisionGroupsService;
        }

        public object GetData(NetworkUsageRankingWidget widget, object ordering)
        {
            TestLicense(widget);
            Require.IsTrue(_nVisionGroupsService.GetGroup(widget.GroupType, widget.GroupId) != null,
                () => new GroupNotFoundException(widget.GroupType, widget.GroupId));
            // Exactly one column is set to Desc, so the top rows are the heaviest users of that
            // column. For example, InternetOut ranks by outgoing internet traffic, largest first.
            // Any other SortingColumn value throws ArgumentOutOfRangeException.
            var sortingColumn = new NetworkUsageRankingOrdering();
            switch (widget.SortingColumn)
            {
                case SortingColumn.LanIn:
                    sortingColumn.LanIn = OrderDirection.Desc;
                    break;
                case SortingColumn.LanOut:
                    sortingColumn.LanOut = OrderDirection.Desc;
                    break;
                case SortingColumn.InternetIn:
                    sortingColumn.InternetIn = OrderDirection.Desc;
                    break;
                case SortingColumn.InternetOut:
                    sortingColumn.InternetOut = OrderDirection.Desc;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            IQueryable<DomainModel.nVision.BandwidthConsumer> curentUserMonitor =
                _bandwidthConsumersRankingContext.BandwidthConsumers.AsQueryable();
            // The id list comes from the remote group lookup; an empty list leaves no rows to
            // rank.
            int[] userIds = _nVisionUsersInGroupService.GetUserInGroup(widget.GroupType, widget.GroupId);
            curentUserMonitor = curentUserMonitor.Where(u => userIds.Contains(u.User.Id));
            // Include loads each row's User in the same query, so the UserModel mapping below can
            // read it after ToList.
            curentUserMonitor = curentUserMonitor.Include(u => u.User);

            // With DisplayRange 10, at most ten rows come back. A null device name or IP becomes
            // an empty string to meet [Required], and User stays null when a row has none.
            var result = sortingColumn
                .AsOrder().Order(curentUserMonitor)
                .Take(widget.DisplayRange).ToList().Select(d => new NetworkUsageRankingModel
                {
                    DeviceName = d.DeviceName ?? string.Empty,
                    DeviceIp = d.DeviceIp ?? string.Empty,
                    InternetIn = d.InternetIn,
                    InternetOut = d.InternetOut,
                    LanIn = d.LanIn,
                    LanOut = d.LanOut,
                    User = d.User != null ? new UserModel(d.User) : null
                })
                .ToArray();

            return result;
        }

        /// <summary>
        /// One ranking row; every property except User carries [Required].
        /// </summary>
        public class NetworkUsageRankingModel
        {
            [Required]
            public string DeviceName { get; set; }

            [Required]
            public string DeviceIp { get; set; }

            [Required]
            public long InternetIn { get; set; }

            [Required]
            public long InternetOut { get; set; }

            [Required]
            public long LanIn { get; set; }

            [Required]
            public long LanOut { get; set; }

            public UserModel User { get; set; }
        }
    }
}
