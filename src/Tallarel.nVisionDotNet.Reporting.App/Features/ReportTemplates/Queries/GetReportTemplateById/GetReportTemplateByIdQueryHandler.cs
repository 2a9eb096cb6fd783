/*
 * Loads one report template by id and returns it as a ReportTemplateDto for the mediator pipeline.
 * A single database projection reads the template's fields, its folder and space, and the highest
 * version number. If nothing is found, the handler throws NotFoundException. Otherwise it resolves
 * the creator and updater through the user repository, maps the folder and space with Mapster, and
 * extracts parameters from the layout data. The permission service then sets the favorite flag and
 * fills in permissions on the finished DTO.
 */
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Common.Exceptions;
using Tallarel.nVisionDotNet.Reporting.App.Features.Users.Repositories;
using Tallarel.nVisionDotNet.Reporting.App.Services;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplateFolders;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplateSpaces;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates;
using MediatR;
using MapsterMapper;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.Queries.GetReportTemplateById;

/// <summary>
/// Implementing both interfaces lets the same handler be resolved as an application query handler
/// or as a MediatR request handler.
/// </summary>
public sealed class GetReportTemplateByIdQueryHandler : IQueryHandler<GetReportTemplateByIdQuery, ReportTemplateDto>, IRequestHandler<GetReportTemplateByIdQuery, ReportTemplateDto>
{
    private readonly INVisionDbContext _dbContext;
    private readonly IUserRepository _userRepository;
    private readonly IMapper _mapper;
    private readonly IUserPermissionService _userPermissionService;
    private readonly ILayoutService _layoutService;

    public GetReportTemplateByIdQueryHandler(
        INVisionDbContext dbContext,
        IUserRepository userRepository,
        IMapper mapper,
        IUserPermissionService userPermissionService,
        ILayoutService layoutService)
    {
        _dbContext = dbContext;
        _userRepository = userRepository;
        _mapper = mapper;
        _userPermissionService = userPermissionService;
        _layoutService = layoutService;
    }

    public async Task<ReportTemplateDto> Handle(GetReportTemplateByIdQuery request, CancellationToken cancellationToken)
    {
        // IgnoreQueryFilters bypasses any global filters, so a template they would hide is still
        // returned, and its SoftDeleted value is passed through. VersionNumber is the largest
        // Number among the template's versions; with no versions, FirstOrDefault yields the
        // default of that type.
        var reportTemplate = await _dbContext.ReportTemplates
            .IgnoreQueryFilters()
            .Where(x => x.Id == request.Id)
            .Select(x => new
            {
                x.Id,
                x.CreatedDate,
                x.CreatedBy,
                x.UpdatedDate,
                x.UpdatedBy,
                x.Url,
                x.Name,
                x.Folder,
                Space = x.Folder.Space,
                x.Description,
                x.SoftDeleted,
                x.IsPredefined,
                x.PredefinedSpaceType,
                x.LayoutData,
                VersionNumber = _dbContext.ReportTemplateVersions
                    .Where(version => version.ReportTemplateId == x.Id)
                    .OrderByDescending(version => version.Number)
                    .Select(version => version.Number)
                    .FirstOrDefault()
            })
            .FirstOrDefaultAsync(cancellationToken);

        // Null means no row has the requested Id, even with filters ignored.
        if (reportTemplate is null)
        {
            throw new NotFoundException(request.Id, Contracts.Common.ErrorCode.ReportTemplateNotFound, "Report template not found");
        }

        // Each non-null creator or updater id triggers its own awaited repository lookup, so up to
        // two extra reads follow the query. Parameters is materialized into a list from whatever
        // the layout service extracts from LayoutData.
        var result = new ReportTemplateDto
        {
            Id = reportTemplate.Id,
            CreatedDate = reportTemplate.CreatedDate,
            CreatedBy = reportTemplate.CreatedBy is not null
                ? await _userRepository.GetByIdAsync<Contracts.Users.UserDto>(reportTemplate.CreatedBy.Value, cancellationToken)
                : null,
            UpdatedDate = reportTemplate.UpdatedDate,
            UpdatedBy = reportTemplate.UpdatedBy is not null
                ? await _userRepository.GetByIdAsync<Contracts.Users.UserDto>(reportTemplate.UpdatedBy.Value, cancellationToken)
                : null,
            Url = reportTemplate.Url,
            Name = reportTemplate.Name,
            Folder = _mapper.Map<ReportTemplateFolderDto>(reportTemplate.Folder),
            Space = _mapper.Map<ReportTemplateSpaceSimpleDto>(reportTemplate.Space),
            Description = reportTemplate.Description,
            SoftDeleted = reportTemplate.SoftDeleted,
            VersionNumber = reportTemplate.VersionNumber,
            IsPredefined = reportTemplate.IsPredefined,
            PredefinedSpaceType = reportTemplate.PredefinedSpaceType,
            Parameters = _layoutService.GetLayoutParameters(reportTemplate.LayoutData).ToList(),
        };

        // The favorite flag is set only after the DTO is fully built, using the template's id.
        result.IsFavorite = await _userPermissionService.IsTemplateFavoriteAsync(reportTemplate.Id, cancellationToken);

        // FillPermissions receives the completed DTO, and its return value is what the caller
        // gets.
        return _userPermissionService.FillPermissions(result);
    }
}
