/*
 * Holds a user group keyed by an integer id, with an optional supervisor id and a collection of
 * groups it belongs to, and can be built from a RemoteUserGroup.
 */
using Tallarel.Core.Domain.Model.Users;
using Tallarel.nVision.Web.DomainCore;
using System.Collections.Generic;

namespace Tallarel.Interoperability.DomainModel.Users
{
    public class UserGroup : IEntity<int>
    {
        public UserGroup()
        {
        }

        /// <summary>
        /// SupervisorAccessToActivity on the remote group lands in
        /// HasSupervisorAccessToProductivity. Deleted stays false and MemberOf stays null.
        /// </summary>
        public UserGroup(RemoteUserGroup remoteUserGroup)
        {
            this.Id = remoteUserGroup.Id;
            this.Name = remoteUserGroup.Name;
            this.Description = remoteUserGroup.Description;
            this.IsImportedFromActiveDirectory = remoteUserGroup.IsImportedFromActiveDirectory;
            this.IdSupervisor = remoteUserGroup.IdSupervisor;
            this.HasSupervisorAccessToProductivity = remoteUserGroup.SupervisorAccessToActivity;
        }

        public bool Deleted { get; set; }
        public string Description { get; set; }
        public bool HasSupervisorAccessToProductivity { get; set; }
        public int Id { get; set; }
        public int? IdSupervisor { get; set; }
        public bool IsImportedFromActiveDirectory { get; set; }

        /// <summary>
        /// Has the type UserGroup itself, so a group can belong to other groups.
        /// </summary>
        public virtual ICollection<UserGroup> MemberOf { get; set; }

        public string Name { get; set; }
    }
}
