/*
 * Logged-on user entry with an id, full name, login name and issue flag, all required.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Responses
{
    public class UserInfoWithIssue
    {
        public required int Id { get; init; }
        public required string FullName { get; init; }
        public required string LoginName { get; init; }
        public required bool IsIssue { get; init; }
    }
}
