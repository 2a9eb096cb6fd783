/*
 * Fills an IContainer with default bindings for either a client or a server. It can also bind each
 * type that AssemblyTypeScanner reports as inheriting from a given type.
 */
using Tallarel.Courier.Bootstraper;
using Tallarel.Courier.Extensions;
using Tallarel.Courier.Internals.Rpc;
using Tallarel.Courier.Transports;
using System.Linq;

namespace Tallarel.Courier.Container
{
    class ComponentRegistration
    {
        public static void RegisterDefaultClientServices(IContainer container)
        {
            // The container registers itself so that resolved components can depend on IContainer;
            // logging defaults to the no-op NullCourierLogger.
            container.Register<IContainer>(x => container)
                .Register<ICourierLogger, NullCourierLogger>()
                .Register<IMethodInvoker, MethodInvoker>()
                .Register<ICourierClientConfig, DefaultCourierClientConfig>()
                .Register<Client, Client>();
        }

        public static void RegisterDefaultServerServices(IContainer container)
        {
            container.Register<IContainer>(x => container)
                .Register<ICourierLogger, NullCourierLogger>()
                .Register<ICourierServerConfig, DefaultCourierServerConfig>()
                .Register<IMethodInvoker, MethodInvoker>()
                .Register<Server, Server>();
        }

        public static void RegisterServices<TType>(IContainer container)
        {
            var scanner = new AssemblyTypeScanner();
            var types = scanner.GetAllTypeInheritFrom(typeof(TType)).ToList();
            foreach (var type in types)
            {
                // Each type is bound under every interface it implements, inherited ones included,
                // as Type.GetInterfaces returns them.
                container.Register(type.GetInterfaces(), type);
            }
        }
    }
}
