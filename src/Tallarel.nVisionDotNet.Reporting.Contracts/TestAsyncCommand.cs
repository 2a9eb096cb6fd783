/*
 * Asynchronous command carrying only an identifier, tagged with a random partitioning strategy
 * attribute.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Messaging.Partitioning;

namespace Tallarel.nVisionDotNet.Reporting.Contracts;

[RandomPartitioningStrategy(true)]
public class TestAsyncCommand : IAsyncCommand
{
    /// <summary>
    /// Each new instance gets a fresh Guid unless a caller assigns another.
    /// </summary>
    public Guid Id { get; set; } = Guid.NewGuid();
}
