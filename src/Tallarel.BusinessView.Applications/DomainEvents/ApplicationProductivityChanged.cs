/*
 * Domain event recording an application's productivity level before and after a change, with its
 * origin. Like the category event, it implements both the BusinessView and the Core IDomainEvent
 * interfaces.
 */
using Tallarel.Core.Domain.Model.EventBus;

namespace Tallarel.BusinessView.Applications.DomainEvents
{
    /// <summary>
    /// Event when application productivity changes
    /// </summary>
    public class ApplicationProductivityChanged : Tallarel.BusinessView.Domain.Model.EventBus.IDomainEvent, IDomainEvent
    {
        public ApplicationProductivityChanged(int applicationId, DomainModel.ProductivityLevel oldProductivityLevel, DomainModel.ProductivityLevel newProductivityLevel, DomainModel.Origin origin)
        {
            AppplicationId = applicationId;
            OldProductivityLevel = oldProductivityLevel;
            NewProductivityLevel = newProductivityLevel;
            Origin = origin;
        }

        /// <summary>
        /// Holds the constructor's applicationId argument. Consumers must read the id through this
        /// exact property name.
        /// </summary>
        public int AppplicationId { get; set; }
        public DomainModel.ProductivityLevel NewProductivityLevel { get; set; }
        public DomainModel.ProductivityLevel OldProductivityLevel { get; set; }
        public DomainModel.Origin Origin { get; set; }
    }
}
