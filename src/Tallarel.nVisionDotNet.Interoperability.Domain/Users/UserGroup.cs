/*
 * Models a user group as an aggregate with soft deletion and membership in parent groups. Create,
 * Update, Delete and the parent-group methods change state and publish a matching domain event
 * through PublishEvent. Update compares a UserGroupUpdateModel with the current values and
 * publishes one event that holds only the differences. MemberOf and Users may be unloaded (null);
 * reads then return an empty array, and the membership methods check IsMemberOfInitialized first.
 */
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;
using Tallarel.nVisionDotNet.Common.Domain.Updates;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users.Events;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users.Updates;

namespace Tallarel.nVisionDotNet.Interoperability.Domain.Users
{
    public class UserGroup : AggregateRoot<int>, IVersionedEntity
    {
        /// <summary>
        /// Null means the collection was never loaded, as with instances built by the private
        /// constructor; an empty collection means it is loaded but has no members.
        /// </summary>
        private ICollection<UserGroup>? _memberOf;
        private ICollection<User>? _users;

        public string Name { get; private set; } = string.Empty;

        public UserGroup(int id) : base(id)
        {
            // A new group starts with both collections loaded and empty, so AddToParentGroup works
            // on it right away.
            _memberOf = [];
            _users = [];
        }

        #region EF constructors
        private UserGroup()
        {
        }
        #endregion

        public string? Description { get; private set; }

        public bool IsImportedFromActiveDirectory { get; private set; }

        public bool HasSupervisorAccessToProductivity { get; private set; }

        public bool Deleted { get; private set; }

        public int? IdSupervisor { get; private set; }

        public ICollection<UserGroup> MemberOf
        {
            // When unloaded this returns a shared empty array, which has a fixed size, so calling
            // Add on it would throw NotSupportedException.
            get => _memberOf ?? Array.Empty<UserGroup>();
            // Assigning a collection marks it as loaded; assigning null marks it as unloaded
            // again.
            set => _memberOf = value;
        }

        public ICollection<User> Users
        {
            get => _users ?? Array.Empty<User>();
            set => _users = value;
        }

        public bool IsMemberOfInitialized() => _memberOf != null;

        public bool IsUsersInitialized() => _users != null;

        /// <summary>
        /// Required by IVersionedEntity; no method in this class changes it.
        /// </summary>
        public uint Version { get; private set; }


