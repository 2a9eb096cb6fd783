/*
 * Carries the id of an existing folder and the name to give it; the command returns no value.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Messaging;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateFolders.Commands.EditReportTemplateFolder;

public class EditReportTemplateFolderCommand : ICommand
{
    public Guid Id { get; init; }

    public required string Name { get; init; }
}
