using System.Collections.Generic;
using Tallarel.nVisionDotNet.Reporting.Contracts.Users;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportSchedules;

public class ReportRecipientDto
{
    public IReadOnlyCollection<string> EmailAddresses { get; init; } = [];
    public IReadOnlyCollection<UserDto> Users { get; init; } = [];
}
