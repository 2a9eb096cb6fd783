using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.Domain.ReportTemplates;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Services;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates;
using Tallarel.nVisionDotNet.Reporting.Contracts.Search;
using MapsterMapper;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.Search.Queries;

public record SearchQuery : PageQuery<SearchResult>
{
    public required string Phrase { get; init; }
}

public sealed class SearchQueryHandler(INVisionDbContext dbContext, IMapper mapper, IUserPermissionService userPermissionService, CallContext callContext) : IQueryHandler<SearchQuery, PageResult<SearchResult>>
{
    /// <summary>
    /// Sorts the current user's templates first, then exact, prefix and substring name matches,
    /// before applying paging.
    /// </summary>
    public async Task<PageResult<SearchResult>> Handle(SearchQuery request, CancellationToken cancellationToken)
    {
        // remove duplicates from search phrase (for example: tmp tmp -> tmp as for 2 search contition you get the same results as for 1)
        var phrase = SearchSyntax.GetBaseWords(request.Phrase.Trim().Replace("*", "?").ToLower()) ?? "";

        // These group ids are read but not used by the query below.
        var operatorGroupIds = await dbContext.Database.SqlQueryRaw<int>($@"SELECT ""Id"" AS ""Value"" FROM interoperability.""UserGroups"" WHERE ""Deleted"" = false").ToArrayAsync(cancellationToken: cancellationToken);
        // The first key is an exact match of the name with the whole lowercased phrase, whereas
        // the later keys lower-case the name before matching. For user 5 searching "tmp", the
        // user's own template "tmp" outranks another user's "tmp report".
        return (await dbContext.ReportTemplates
            .OrderByDescending(e => e.Name == phrase && e.CreatedBy == callContext.UserId)
            .ThenByDescending(e => e.Name.ToLower().StartsWith(phrase) && e.CreatedBy == callContext.UserId)
            .ThenByDescending(e => EF.Functions.Like(e.Name.ToLower(), $"%{phrase}%") && e.CreatedBy == callContext.UserId)
            .ThenByDescending(e => e.Name.ToLower().StartsWith(phrase))
            .ThenByDescending(e => EF.Functions.Like(e.Name.ToLower(), $"%{phrase}%"))
            .Include(e => e.CreatedByUser)
            .Include(e => e.UpdatedByUser)
            .Include(e => e.Folder)
            .ThenInclude(e => e.Space)
            .Select(template => new { Template = template, Schedule = dbContext.ReportSchedules.FirstOrDefault(e => e.TemplateId == template.Id) })
            .Where(e => EF.Functions.Like(e.Template.Name.ToLower(), $"%{phrase}%"))
            .ToPagesAsync(request.PageNumber, request.PageSize, cancellationToken))
            .TransformResults(x => new SearchResult
            {
                Template = userPermissionService.FillPermissions(mapper.Map<ReportTemplateSimpleDto>(x.Template)),
                Schedule = x.Schedule is null ? null : mapper.Map<Contracts.ReportSchedules.ReportScheduleSimpleDto>(x.Schedule)
            });
    }
}
