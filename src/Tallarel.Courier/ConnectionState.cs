namespace Tallarel.Courier
{
    /// <summary>
    /// Connecting lasts from the opened transport until the handshake ends; calls run both ways
    /// only while Connected.
    /// </summary>
    public enum ConnectionState
    {
        Disconnected,
        Connecting,
        Connected
    }
}
