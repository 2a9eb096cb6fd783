/*
 * Gets or sets the call context of the current async flow.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Context;

namespace Tallarel.nVisionDotNet.Common.App.Context;

public interface ICallContextAccessor
{
    CallContext? CallContext { get; set; }
}
