using System;
using Tallarel.nVisionDotNet.Reporting.Contracts.Users;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets;

public class ReportParameterSetSimpleDto : AuditDto
{
    public required Guid Id { get; init; }
    public required string Name { get; init; }
    public bool ParametersMismatch { get; init; }
}
