/*
 * Adds or edits a report template, keyed by its Url. It first requires the target folder to exist.
 * It then looks for a template with the same Url, including rows hidden by query filters. If one
 * is found, the template is renamed, moved and re-described, and it gets a new layout version only
 * when the bytes differ. If none is found, a new template is created and added to the context.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Common.Exceptions;
using Tallarel.nVisionDotNet.Reporting.App.Extensions;
using Tallarel.nVisionDotNet.Reporting.App.Services;
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;
using Tallarel.nVisionDotNet.Domain.ReportTemplates;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.Commands.AddEditReportTemplate;

public sealed class AddEditReportTemplateCommandHandler : ICommandHandler<AddEditReportTemplateCommand, string>
{
    private INVisionDbContext dbContext;
    private ILayoutService layoutService;
    private IUserPermissionService userPermissionService;

    public AddEditReportTemplateCommandHandler(
        INVisionDbContext dbContext,
        ILayoutService layoutService,
        IUserPermissionService userPermissionService)
    {
        this.dbContext = dbContext;
        this.layoutService = layoutService;
        this.userPermissionService = userPermissionService;
    }
    
    public async Task<string> Handle(AddEditReportTemplateCommand command, CancellationToken cancellationToken)
    {
        // The folder is read only to check that it exists and to pass it to Move or use its Id, so
        // it is not tracked.
        var folder = await dbContext.ReportTemplateFolders
            .AsNoTracking()
            .FirstOrDefaultAsync(x => x.Id == command.FolderId, cancellationToken);
        
        if (folder is null)
        {
            throw new ApplicationRuleException(
                ErrorCode.ReportTemplateFolderNotFound,
                additionalData: new { Id = command.FolderId },
                message: $"Folder with id {command.FolderId} not found.");
        }
        
        // IgnoreQueryFilters makes the Url lookup also match rows that the context's global
        // filters would normally hide, so such a row is edited instead of getting a duplicate Url.
        var reportTemplate = await dbContext.ReportTemplates
            .IgnoreQueryFilters()
            .FirstOrDefaultAsync(x => x.Url == command.Url, cancellationToken);

        if (reportTemplate is not null)
        {
            // A predefined template can be changed only when the permission service allows it.
            // Other templates skip this check.
            if (reportTemplate.IsPredefined && !userPermissionService.CanEditPredefinedTemplate())
            {
                throw new ApplicationRuleException(
                    ErrorCode.CannotEditPredefinedTemplate, 
                    additionalData: new { reportTemplate.Id },
                    message: $"Cannot edit predefined template with id {reportTemplate.Id}.");
            }
            
            reportTemplate
                .Rename(command.Name)
                .Move(folder)
                .SetDescription(command.Description);

            // Layouts are compared byte by byte, so resaving identical bytes creates no new
            // version.
            if (!reportTemplate.LayoutData.SequenceEqual(command.LayoutData))
            {
                // The next version number is the count of stored versions plus one; for example,
                // three existing versions make this version 4.
                var version = await dbContext.ReportTemplateVersions
                    .CountAsync(x => x.ReportTemplateId == reportTemplate.Id, cancellationToken) + 1;
                
                // Schema change detection gets the old and new layout bytes before SetLayout
                // replaces the old ones.
                var hasSchemaChanged = layoutService.HasSchemaChanged(reportTemplate.LayoutData, command.LayoutData);
                
                reportTemplate.SetLayout(command.LayoutData, version, hasSchemaChanged);
            }
        }
        else
        {
            reportTemplate = ReportTemplate.Create(
                command.Url,
                command.Name,
                command.LayoutData,
                folder.Id,
                command.Description);
            
            await dbContext.ReportTemplates.AddAsync(reportTemplate, cancellationToken);
        }
        
        // The Url is returned in both branches; it is the command's Url, since the lookup matched
        // on it or the create used it.
        return reportTemplate.Url;
    }
}
