/*
 * Memberless refresh command for user groups, carrying the same fixed UserGroup partitioning
 * attribute.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Messaging.Partitioning;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.UserGroups.Commands;

[FixedPartitioningStrategy("UserGroup")]
public class RefreshUserGroupsCommand : IAsyncCommand;