        /// <summary>
        /// The object initializer can use the private setters because it runs inside the class; a
        /// null Name becomes an empty string.
        /// </summary>
        public static UserGroup Create(int id, UserGroupUpdateModel updateModel)
        {
            var u = new UserGroup(id)
            {
                Name = updateModel.Name ?? string.Empty,
                Description = updateModel.Description,
                IdSupervisor = updateModel.IdSupervisor,
                HasSupervisorAccessToProductivity = updateModel.HasSupervisorAccessToProductivity,
                IsImportedFromActiveDirectory = updateModel.IsImportedFromActiveDirectory,
            };


            u.PublishEvent(new UserGroupCreatedEvent(id));


            return u;

        }
        /// <summary>
        /// Applies the model as a partial update, or as a full reset if the group is soft-deleted.
        /// </summary>
        public void Update(UserGroupUpdateModel updateModel)
        {
            // Restore soft-deleted entity
            if (Deleted)
            {
                Deleted = false;
                Name = updateModel.Name ?? string.Empty;
                Description = updateModel.Description;
                IdSupervisor = updateModel.IdSupervisor;
                HasSupervisorAccessToProductivity = updateModel.HasSupervisorAccessToProductivity;
                IsImportedFromActiveDirectory = updateModel.IsImportedFromActiveDirectory;
                // Restoring installs fresh empty collections, which drops old memberships, and
                // then announces a creation rather than an update, skipping the diff below.
                _memberOf = [];
                _users = [];

                PublishEvent(new UserGroupCreatedEvent(Id));
                return;
            }


            PropertyUpdated<string>? name = null;
            PropertyUpdated<string>? description = null;
            PropertyUpdated<int?>? supervisor = null;
            PropertyUpdated<bool>? supervisorHasAccessToProductivityEnabled = null;
            PropertyUpdated<bool>? isImportedFromActiveDirectory = null;
            // Each changed property gets a PropertyUpdated holding the current value first and the
            // new value second, and sets hasChange; unchanged properties stay null.
            bool hasChange = false;

            // A null Name or Description keeps the current value, so neither can be cleared here.
            // For example, current Name "Sales" and model Name "Sales" count as no change.
            if (updateModel.Name is not null && (updateModel.Name) != Name)
            {
                var newValue = updateModel.Name;
                name = new PropertyUpdated<string>(Name ?? string.Empty, newValue);
                Name = newValue;
                hasChange = true;
            }

            if (updateModel.Description is not null && updateModel.Description != Description)
            {
                description = new PropertyUpdated<string>(Description, updateModel.Description);
                Description = updateModel.Description;
                hasChange = true;
            }

            // Null is a real value here: a model IdSupervisor of null with a current value of 7
            // clears the supervisor and records (7, null).
            if (updateModel.IdSupervisor != IdSupervisor)
            {
                supervisor = new PropertyUpdated<int?>(IdSupervisor, updateModel.IdSupervisor);
                IdSupervisor = updateModel.IdSupervisor;
                hasChange = true;
            }


            // The flags are compared directly, so a model that leaves a flag at its default false
            // turns an enabled flag off.
            if (updateModel.HasSupervisorAccessToProductivity != HasSupervisorAccessToProductivity)
            {
                supervisorHasAccessToProductivityEnabled = new PropertyUpdated<bool>(HasSupervisorAccessToProductivity, updateModel.HasSupervisorAccessToProductivity);
                HasSupervisorAccessToProductivity = updateModel.HasSupervisorAccessToProductivity;
                hasChange = true;
            }

            if (updateModel.IsImportedFromActiveDirectory != IsImportedFromActiveDirectory)
            {
                isImportedFromActiveDirectory = new PropertyUpdated<bool>(IsImportedFromActiveDirectory, updateModel.IsImportedFromActiveDirectory);
                IsImportedFromActiveDirectory = updateModel.IsImportedFromActiveDirectory;
                hasChange = true;
            }

            // At most one event is published per call, and none when nothing differed. For
            // example, if only Description changed, the event has Description set and the other
            // four properties null.
            if (hasChange)
            {
                PublishEvent(new UserGroupUpdatedEvent(Id) { Name = name, Description = description, IdSupervisor = supervisor, HasSupervisorAccessToProductivity = supervisorHasAccessToProductivityEnabled, IsImportedFromActiveDirectory = isImportedFromActiveDirectory });
            }
        }



        /// <summary>
        /// Soft delete: the object stays and Deleted becomes true; a second call returns without
        /// publishing a second event.
        /// </summary>
        public void Delete()
        {
            if (Deleted)
            {
                return;
            }
            Deleted = true;
            // If MemberOf was never loaded, there is nothing in memory to clear.
            _memberOf?.Clear();
            // Users is left as it was; only the parent-group links are cleared.
            PublishEvent(new UserGroupDeletedEvent(Id));
        }

        /// <summary>
        /// Throws InvalidOperationException if MemberOf is unloaded. There is no duplicate check,
        /// so the event is published even when the group is already a parent.
        /// </summary>
        public void AddToParentGroup(UserGroup group)
        {
            if (!IsMemberOfInitialized())
                throw new InvalidOperationException("MemberOf collection is not initialized.");

            MemberOf.Add(group);
            PublishEvent(new UserGroupAddedToParentGroupEvent(Id, group.Id));


        }

        /// <summary>
        /// Throws if MemberOf is unloaded; removing a group that is not a parent changes nothing
        /// and publishes no event.
        /// </summary>
        public void RemovedFromParentGroup(UserGroup group)
        {
            if (!IsMemberOfInitialized())
                throw new InvalidOperationException("MemberOf collection is not initialized.");

            if (MemberOf.Remove(group))
            {
                PublishEvent(new UserGroupRemovedFromParentGroupEvent(Id, group.Id));
            }
        }
    }
}
