/*
 * End-user creation request needing an e-mail, a full name and a password, with no session token.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models.Requests
{
    public class CreateEndUserRequest
    {
        public required string Email { get; init; }
        public required string FullName { get; init; }
        public required string Password { get; init; }
    }
}
