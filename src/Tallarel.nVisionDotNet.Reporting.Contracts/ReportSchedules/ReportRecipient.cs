using System.Collections.Generic;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportSchedules;

public class ReportRecipient
{
    public IReadOnlyCollection<string> EmailAddresses { get; init; } = [];
    public IReadOnlyCollection<int> Users { get; init; } = [];
}
