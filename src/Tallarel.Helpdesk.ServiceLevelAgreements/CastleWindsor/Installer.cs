/*
 * Extends the base registrations with the processors and schedulers, so the container ends up
 * holding the components of both installers. All of the added components also use the scoped
 * lifestyle, mapping each interface to one implementation.
 */
using Tallarel.Helpdesk.ServiceLevelAgreements.FreeWorkDays;
using Tallarel.Helpdesk.ServiceLevelAgreements.Processors;
using Tallarel.Helpdesk.ServiceLevelAgreements.Schedulers;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.CastleWindsor
{
	public class Installer : BaseInstaller
	{
		public override void Install(IWindsorContainer container, IConfigurationStore store)
		{
			// Runs the base registrations first. Without this call the container would receive
			// only the eight components below.
			base.Install(container, store);

			// Processor registrations, each resolvable only inside an open scope like the base
			// components.
			container.Register(Component.For<IServiceLevelAgreementMetricProcessor>().ImplementedBy<ServiceLevelAgreementMetricProcessor>().LifestyleScoped());
			container.Register(Component.For<IServiceLevelAgreementMetricRunningProcessor>().ImplementedBy<ServiceLevelAgreementMetricRunningProcessor>().LifestyleScoped());
			container.Register(Component.For<IServiceLevelAgreementOnFreeWorkDayChangedProcessor>().ImplementedBy<ServiceLevelAgreementOnFreeWorkDayChangedProcessor>().LifestyleScoped());
			container.Register(Component.For<IFreeWorkDaysProcessor>().ImplementedBy<FreeWorkDaysProcessor>().LifestyleScoped());

			// Scheduler registrations follow with the same lifestyle, so they share scoped
			// instances with the processors and base services.
			container.Register(Component.For<IServiceLevelAgreementScheduler>().ImplementedBy<ServiceLevelAgreementScheduler>().LifestyleScoped());
			container.Register(Component.For<IFreeWorkDayScheduler>().ImplementedBy<FreeWorkDayScheduler>().LifestyleScoped());
			container.Register(Component.For<IWeekDayWorkHoursScheduler>().ImplementedBy<WeekDayWorkHoursScheduler>().LifestyleScoped());
			container.Register(Component.For<IServiceLevelAgreementRescheduler>().ImplementedBy<ServiceLevelAgreementRescheduler>().LifestyleScoped());
		}
	}
}
