/*
 * Returns the process usage ranking by total time for a user group. The base license test runs
 * first, then the group must resolve through the groups service. The group's users, group type and
 * application category go to the processes ranking context. The rows are sorted by a
 * default-constructed ordering and cut to DisplayRange. Each row is copied into a
 * ProcessUsageRanking, with a null process name replaced by an empty string.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Users;
using Tallarel.SecurityDashboard.nVision.Proxy.Exceptions;
using Tallarel.SecurityDashboard.nVision.Proxy.Ordering.ApplicationsUsageByTotalTime;
using Tallarel.SecurityDashboard.nVision.Proxy.Views;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Data;

public class ApplicationsUsageByTotalTimeRankingDataService : BaseWidgetDataService, IWidgetDataService<ApplicationsUsageByTotalTimeRankingWidget>
{
    private readonly INVisionGroupsService _nVisionGroupsService;
    private readonly INVisionUsersInGroupService _nVisionUsersInGroupService;
    private readonly IProcessesUsageRankingContext _processesUsageRankingContext;

    public ApplicationsUsageByTotalTimeRankingDataService(IProcessesUsageRankingContext processesUsageRankingContext,
                                                     INVisionUsersInGroupService nVisionUsersInGroupService,
                                                     INVisionGroupsService nVisionGroupsService, 
                                                     IUnitOfWork unitOfWork)
        : base(unitOfWork)
    {
        _processesUsageRankingContext = processesUsageRankingContext;
        _nVisionUsersInGroupService = nVisionUsersInGroupService;
        _nVisionGroupsService = nVisionGroupsService;
    }

    public object GetData(ApplicationsUsageByTotalTimeRankingWidget widget, object ordering)
    {
        // The license test runs before the group lookup here, so a license failure is raised even
        // for a missing group.
        TestLicense(widget);

        Require.IsTrue(
            _nVisionGroupsService.GetGroup(widget.GroupType, widget.GroupId) != null,
            () => new GroupNotFoundException(widget.GroupType, widget.GroupId));

        var processUsageRankingOrdering = new ApplicationsUsageByActivityTimeOrdering();

        var usersFromGroup = _nVisionUsersInGroupService.GetUserInGroup(widget.GroupType, widget.GroupId);
        var processesUsageRankingRaw = _processesUsageRankingContext
                                            .GetProcessesUsageRanking(usersFromGroup, widget.GroupType, widget.ApplicationCategory)
                                            .AsQueryable();

        // The first ToArray materialises the sorted, truncated rows, so the projection below runs
        // in memory. Take with a DisplayRange of zero or less gives an empty result.
        return processUsageRankingOrdering.AsOrder()
                            .Order(processesUsageRankingRaw)
                            .Take(widget.DisplayRange)
                            .ToArray()
                            .Select(x => new ProcessUsageRanking
                            {
                                Id = x.Id,
                                ProcessName = x.ProcessName ?? string.Empty,
                                TotalTime = x.TotalTime,
                                UsersCount = x.UsersCount
                            }).ToArray();
    }

    /// <summary>
    /// Output row for the widget; [Required] marks each field as always present. ProcessName is
    /// kept non-null by the projection above.
    /// </summary>
    public class ProcessUsageRanking
    {
        [Required]
        public int Id { get; set; }
        
        [Required]
        public string ProcessName { get; set; }
        
        [Required]
        public long TotalTime { get; set; }
        
        [Required]
        public int UsersCount { get; set; }
    }
}
