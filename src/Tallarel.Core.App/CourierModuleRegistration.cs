using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Tallarel.Core.Domain.Interface.Courier;

namespace Tallarel.Core.App
{
    public static class CourierModuleRegistration
    {
        /// <summary>
        /// Registers the remote module interface T as a proxy with no target: each call on it goes
        /// to the ICourierApiInterceptor, which runs it on the connected nVision client.
        /// </summary>
        public static void RegisterCourierModule<T>(this IWindsorContainer container) where T : class
        {
            container.Register(Component.For<T>().Interceptors<ICourierApiInterceptor>());
        }
    }
}
