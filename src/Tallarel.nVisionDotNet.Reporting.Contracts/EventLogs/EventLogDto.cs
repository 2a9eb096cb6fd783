using Tallarel.nVisionDotNet.Reporting.Contracts.Users;
using Tallarel.nVisionDotNet.Domain.EventLogs;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs;

public class EventLogDto
{
  public required Guid Id { get; init; }

  public required DateTime CreatedDate { get; init; }

  public required UserDto CreatedBy { get; init; }

  public required EventName Name { get; init; }
  public required EntityType EntityType { get; init; }
  public required Guid EntityId { get; init; }
  public required string EntityName { get; init; }
  public required object Data { get; init; }
}
