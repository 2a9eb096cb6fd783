using Castle.MicroKernel.Registration;
using Castle.Windsor;

namespace Tallarel.nVision.Web
{
    /// <summary>
    /// Registers a settings class of the service as one instance under its own type and every
    /// interface it implements, so each module's components find their settings by interface.
    /// </summary>
    public static class ConfigRegistration
    {
        public static void AddConfig<T>(this IWindsorContainer container) where T : class
        {
            container.Register(Component.For<T>().Forward(typeof(T).GetInterfaces()).LifestyleSingleton());
        }
    }
}
