/*
 * A ConnectionException subtype that adds nothing, so catching ConnectionException also catches
 * it.
 */
namespace Tallarel.Courier.Exceptions
{
    public class ConnectionTimeoutException: ConnectionException
    {

    }
}
