/*
 * Default client settings: a connection timeout of 10000 and an RPC timeout of 60000.
 */
namespace Tallarel.Courier.Container
{
    class DefaultCourierClientConfig: ICourierClientConfig
    {
        public int ConnectionTimeout { get; } = 10000;
        public string Endpoint => throw new System.NotImplementedException();
        public int RpcTimeout { get; } = 60000;
    }
}
