/*
 * Coalesces wake-ups: a one-slot channel drops extra writes, so any number of Wake calls before a
 * read leaves one pending wake for the single reader.
 */
using System.Threading.Channels;
using Tallarel.nVisionDotNet.Scheduling.App;

namespace Tallarel.nVisionDotNet.Scheduling.Infrastructure.Runner;

internal sealed class JobRunnerSignal : IJobRunnerSignal
{
    private readonly Channel<bool> _channel = Channel.CreateBounded<bool>(new BoundedChannelOptions(1)
    {
        FullMode = BoundedChannelFullMode.DropWrite,
        SingleReader = true
    });

    public void Wake() => _channel.Writer.TryWrite(true);

    public async Task WaitAsync(CancellationToken cancellationToken) => await _channel.Reader.ReadAsync(cancellationToken);
}
