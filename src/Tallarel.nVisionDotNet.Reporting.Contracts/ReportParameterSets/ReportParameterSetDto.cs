using System;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;
using Tallarel.nVisionDotNet.Reporting.Contracts.Users;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets;

public class ReportParameterSetDto : AuditDto
{
    public required Guid Id { get; init; }
    public required string Name { get; init; }
    public required ReportParameterDto[] Parameters { get; init; }
    public bool ParametersMismatch { get; init; }
}
