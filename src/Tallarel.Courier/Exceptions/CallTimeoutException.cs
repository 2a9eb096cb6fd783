using System;

namespace Tallarel.Courier.Exceptions
{
    /// <summary>
    /// The server did not respond in a timely manner.
    /// </summary>
    public class CallTimeoutException: Exception
    {
        /// <summary>
        /// The caller's prefix goes in front, e.g. "Login" gives "Login: Call timeout."
        /// </summary>
        public CallTimeoutException(string prefixMsg) : base(prefixMsg+": Call timeout.") { }
    }
}
