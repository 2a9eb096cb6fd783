/*
 * Loads one report template space and returns it as a DTO holding the full tree of its folders,
 * templates, parameter sets and schedules. Handle loads the space and checks access. It then loads
 * every folder, template, parameter set and schedule of that space in four flat queries.
 * ToFolderDto builds the tree recursively from those in-memory lists, starting at the root
 * folders, and ToTemplateDto attaches each template's parameter sets and mapped schedules. The
 * tree and space-wide counts are mapped to the space DTO and passed through FillPermissions.
 */
using Tallarel.nVisionDotNet.Common.App.Queries;
using MapsterMapper;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Common.Exceptions;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.Services;
using Tallarel.nVisionDotNet.Reporting.App.Services;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportSchedules;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplateFolders;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplateSpaces;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates;
using Tallarel.nVisionDotNet.Domain.ReportParameterSets;
using Tallarel.nVisionDotNet.Domain.ReportSchedules;
using Tallarel.nVisionDotNet.Domain.ReportTemplateFolders;
using Tallarel.nVisionDotNet.Domain.ReportTemplates;
using Tallarel.nVisionDotNet.Reporting.App.Extensions;
using Tallarel.nVisionDotNet.Reporting.Contracts.Users;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateSpaces.Queries.GetReportTemplateSpaceById;

