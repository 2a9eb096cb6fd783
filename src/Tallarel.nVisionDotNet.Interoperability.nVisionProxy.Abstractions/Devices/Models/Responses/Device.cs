/*
 * Device list entry with identity, addresses, state values, the logged-on users and the ids of the
 * maps it appears on; every member is required, so both collections must be set, even when empty.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Responses
{
    public class Device
    {
        public required int Id { get; init; }
        public required string Type { get; init; }
        public required string Name { get; init; }
        public required string FriendlyName { get; init; }
        public required string DNS { get; init; }
        public required string IP { get; init; }
        public required DeviceState State { get; init; }
        public required AgentState AgentState { get; init; }
        public required IReadOnlyCollection<UserInfoWithIssue> LoggedUsers { get; init; }
        public required IReadOnlyCollection<int> MapIdList { get; init; }
    }
}
