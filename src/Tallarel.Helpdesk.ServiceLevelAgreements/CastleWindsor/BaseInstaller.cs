/*
 * Registers with a Castle Windsor container the repositories, services, condition checkers and
 * calculator components for service level agreement metrics, mapping each interface to one
 * implementation. Every registration uses the scoped lifestyle, so resolving a service twice
 * inside one scope returns the same instance while separate scopes get separate ones. Install is
 * virtual so that a derived installer can run it and then add further components.
 */
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;
using Tallarel.Helpdesk.ServiceLevelAgreements.Calculator;
using Tallarel.Helpdesk.ServiceLevelAgreements.FreeWorkDays;
using Tallarel.Helpdesk.ServiceLevelAgreements.TicketMetricEventSourcing;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.CastleWindsor
{
	public class BaseInstaller : IWindsorInstaller
	{
		/// <summary>
		/// Windsor resolves dependencies when a service is requested, not when it is registered, so
		/// the order of these lines does not affect which components can depend on which.
		/// Registering the same implementation twice under its default name throws, so this should
		/// run once per container.
		/// </summary>
		public virtual void Install(IWindsorContainer container, IConfigurationStore store)
		{
			// Scoped components can be resolved only while a scope is open; resolving one outside
			// a scope throws.
			container.Register(Component.For<IServiceLevelAgreementRepository>().ImplementedBy<ServiceLevelAgreementRepository>().LifestyleScoped());
			container.Register(Component.For<IMetricService>().ImplementedBy<MetricService>().LifestyleScoped());
			container.Register(Component.For<IFreeWorkDaysRepository>().ImplementedBy<FreeWorkDaysRepository>().LifestyleScoped());
			container.Register(Component.For<IMetricRepository>().ImplementedBy<MetricRepository>().LifestyleScoped());
			container.Register(Component.For<ITicketMetricService>().ImplementedBy<TicketMetricService>().LifestyleScoped());
			container.Register(Component.For<ITicketMetricEventRepository>().ImplementedBy<TicketMetricEventRepository>().LifestyleScoped());
			container.Register(Component.For<ITicketMetricEventService>().ImplementedBy<TicketMetricEventsService>().LifestyleScoped());
			container.Register(Component.For<ITicketMetricEventOriginRefreshService>().ImplementedBy<TicketMetricEventOriginRefreshService>().LifestyleScoped());
			container.Register(Component.For<IMetricConditionsChecker>().ImplementedBy<MetricConditionsChecker>().LifestyleScoped());
			// Each condition type gets its own checker through the closed generic interface, so a
			// consumer can resolve IConditionChecker<T> for a specific condition type. A condition
			// type with no line here has no checker that can be resolved.
			container.Register(Component.For<IConditionChecker<PriorityMetricCondition>>().ImplementedBy<PriorityConditionChecker>().LifestyleScoped());
			container.Register(Component.For<IConditionChecker<CategoryMetricCondition>>().ImplementedBy<CategoryConditionChecker>().LifestyleScoped());
			container.Register(Component.For<IConditionChecker<RequestorMetricCondition>>().ImplementedBy<RequesterConditionChecker>().LifestyleScoped());
			container.Register(Component.For<IConditionChecker<AssigneeMetricCondition>>().ImplementedBy<AssigneeConditionChecker>().LifestyleScoped());
			container.Register(Component.For<IConditionChecker<RequestorGroupMetricCondition>>().ImplementedBy<RequesterGroupConditionChecker>().LifestyleScoped());
			container.Register(Component.For<IConditionChecker<AssigneeGroupMetricCondition>>().ImplementedBy<AssigneeGroupConditionChecker>().LifestyleScoped());
			container.Register(Component.For<IConditionChecker<SourceMetricCondition>>().ImplementedBy<SourceConditionChecker>().LifestyleScoped());
			container.Register(Component.For<ITicketMetricEventBuilder>().ImplementedBy<TicketMetricEventBuilder>().LifestyleScoped());
			container.Register(Component.For<ITicketMetricEventOriginFactory>().ImplementedBy<TicketMetricEventOriginFactory>().LifestyleScoped());
			container.Register(Component.For<ITicketMetricTimeService>().ImplementedBy<TicketMetricTimeService>().LifestyleScoped());
			// The span factory's repository dependency is registered above with the same scoped
			// lifestyle, so within one scope both share a single repository instance.
			container.Register(Component.For<IDateHandlerFactory>().ImplementedBy<DateHandlerFactory>().LifestyleScoped());
			container.Register(Component.For<ITicketMetricGroupsService>().ImplementedBy<TicketMetricGroupsService>().LifestyleScoped());
			container.Register(Component.For<ITicketMetricSummaryBuilder>().ImplementedBy<TicketMetricSummaryBuilder>().LifestyleScoped());
			container.Register(Component.For<ITicketMetricCalculator>().ImplementedBy<TicketMetricCalculator>().LifestyleScoped());
			container.Register(Component.For<IChainHandlerBuilder>().ImplementedBy<ChainHandlerBuilder>().LifestyleScoped());
		}
	}
}
