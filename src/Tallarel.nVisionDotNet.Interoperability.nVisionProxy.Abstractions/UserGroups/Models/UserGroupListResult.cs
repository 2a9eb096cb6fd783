/*
 * Wraps the remote user groups in one required collection, set only at initialization.
 */
using System.Collections.Generic;

namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.UserGroups.Models
{
    public class UserGroupListResult
    {
        public required ICollection<RemoteUserGroup> List { get; init; }
    }
}
