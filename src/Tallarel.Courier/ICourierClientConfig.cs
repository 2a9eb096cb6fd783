namespace Tallarel.Courier
{
    public interface ICourierClientConfig : ICourierBaseConfig
    {
        /// <summary>
        /// Milliseconds Connect waits for the server to accept the handshake.
        /// </summary>
        int ConnectionTimeout { get; }
    }
}
