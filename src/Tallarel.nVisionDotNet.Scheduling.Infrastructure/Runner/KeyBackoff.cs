/*
 * Per-key failure count, backoff deadline and conflict count, which defaults to zero.
 */
using System;

namespace Tallarel.nVisionDotNet.Scheduling.Infrastructure.Runner;

internal readonly record struct KeyBackoff(int Failures, DateTimeOffset Until, int Conflicts = 0)
{
}
