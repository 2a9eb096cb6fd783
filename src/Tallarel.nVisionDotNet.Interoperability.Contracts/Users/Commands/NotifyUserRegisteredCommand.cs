/*
 * Signals that a user registered, carrying the user id and activation token; it is a positional
 * record with UserGroup partitioning.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Messaging.Partitioning;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Commands;

[FixedPartitioningStrategy("UserGroup")]
public record NotifyUserRegisteredCommand(int UserId, string ActivationToken) : IAsyncCommand;
