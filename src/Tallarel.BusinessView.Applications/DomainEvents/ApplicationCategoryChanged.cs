/*
 * Domain event carrying an application's id, its category before and after a change, and where the
 * change came from.
 */
using Tallarel.Core.Domain.Model.EventBus;
using System;

namespace Tallarel.BusinessView.Applications.DomainEvents
{
    public class ApplicationCategoryChanged : Tallarel.BusinessView.Domain.Model.EventBus.IDomainEvent, IDomainEvent
    {
        /// <summary>
        /// The arguments go into the properties of the same meaning, and old comes before new.
        /// </summary>
        public ApplicationCategoryChanged(int applicationId, Guid? oldCategoryId, Guid? newCategoryId, DomainModel.Origin origin)
        {
            ApplicationId = applicationId;
            OldCategoryId = oldCategoryId;
            NewCategoryId = newCategoryId;
            Origin = origin;
        }

        public int ApplicationId { get; set; }
        /// <summary>
        /// Both category ids are nullable, so a change to or from having no category can be
        /// recorded.
        /// </summary>
        public Guid? NewCategoryId { get; set; }
        public Guid? OldCategoryId { get; set; }
        public DomainModel.Origin Origin { get; set; }
    }
}
