using System;
using Tallarel.nVisionDotNet.Reporting.Contracts.Users;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates;

public class ReportTemplateVersionDto
{
    public required int VersionNumber { get; init; }
    public required DateTime CreatedDate { get; init; }
    public required UserDto CreatedBy { get; init; }
}
