/*
 * Static entry point that builds a Client or Server from a fresh container made by a shared
 * factory. The caller's registrations run first, then the default services for the chosen side,
 * then the CourierModule services, and only then is the root type resolved. The factory is
 * process-wide static state, so SetContainerFactory changes every later call, including calls from
 * other threads.
 */
using System;
using Tallarel.Courier.Container;

namespace Tallarel.Courier
{
    public static class CourierHub
    {
        private static Func<IContainer> _containerFactory { get; set; } = () => new DefaultServiceProvider();

        public static Client CreateClient(Action<IServiceRegister> registerServices)
        {
            var container = _containerFactory();
            // The callback is optional here, and a null callback skips caller registration.
            registerServices?.Invoke(container);

            ComponentRegistration.RegisterDefaultClientServices(container);

            ComponentRegistration.RegisterServices<CourierModule>(container);

            return container.Resolve<Client>();
        }

        public static Server CreateServer(Action<IServiceRegister> registerServices = null)
        {
            var container = _containerFactory();
            registerServices?.Invoke(container);

            ComponentRegistration.RegisterDefaultServerServices(container);

            ComponentRegistration.RegisterServices<CourierModule>(container);

            return container.Resolve<Server>();
        }

        public static void RegisterServices(Action<IServiceRegister> registerServices)
        {
            var container = _containerFactory();

            // Unlike the create methods, this invokes the callback without a null check, so it
            // must not be null.
            registerServices(container);
        }

        public static void SetContainerFactory(Func<IContainer> containerFactory)
        {
            _containerFactory = containerFactory;
        }
    }
}
