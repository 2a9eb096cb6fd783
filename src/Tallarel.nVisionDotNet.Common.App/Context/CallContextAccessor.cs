/*
 * Holds the call context per async flow through an AsyncLocal holder. Setting a value first
 * empties the old holder, so flows that carried it also see null. Assigning null leaves only that
 * emptied holder in place.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using System.Threading;

namespace Tallarel.nVisionDotNet.Common.App.Context;

internal class CallContextAccessor : ICallContextAccessor
{
    private static readonly AsyncLocal<CallContextHolder?> CallContextCurrent = new();

    public CallContext? CallContext
    {
        get => CallContextCurrent.Value?.CallContext;
        set
        {
            var holder = CallContextCurrent.Value;
            if(holder is not null)
            {
                holder.CallContext = null;
            }

            if(value is not null)
            {
                CallContextCurrent.Value = new CallContextHolder { CallContext = value };
            }
        }
    }

    private sealed class CallContextHolder
    {
        public CallContext? CallContext;
    }
}
