/*
 * Asks for one user group, chosen by id, to be refreshed; it carries the fixed UserGroup
 * partitioning attribute.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Messaging.Partitioning;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.UserGroups.Commands;

[FixedPartitioningStrategy("UserGroup")]
public class RefreshUserGroupCommand : IAsyncCommand
{
    public required int UserGroupId { get; init; }
}
