/*
 * Command that deletes the report template space with the given id and returns no value.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateSpaces.Commands.DeleteReportTemplateSpace;

public record DeleteReportTemplateSpaceCommand(Guid Id) : ICommand
{
}
