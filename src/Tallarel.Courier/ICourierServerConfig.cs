namespace Tallarel.Courier
{
    public interface ICourierServerConfig : ICourierBaseConfig
    {
        /// <summary>
        /// Milliseconds between two pings the server sends to each connection.
        /// </summary>
        int PingInterval { get; }

        /// <summary>
        /// Milliseconds a connection may stay silent before the server closes it.
        /// </summary>
        int PingTimeout { get; }
    }
}
