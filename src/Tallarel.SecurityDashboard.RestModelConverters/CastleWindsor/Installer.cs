/*
 * Registers every converter class in this assembly, internal ones included, that implements the
 * REST model converter or update converter generic interfaces. The container can then resolve each
 * one under any interface it implements, with one instance per scope.
 */
using Tallarel.nVision.Web.RestApi.Converters;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.SecurityDashboard.RestModelConverters.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(
                Classes.FromThisAssembly()
                    .IncludeNonPublicTypes()
                    .BasedOn(typeof(IRestModelConverter<,>))
                    .WithServiceAllInterfaces()
                    .LifestyleScoped()
            );

            // Update converters take three type arguments, so they get their own registration with
            // the same scoped lifestyle.
            container.Register(
                Classes.FromThisAssembly()
                    .IncludeNonPublicTypes()
                    .BasedOn(typeof(IRestUpdateModelConverter<,,>))
                    .WithServiceAllInterfaces()
                    .LifestyleScoped()
            );
        }
    }
}
