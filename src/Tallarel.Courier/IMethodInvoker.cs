using System.Collections.Generic;

namespace Tallarel.Courier
{
    /// <summary>
    /// Runs a call received from the peer on the local module that offers it.
    /// </summary>
    public interface IMethodInvoker
    {
        /// <param name="method">Full name of the module interface, a dot, and the method name.</param>
        /// <param name="parameters">The arguments, in the order the method declares them.</param>
        object Invoke(string method, IEnumerable<object> parameters);
    }
}
