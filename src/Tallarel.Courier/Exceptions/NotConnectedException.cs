using System;

namespace Tallarel.Courier.Exceptions
{
    /// <summary>
    /// The server can not be accessed.
    /// </summary>
    public class NotConnectedException: Exception
    {
    }
}
