/*
 * Wraps the remote users in one required collection, fixed after initialization.
 */
using System.Collections.Generic;

namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models
{
    public class UserListResult
    {
        public required ICollection<RemoteUser> List { get; init; }
    }
}
