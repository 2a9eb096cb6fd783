/*
 * Lists message kinds, numbered from zero in declared order, so Error is 0 and Changed is 14.
 */
namespace Tallarel.Courier.Internals
{
    public enum MessageType
    {
        Error,
        Connect,
        Connected,
        Failed,
        Ping,
        Pong,
        Method,
        Result,
        Sub,
        Unsub,
        Nosub,
        Ready,
        Added,
        Removed,
        Changed
    }
}
