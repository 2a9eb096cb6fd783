/*
 * Answers two folder-list queries: one across all spaces and one limited to a single space. Each
 * public Handle builds an untracked query and narrows it by exact name when the name is not blank,
 * and by parent when a parent id is given. It then passes the query to the private Handle, which
 * sorts by name and projects rows into DTOs. The edit, move and delete flags are true only for
 * report admins viewing folders that are not predefined.
 */
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Common.App;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Domain.ReportTemplateFolders;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplateFolders;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateFolders.Queries.GetReportTemplateFolders;

public class GetReportTemplateFoldersQueryHandler(INVisionDbContext dbContext, CallContext callContext)
    : IQueryHandler<GetReportTemplateFoldersQuery, IReadOnlyCollection<ReportTemplateFolderDto>>,
        IQueryHandler<GetSpaceReportTemplateFoldersQuery, IReadOnlyCollection<ReportTemplateFolderDto>>
{
    public async Task<IReadOnlyCollection<ReportTemplateFolderDto>> Handle(
        GetReportTemplateFoldersQuery request,
        CancellationToken cancellationToken)
    {
        var query = dbContext.ReportTemplateFolders
            .AsNoTracking();

        if (!string.IsNullOrWhiteSpace(request.Name))
        {
            // This is exact equality, not a substring match, and a blank or whitespace-only name
            // adds no filter.
            query = query.Where(x => x.Name == request.Name);
        }

        // A null ParentId adds no parent filter, so root and nested folders both come back, not
        // just root folders.
        if (request.ParentId.HasValue)
        {
            query = query.Where(x => x.ParentId == request.ParentId);
        }

        return await Handle(query, cancellationToken);
    }

    public async Task<IReadOnlyCollection<ReportTemplateFolderDto>> Handle(
        GetSpaceReportTemplateFoldersQuery request,
        CancellationToken cancellationToken)
    {
        var query = dbContext.ReportTemplateFolders
            .AsNoTracking()
            .Where(x => x.SpaceId == request.SpaceId);

        if (!string.IsNullOrWhiteSpace(request.Name))
        {
            query = query.Where(x => x.Name == request.Name);
        }

        if (request.ParentId.HasValue)
        {
            query = query.Where(x => x.ParentId == request.ParentId);
        }

        return await Handle(query, cancellationToken);
    }

    private async Task<IReadOnlyCollection<ReportTemplateFolderDto>> Handle(
        IQueryable<ReportTemplateFolder> query,
        CancellationToken cancellationToken)
    {
        // The role is checked once in memory, and its result goes into the SQL projection as a
        // constant. For example, an admin gets CanEdit true for an ordinary folder and false for a
        // predefined one.
        var isAdmin = callContext.HasRole(NVisionRoles.ReportAdmin);

        return await query
            .OrderBy(folder => folder.Name)
            .Select(folder => new ReportTemplateFolderDto
            {
                Id = folder.Id,
                Name = folder.Name,
                SpaceId = folder.SpaceId,
                ParentId = folder.ParentId,
                CanDelete = isAdmin && !folder.IsPredefined,
                CanEdit = isAdmin && !folder.IsPredefined,
                CanMove = isAdmin && !folder.IsPredefined
            }).ToListAsync(cancellationToken);
    }
}
