/*
 * Declares whether pending migrations run at startup, and the start time limit.
 */
using System;

namespace Tallarel.nVision.Web
{
    public interface IServiceConfig
    {
        bool ApplyPendingMigrationsOnStart { get; }
        TimeSpan StartTimeout { get; }
    }
}
