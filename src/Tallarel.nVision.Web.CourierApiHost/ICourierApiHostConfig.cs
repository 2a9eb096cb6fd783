namespace Tallarel.nVision.Web.CourierApiHost
{
    /// <summary>
    /// Configuration of the courier api server.
    /// </summary>
    public interface ICourierApiHostConfig
    {
        /// <summary>The endpoint on which the API server would respond</summary>
        string CourierApiEndpoint { get; }
        /// <summary> Represents the interval between each ping. </summary>
        int CourierApiPingInterval { get; }
        /// <summary> Represents the waiting time before closing the connection. </summary>
        int CourierApiPingTimeout { get; }
        /// <summary> Represents the waiting time before throwing a timeout exception.</summary>
        int CourierApiRpcTimeout { get; }
    }
}
