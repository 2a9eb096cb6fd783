/*
 * Shared system context with user id 0, system-user flag true and scheduled-job kind.
 */
namespace Tallarel.nVisionDotNet.Common.Contracts.Context;

public static class SystemCallContext
{
    public static CallContext Instance { get; } = new CallContext(0, true, null, null, null, ExecutionContextType.ScheduledJob);
}