public sealed class GetReportTemplateSpaceByIdQueryHandler(
    INVisionDbContext dbContext,
    IUserPermissionService userPermissionService,
    IReportScheduleMapService scheduleMapper,
    IMapper mapper,
    ILogger<GetReportTemplateSpaceByIdQueryHandler> logger) : IQueryHandler<GetReportTemplateSpaceByIdQuery, ReportTemplateSpaceDto>
{
    public async Task<ReportTemplateSpaceDto> Handle(GetReportTemplateSpaceByIdQuery request, CancellationToken cancellationToken)
    {
        var space = await dbContext.ReportTemplateSpaces
            .Include(x => x.UserGroups)
            .Include(x => x.CreatedByUser)
            .Include(x => x.UpdatedByUser)
            .FirstOrDefaultAsync(x => x.Id == request.Id, cancellationToken);

        // A missing space and a space the current user cannot access raise the same
        // NotFoundException, so a caller cannot tell the two cases apart.
        if (space == null || !await userPermissionService.CurrentUserHasSpaceAccess(space, cancellationToken))
        {
            throw new NotFoundException(
                request.Id,
                Contracts.Common.ErrorCode.ReportTemplateSpaceNotFound,
                $"Report template space with ID {request.Id} not found.");
        }

        // Each of the four loads filters by space through its navigation chain and sorts by name.
        // The later per-parent Where filters keep list order, so every level of the tree comes out
        // sorted by name.
        var folders = await dbContext.ReportTemplateFolders
            .Where(x => x.SpaceId == request.Id)
            .OrderBy(x => x.Name)
            .ToListAsync(cancellationToken);

        // Creator and updater users are included for templates and parameter sets because their
        // mapping reads them. Schedules are loaded without includes.
        var templates = await dbContext.ReportTemplates
            .Include(x => x.CreatedByUser)
            .Include(x => x.UpdatedByUser)
            .Where(x => x.Folder.SpaceId == request.Id)
            .OrderBy(x => x.Name)
            .ToListAsync(cancellationToken);

        var parameters = await dbContext.ReportParameterSets
            .Include(x => x.CreatedByUser)
            .Include(x => x.UpdatedByUser)
            .Where(x => x.Template.Folder.SpaceId == request.Id)
            .OrderBy(x => x.Name)
            .ToListAsync(cancellationToken);

        var schedules = await dbContext.ReportSchedules
            .Where(x => x.Template.Folder.SpaceId == request.Id)
            .OrderBy(x => x.Name)
            .ToListAsync(cancellationToken);

        var foldersDto = new List<ReportTemplateFolderTreeDto>(folders.Count);

        // Only folders without a ParentId start the tree. Every other folder is reached only
        // through its parent's recursion in ToFolderDto.
        foreach (var folder in folders.Where(f => !f.ParentId.HasValue))
        {
            foldersDto.Add(await ToFolderDto(folder, folders, templates, parameters, schedules));
        }

        // The counts are totals for the whole space, taken from the flat lists rather than per
        // folder. For example, 3 folders holding 5 templates with 2 schedules give 5 and 2.
        return userPermissionService.FillPermissions(mapper.Map<ReportTemplateSpaceDto>((space, foldersDto, templates.Count, schedules.Count)));
    }

    /// <summary>
    /// Works depth-first: child folders are built before the folder's own templates, and each call
    /// rescans the full lists. It expects ParentId links to form a tree, because a cycle would
    /// recurse without stopping.
    /// </summary>
    private async ValueTask<ReportTemplateFolderTreeDto> ToFolderDto(
        ReportTemplateFolder folder,
        ICollection<ReportTemplateFolder> allFolders,
        ICollection<ReportTemplate> templates,
        ICollection<ReportParameterSet> parameters,
        ICollection<ReportSchedule> schedules)
    {
        List<ReportTemplateFolderTreeDto> foldersDto = new(allFolders.Count);
        foreach (var childFolder in allFolders.Where(f => f.ParentId == folder.Id))
        {
            foldersDto.Add(await ToFolderDto(childFolder, allFolders, templates, parameters, schedules));
        }
    
        List<ReportTemplateTreeDto> templatesDto = new(allFolders.Count);
        foreach (var template in templates.Where(f => f.FolderId == folder.Id))
        {
            templatesDto.Add(await ToTemplateDto(template, schedules, parameters));
        }

        return new ReportTemplateFolderTreeDto
        {
            Id = folder.Id,
            Name = folder.Name,
            Folders = foldersDto,
            ReportTemplates = templatesDto,
            CanEdit = !folder.IsPredefined,
            CanMove = !folder.IsPredefined,
            CanDelete = !folder.IsPredefined,
        };
    }

    private async ValueTask<ReportTemplateTreeDto> ToTemplateDto(
        ReportTemplate template,
        ICollection<ReportSchedule> schedules,
        ICollection<ReportParameterSet> parameters)
    {
        var parametersDto = parameters
            .Where(x => x.TemplateId == template.Id)
            .Select(x => new ReportParameterSetDto
            {
                Id = x.Id,
                Name = x.Name,
                Parameters = x.ParametersJson.DeserializeParameter(logger, false),
                ParametersMismatch = x.ParametersSchemaVersion != template.ParametersSchemaVersion,
                CreatedDate = x.CreatedDate,
                CreatedBy = mapper.Map<UserDto>(x.CreatedByUser),
                UpdatedDate = x.UpdatedDate,
                UpdatedBy = mapper.Map<UserDto>(x.UpdatedByUser),
            }).ToList();

        var schedulesDto = new List<ReportScheduleDto>();
        // ToList copies the matches first. Schedules are then mapped one at a time through the
        // async mapper with CancellationToken.None, so the request's token does not reach that
        // mapping.
        foreach (var schedule in schedules.Where(x => x.TemplateId == template.Id).ToList())
        {
            schedulesDto.Add(await scheduleMapper.MapAsync(schedule, CancellationToken.None));
        }

        var templateDto = mapper.Map<ReportTemplateTreeDto>((template, schedulesDto, parametersDto));
        // Template permissions follow its folder's IsPredefined flag. Folder is not in the
        // templates query's Include list, so this relies on EF Core fixing up the navigation from
        // the folders loaded earlier by the same context.
        templateDto.CanEdit = templateDto.CanMove = templateDto.CanDelete = !template.Folder.IsPredefined;
        return templateDto;
    }
}
