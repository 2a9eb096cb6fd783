/*
 * Asks for removal of the folder with the given Id; the command returns no value.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Messaging;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateFolders.Commands.DeleteReportTemplateFolder;

public record DeleteReportTemplateFolderCommand(Guid Id) : ICommand;
