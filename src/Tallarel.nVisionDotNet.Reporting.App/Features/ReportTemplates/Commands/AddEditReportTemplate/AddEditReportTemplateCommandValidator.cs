/*
 * FluentValidation rules for the add/edit template command. Url, name and description use shared
 * template rules, and LayoutData and FolderId must be non-empty.
 */
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.CommonRules;
using FluentValidation;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.Commands.AddEditReportTemplate;

public sealed class AddEditReportTemplateCommandValidator : AbstractValidator<AddEditReportTemplateCommand>
{
    public AddEditReportTemplateCommandValidator()
    {
        RuleFor(x => x.Url)
            .ReportTemplateUrl();
        
        RuleFor(x => x.Name)
            .ReportTemplateName();

        // NotEmpty on a byte array rejects both null and a zero-length array.
        RuleFor(x => x.LayoutData)
            .NotEmpty();
        
        // For a Guid, NotEmpty rejects Guid.Empty.
        RuleFor(x => x.FolderId)
            .NotEmpty();

        RuleFor(x => x.Description)
            .ReportTemplateDescription();
    }
}
