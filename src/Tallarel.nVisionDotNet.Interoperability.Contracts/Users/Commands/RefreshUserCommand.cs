/*
 * Asks for one user to be refreshed by id, under the same UserGroup partitioning attribute as the
 * group commands.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Messaging.Partitioning;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Commands;

[FixedPartitioningStrategy("UserGroup")]
public class RefreshUserCommand : IAsyncCommand
{
    public required int UserId { get; init; }
}
