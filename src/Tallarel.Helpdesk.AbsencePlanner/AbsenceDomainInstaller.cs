/*
 * Registers the absence repository, the view service, the ongoing-absence service and the event
 * watcher with the Windsor container, each scoped, so that one instance is shared within a scope.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.Helpdesk.AbsencePlanner
{
	public class AbsenceDomainInstaller : IWindsorInstaller
	{
		public void Install(IWindsorContainer container, IConfigurationStore store)
		{
			container.Register(Component.For<IAbsenceRepository>().ImplementedBy<AbsenceRepository>().LifestyleScoped());
			container.Register(Component.For<IAbsenceViewService>().ImplementedBy<AbsenceViewService>().LifestyleScoped());
			container.Register(Component.For<IOngoingAbsenceService>().ImplementedBy<OngoingAbsenceService>().LifestyleScoped());
			container.Register(Component.For<AbsenceEventWatcher>().LifestyleScoped());
		}
	}
}
