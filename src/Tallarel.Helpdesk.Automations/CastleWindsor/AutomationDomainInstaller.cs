/*
 * Registers the automation domain with a Castle Windsor container: the repositories, the executor,
 * the targets provider, the action order, the executor table and the context provider. Each one is
 * scoped, so a single instance is shared within a scope. It also registers every IFilterBuilder in
 * this assembly under the IFilterBuilder service.
 */
using Tallarel.Helpdesk.Automations.AutomationRuns;
using Tallarel.Helpdesk.Automations.Base;
using Tallarel.Helpdesk.Automations.Tickets.FilterBuilders;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.Helpdesk.Automations.CastleWindsor
{
  public class AutomationDomainInstaller : IWindsorInstaller
  {
    public void Install(IWindsorContainer container, IConfigurationStore store)
    {
      container.Register(Component.For<IAutomationRepository>().ImplementedBy<AutomationRepository>().LifestyleScoped());
      container.Register(Component.For<IAutomationRunRepository>().ImplementedBy<AutomationRunRepository>().LifestyleScoped());
      container.Register(Component.For<IAutomationActionRunRepository>().ImplementedBy<AutomationActionRunRepository>().LifestyleScoped());
      container.Register(Component.For<IAutomationExecutor>().ImplementedBy<AutomationExecutor>().LifestyleScoped());
      container.Register(Component.For<IAutomationTargetsProvider>().ImplementedBy<AutomationTargetsProvider>().LifestyleScoped());
      container.Register(Component.For<IAutomationActionOrder>().ImplementedBy<AutomationActionOrder>().LifestyleScoped());
      // AutomationExecutor depends on the abstract BaseAllActionExecutors, so that type is mapped
      // to AllActionExecutors here.
      container.Register(Component.For<BaseAllActionExecutors>().ImplementedBy<AllActionExecutors>().LifestyleScoped());
      container.Register(Component.For<AutomationContextProvider>().LifestyleScoped());

      // IncludeNonPublicTypes also picks up internal filter builders. Without it, only public ones
      // would be registered.
      container.Register(Classes
        .FromThisAssembly()
        .IncludeNonPublicTypes()
        .BasedOn<IFilterBuilder>()
        .WithServiceFromInterface(typeof(IFilterBuilder))
        .LifestyleScoped());
    }
  }
}
