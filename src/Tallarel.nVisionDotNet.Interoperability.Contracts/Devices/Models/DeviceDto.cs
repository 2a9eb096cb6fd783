/*
 * List-entry shape for a device, holding its state, agent state, logged-in users and map IDs.
 * UserInfoWithIssueDto describes each logged-in user and carries an issue flag.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Models;

public class DeviceDto
{
    public required int Id { get; init; }
    public required string Type { get; init; }
    public required string Name { get; init; }
    public required string FriendlyName { get; init; }
    public required string Dns { get; init; }
    public required string Ip { get; init; }
    public required DeviceState State { get; init; }
    public required AgentState AgentState { get; init; }
    public required IReadOnlyCollection<UserInfoWithIssueDto> LoggedUsers { get; init; }
    /// <summary>
    /// Holds IDs of the same kind that GetMapDevicesQuery filters on through MapId.
    /// </summary>
    public required IReadOnlyCollection<int> MapIdList { get; init; }
}

public class UserInfoWithIssueDto
{
    public required int Id { get; init; }
    public required string FullName { get; init; }
    public required string LoginName { get; init; }
    public required bool IsIssue { get; init; }
}
