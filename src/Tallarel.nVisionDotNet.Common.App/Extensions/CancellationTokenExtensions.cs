/*
 * Links the given token and any extra tokens into a new source that the caller owns and disposes.
 * A null, zero or negative timeout adds no timer, because the lifted comparison is false.
 */
namespace Tallarel.nVisionDotNet.Common.App.Extensions;

public static class CancellationTokenExtensions
{
    public static CancellationTokenSource WithTimeout(this CancellationToken token, TimeSpan? timeout, params CancellationToken[] additionalTokens)
    {
        CancellationTokenSource linkedTokenSource = CancellationTokenSource
            .CreateLinkedTokenSource([token, ..additionalTokens]);

        if (timeout > TimeSpan.Zero)
            linkedTokenSource.CancelAfter(timeout.Value);

        return linkedTokenSource;
    }
}
