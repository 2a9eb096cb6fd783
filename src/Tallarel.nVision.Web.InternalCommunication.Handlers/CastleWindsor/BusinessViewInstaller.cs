/*
 * Windsor installer that registers three productivity handlers by their concrete types and every
 * presenter in this assembly. All use the scoped lifestyle, so the container hands out one
 * instance per scope.
 */
using Tallarel.nVision.Web.InternalCommunication.Handlers.BusinessView;
using Tallarel.nVision.Web.InternalCommunication.Handlers.Presenters;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.nVision.Web.InternalCommunication.Handlers.CastleWindsor
{
    public class BusinessViewInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(Component.For<ProductivityUsersMostProductiveIndexHandler>().LifestyleScoped());
            container.Register(Component.For<ProductivityUsersMostUnProductiveIndexHandler>().LifestyleScoped());
            container.Register(Component.For<ProductivityUsersMostUnProductiveTimeHandler>().LifestyleScoped());

            // Convention scan: each class here that implements IHandlePresenter<,> is registered
            // under all its interfaces. That is how the handler's presenter constructor argument
            // gets resolved.
            container.Register(Classes.FromThisAssembly()
                .BasedOn(typeof(IHandlePresenter<,>))
                .WithService.AllInterfaces()
                .LifestyleScoped()
            );
        }
    }
}
