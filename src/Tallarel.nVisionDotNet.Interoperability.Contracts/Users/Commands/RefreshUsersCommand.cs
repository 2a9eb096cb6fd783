/*
 * Memberless user refresh command, also partitioned under the fixed UserGroup key.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Messaging.Partitioning;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Commands;

[FixedPartitioningStrategy("UserGroup")]
public class RefreshUsersCommand : IAsyncCommand
{
}
