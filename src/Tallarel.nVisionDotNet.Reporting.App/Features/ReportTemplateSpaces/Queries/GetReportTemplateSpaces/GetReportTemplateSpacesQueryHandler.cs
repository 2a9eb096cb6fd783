/*
 * Returns the report template spaces the caller may see, optionally narrowed by a name substring.
 * The caller's role sets visibility: report admins see every space, and other users see predefined
 * spaces, spaces visible to everyone, and admin-and-user-group spaces linked to one of their
 * operator groups. Matching rows are projected to simple DTOs inside the database query. Each DTO
 * then has its permission flags filled before the list is returned.
 */
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Common.App;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Services;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplateSpaces;
using Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces;
using Microsoft.EntityFrameworkCore;
using Mapster;
using MapsterMapper;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateSpaces.Queries.GetReportTemplateSpaces;

public sealed class GetReportTemplateSpacesQueryHandler : IQueryHandler<GetReportTemplateSpacesQuery,
    IReadOnlyCollection<ReportTemplateSpaceSimpleDto>>
{
    private INVisionDbContext dbContext;
    private IMapper mapper;
    private CallContext callContext;
    private IUserPermissionService userPermissionService;

    public GetReportTemplateSpacesQueryHandler(
        INVisionDbContext dbContext,
        IMapper mapper,
        CallContext callContext,
        IUserPermissionService userPermissionService)
    {
        this.dbContext = dbContext;
        this.mapper = mapper;
        this.callContext = callContext;
        this.userPermissionService = userPermissionService;
    }

    public async Task<IReadOnlyCollection<ReportTemplateSpaceSimpleDto>> Handle(GetReportTemplateSpacesQuery request,
        CancellationToken cancellationToken)
    {
        // Groups are loaded once up front so the query can test membership with a plain list in
        // the filter.
        var isAdmin = callContext.HasRole(NVisionRoles.ReportAdmin);
        // Admins get an empty list because isAdmin already short-circuits the filter. For anyone
        // else, UserId must have a value, or the Value access throws.
        var operatorGroupIds = isAdmin ? [] : await userPermissionService.GetOperatorGroupsIds(callContext.UserId!.Value, cancellationToken);
        
        // A null or empty Name skips the name filter; otherwise "rep" becomes LIKE '%rep%' and
        // matches any name containing it.
        var spaces = await dbContext.ReportTemplateSpaces
            .Where(x => string.IsNullOrEmpty(request.Name) 
                        || EF.Functions.Like(x.Name, $"%{request.Name}%"))
            .Where(x => isAdmin || x.IsPredefined || x.Visibility == ReportTemplateSpaceVisibility.Everyone
                || x.Visibility == ReportTemplateSpaceVisibility.AdminAndUserGroup && x.UserGroups.Any(y => operatorGroupIds.Contains(y.UserGroupId)))
            .ProjectToType<ReportTemplateSpaceSimpleDto>()
            .ToListAsync(cancellationToken);

        // Flags are set per space in memory after the list is loaded, since the mapping ignores
        // them.
        foreach (var space in spaces)
        {
            userPermissionService.FillPermissions(space);
        }
        
        return spaces;
    }
}
