using System;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.Users;

public abstract class AuditDto
{
    public required DateTime CreatedDate { get; init; }
    public required UserDto CreatedBy { get; init; }
    public required DateTime? UpdatedDate { get; init; }
    public required UserDto? UpdatedBy { get; init; }
}
