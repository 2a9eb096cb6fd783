namespace Tallarel.Courier
{
    /// <summary>
    /// Settings shared by both ends; timeouts are in milliseconds.
    /// </summary>
    public interface ICourierBaseConfig
    {
        string Endpoint { get; }

        /// <summary>
        /// How long a call waits for its result before it fails with a CallTimeoutException.
        /// </summary>
        int RpcTimeout { get; }
    }
}
