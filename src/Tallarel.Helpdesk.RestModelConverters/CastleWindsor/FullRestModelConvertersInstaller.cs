/*
 * Adds Windsor registrations on top of the base installer's components for turning incoming
 * condition models into domain conditions for automations and ticket assignments. Condition
 * factory classes from this assembly, non-public ones included, are registered by convention. Two
 * dictionaries map each condition type enum value to the factory that handles it. The dictionaries
 * are built by factory methods that resolve the concrete factories from the same container, so
 * those classes must be resolvable by their own type. Every registration here is scoped, so one
 * instance is shared within a container scope.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.RestModelConverters.Automations;
using Tallarel.Helpdesk.RestModelConverters.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.RestModelConverters.ServiceLevelAgreements;
using Tallarel.Helpdesk.RestModelConverters.TicketAssignments;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using Tallarel.Helpdesk.RestModelConverters.TicketAssignments.TicketAssignmentCondition;

namespace Tallarel.Helpdesk.RestModelConverters.CastleWindsor
{
  public class FullRestModelConvertersInstaller : RestModelConvertersInstaller
  {
    public override void Install(IWindsorContainer container, IConfigurationStore store)
    {
      // The base installer's components are registered first, and the registrations below are
      // added to them.
      base.Install(container, store);
      // Registers every class from this assembly based on ISingleConditionFactory. The lambda
      // picks which of each class's interfaces it is exposed under.
      container.Register(Classes.FromThisAssembly().IncludeNonPublicTypes()
        .BasedOn(typeof(ISingleConditionFactory)).WithServiceSelect((type, types) =>
        {
          return types.Where(t => t.IsInterface && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(ISingleConditionFactory));
        })
        .LifestyleScoped());

      // Does the same convention registration for ticket assignment condition factories, again
      // including non-public classes.
      container.Register(Classes.FromThisAssembly().IncludeNonPublicTypes()
        .BasedOn(typeof(ISingleTicketAssignmentConditionFactory)).WithServiceSelect((type, types) =>
        {
          return types.Where(t => t.IsInterface && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(ISingleTicketAssignmentConditionFactory));
        })
        .LifestyleScoped());

      // This is registered only under its concrete type, so consumers must request
      // TicketAssignmentConditionProvider itself.
      container.Register(Component.For<TicketAssignmentConditionProvider>()
        .LifestyleScoped());

      // The lambda runs when the dictionary is resolved, not during Install, so the three
      // converters it resolves may be registered in any order. Within one scope the same
      // dictionary is reused. A TicketAssignmentConditionType with no entry here has no factory in
      // the map, and looking it up with the indexer throws KeyNotFoundException.
      container.Register(Component.For<IDictionary<DomainModel.TicketAssignments.TicketAssignmentConditionType, ISingleTicketAssignmentConditionFactory>>()
        .UsingFactoryMethod(() => new Dictionary<DomainModel.TicketAssignments.TicketAssignmentConditionType, ISingleTicketAssignmentConditionFactory>
        {
          [DomainModel.TicketAssignments.TicketAssignmentConditionType.Category] = container.Resolve<CategoryTicketAssignmentConditionConverter>(),
          [DomainModel.TicketAssignments.TicketAssignmentConditionType.Department] = container.Resolve<DepartmentTicketAssignmentConditionConverter>(),
          [DomainModel.TicketAssignments.TicketAssignmentConditionType.RequesterUserGroup] = container.Resolve<RequesterUserGroupTicketAssignmentConditionConverter>(),
        })
        .LifestyleScoped());

      // NewAutomationConverter receives this scoped ConditionConverter and passes each condition
      // to it along with the parsed trigger.
      container.Register(Component.For<ConditionConverter>()
        .LifestyleScoped());

      // Maps each TicketConditionType to its factory; note that Updater maps to
      // UserRoleConditionFactory and UpdaterTicketRole maps to UserTicketRoleConditionFactory. As
      // with the assignment map, the factories are resolved when the dictionary is resolved in a
      // scope, and a condition type missing here has no factory.
      container.Register(Component.For<IDictionary<DomainModel.Automations.Tickets.Conditions.TicketConditionType, ISingleConditionFactory>>()
        .UsingFactoryMethod(() => new Dictionary<DomainModel.Automations.Tickets.Conditions.TicketConditionType, ISingleConditionFactory>
        {
          [DomainModel.Automations.Tickets.Conditions.TicketConditionType.TicketSubject] = container.Resolve<SubjectConditionFactory>(),
          [DomainModel.Automations.Tickets.Conditions.TicketConditionType.TicketStatus] = container.Resolve<StatusConditionFactory>(),
          [DomainModel.Automations.Tickets.Conditions.TicketConditionType.TicketDescription] = container.Resolve<DescriptionConditionFactory>(),
          [DomainModel.Automations.Tickets.Conditions.TicketConditionType.TicketPriority] = container.Resolve<PriorityConditionFactory>(),
          [DomainModel.Automations.Tickets.Conditions.TicketConditionType.TicketCategory] = container.Resolve<CategoryConditionFactory>(),
          [DomainModel.Automations.Tickets.Conditions.TicketConditionType.TicketRequester] = container.Resolve<RequesterConditionFactory>(),
          [DomainModel.Automations.Tickets.Conditions.TicketConditionType.TicketRequesterGroup] = container.Resolve<RequesterGroupConditionFactory>(),
          [DomainModel.Automations.Tickets.Conditions.TicketConditionType.TicketRelatedDevice] = container.Resolve<RelatedDeviceConditionFactory>(),
          [DomainModel.Automations.Tickets.Conditions.TicketConditionType.TicketRelatedDeviceDepartment] =
            container.Resolve<RelatedDeviceDepartmentConditionFactory>(),
          [DomainModel.Automations.Tickets.Conditions.TicketConditionType.TicketPublicComment] =
            container.Resolve<PublicCommentAddedConditionFactory>(),
          [DomainModel.Automations.Tickets.Conditions.TicketConditionType.TicketInternalComment] =
            container.Resolve<InternalCommentAddedConditionFactory>(),
          [DomainModel.Automations.Tickets.Conditions.TicketConditionType.LastTicketUpdated] =
            container.Resolve<LastUpdatedConditionFactory>(),
          [DomainModel.Automations.Tickets.Conditions.TicketConditionType.Updater] =
            container.Resolve<UserRoleConditionFactory>(),
          [DomainModel.Automations.Tickets.Conditions.TicketConditionType.TicketSource] =
            container.Resolve<TicketSourceConditionFactory>(),
          [DomainModel.Automations.Tickets.Conditions.TicketConditionType.TicketAssignee] =
            container.Resolve<AssigneeConditionFactory>(),
          [DomainModel.Automations.Tickets.Conditions.TicketConditionType.TicketAssigneeGroup] = 
            container.Resolve<AssigneeGroupConditionFactory>(),
          [DomainModel.Automations.Tickets.Conditions.TicketConditionType.UpdaterTicketRole] = 
            container.Resolve<UserTicketRoleConditionFactory>(),
          [DomainModel.Automations.Tickets.Conditions.TicketConditionType.ApprovalPath] = 
            container.Resolve<ApprovalPathConditionFactory>(),
        })
        .LifestyleScoped());
      // The validator is exposed only under its interface, so callers depend on
      // IMetricAllConditionValidator and not on MetricAllConditionsValidator.
      container.Register(Component.For<IMetricAllConditionValidator>()
        .ImplementedBy<MetricAllConditionsValidator>()
        .LifestyleScoped());
    }
  }
}
