/*
 * Builds a partial update for a user group by diffing two snapshots of it. Each field that differs
 * is recorded with the second snapshot's value, and matching fields stay unassigned. HasChanges
 * then reports whether any recorded field needs updating.
 */
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Vision.Web.PropertyUpdater;



namespace Tallarel.BusinessView.Domain.Model.Users.Group
{
    /// <summary>
    /// Updater object for user groups
    /// </summary>
    public class UserGroupUpdater : IEntityUpdater<int, UserGroup>
    {
        public PropertyUpdater<string> Description { get; set; }

        public PropertyUpdater<bool> HasSupervisorAccessToProductivity { get; set; }

        public int Id { get; set; }

        public PropertyUpdater<int?> IdSupervisor { get; set; }

        public PropertyUpdater<bool> IsImportedFromActiveDirectory { get; set; }

        public PropertyUpdater<string> Name { get; set; }

        /// <summary>
        /// The first argument is the current state and the second the desired state; every field
        /// set here takes its value from the second.
        /// </summary>
        public UserGroupUpdater(UserGroup first, UserGroup second)
        {
            if (first.Name != second.Name)
            {
                Name = PropertyUpdater<string>.Update(second.Name);
            }

            if (first.Description != second.Description)
            {
                Description = PropertyUpdater<string>.Update(second.Description);
            }

            // The XOR catches a supervisor added or removed, and the second test compares ids only
            // when both exist. For example, 5 against null updates to null, null against null does
            // nothing, and 5 against 8 updates to 8.
            if (first.IdSupervisor.HasValue ^ second.IdSupervisor.HasValue || 
                (first.IdSupervisor.HasValue && first.IdSupervisor.Value != second.IdSupervisor.Value))
            {
                IdSupervisor = PropertyUpdater<int?>.Update(second.IdSupervisor);
            }

            if (first.IsImportedFromActiveDirectory != second.IsImportedFromActiveDirectory)
            {
                IsImportedFromActiveDirectory = PropertyUpdater<bool>.Update(second.IsImportedFromActiveDirectory);
            }

            if (first.HasSupervisorAccessToProductivity != second.HasSupervisorAccessToProductivity)
            {
                HasSupervisorAccessToProductivity = PropertyUpdater<bool>.Update(second.HasSupervisorAccessToProductivity);
            }
        }

        /// <summary>
        /// True when at least one of the five property updaters reports NeedsUpdate.
        /// </summary>
        public bool HasChanges
        {
            get
            {
                return
                    Name.NeedsUpdate ||
                    Description.NeedsUpdate ||
                    IdSupervisor.NeedsUpdate ||
                    IsImportedFromActiveDirectory.NeedsUpdate ||
                    HasSupervisorAccessToProductivity.NeedsUpdate;
            }
        }
    }
}
