/*
 * Remote device entry: the identity and address fields are required, the VNC flag defaults to
 * false, and the department and agent ids stay null when absent.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Responses
{
    public class RemoteDevice
    {
        public required int Id { get; init; }
        public required string Name { get; init; }
        public required string FriendlyName { get; init; }
        public required string Dns { get; init; }
        public required string Ip { get; init; }
        public bool IsVncEnabled { get; init; }
        public int? DepartmentId { get; init; }
        public Guid? AgentId { get; init; }
    }
}
