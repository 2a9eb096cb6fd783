/*
 * Default server settings: a ping interval of 5000, a ping timeout of 60000 and an RPC timeout of
 * 60000.
 */
namespace Tallarel.Courier.Container
{
    class DefaultCourierServerConfig: ICourierServerConfig
    {
        public string Endpoint => throw new System.NotImplementedException();

        public int PingInterval { get; } = 5000;
        public int PingTimeout { get; } = 60000;
        public int RpcTimeout { get; } = 60000;
    }
}
