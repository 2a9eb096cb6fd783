/*
 * Returns the ranking of application usage by activity time for a user group. It rejects a group
 * the groups service cannot resolve and then runs the base license test. The group's users are
 * passed to the ranking context together with the group type and the application category. The
 * rows are sorted by a default-constructed ordering and cut to the widget's DisplayRange. The rows
 * are returned without projection.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Users;
using Tallarel.SecurityDashboard.nVision.Proxy.Exceptions;
using Tallarel.SecurityDashboard.nVision.Proxy.Ordering.ApplicationsUsageByActivityTime;
using Tallarel.SecurityDashboard.nVision.Proxy.Views;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Data;

public class ApplicationsUsageByActivityTimeRankingDataService : BaseWidgetDataService, IWidgetDataService<ApplicationsUsageByActivityTimeRankingWidget>
{
    private readonly IApplicationUsageRankingContext _applicationUsageRankingContext;

    private readonly INVisionGroupsService _nVisionGroupsService;
    private readonly INVisionUsersInGroupService _nVisionUsersInGroupService;

    public ApplicationsUsageByActivityTimeRankingDataService(IApplicationUsageRankingContext applicationUsageRankingContext,
                                                             INVisionUsersInGroupService nVisionUsersInGroupService,
                                                             INVisionGroupsService nVisionGroupsService,
                                                             IUnitOfWork unitOfWork)
        : base(unitOfWork)
    {
        _applicationUsageRankingContext = applicationUsageRankingContext;
        _nVisionUsersInGroupService = nVisionUsersInGroupService;
        _nVisionGroupsService = nVisionGroupsService;
    }

    public object GetData(ApplicationsUsageByActivityTimeRankingWidget widget, object ordering)
    {
        // The group check runs before the license test here, so a missing group is reported even
        // when the license would also fail.
        Require.IsTrue(
            _nVisionGroupsService.GetGroup(widget.GroupType, widget.GroupId) != null,
            () => new GroupNotFoundException(widget.GroupType, widget.GroupId));

        TestLicense(widget);

        var applicationUsageByActivityTimeOrdering = new ApplicationsUsageByActivityTimeOrdering();
        var usersFromGroup = _nVisionUsersInGroupService.GetUserInGroup(widget.GroupType, widget.GroupId);

        // AsQueryable lets the ordering's Order accept the context's result.
        var applicationUsageRankingRaw = _applicationUsageRankingContext
                                            .GetApplicationUsageRanking(usersFromGroup, widget.GroupType, widget.ApplicationCategory)
                                            .AsQueryable();

        // Take with a DisplayRange of zero or less yields an empty array.
        return applicationUsageByActivityTimeOrdering.AsOrder()
                            .Order(applicationUsageRankingRaw)
                            .Take(widget.DisplayRange)
                            .ToArray();

    }
}
