/*
 * Copies an Origin into a detached snapshot that holds the origin type and, when the origin has a
 * user, a UserOrigin built from it. UserOrigin copies identity, email, name, status flags and the
 * helpdesk role from a User. The implicit operator lets an Origin be assigned wherever an
 * OriginSnapshot is expected.
 */
using System;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Interoperability.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore.CoreModels;

namespace Tallarel.Interoperability.DomainModel.DomainEvents
{
    public class OriginSnapshot
    {
        public OriginSnapshot(Origin origin)
        {
            Type = origin.Type;
            User = origin.User is null ? null : new UserOrigin(origin.User);
        }

        public OriginType Type { get; private set; }
        public UserOrigin User { get; protected set; }

        /// <summary>
        /// A null Origin converts to a null snapshot, because the constructor would otherwise
        /// dereference it.
        /// </summary>
        public static implicit operator OriginSnapshot(Origin origin) => origin == null ? null : new OriginSnapshot(origin);
    }

    public class UserOrigin : CoreUser
    {
        public UserOrigin()
        {
        }

        /// <summary>
        /// Copies only part of User: the other roles, profile fields and collections are not
        /// carried over.
        /// </summary>
        public UserOrigin(User user)
        {
            Id = user.Id;
            UserName = user.UserName;
            Email = user.Email;
            Emails = user.Emails;
            FullName = user.FullName;
            Activated = user.Activated;
            Enabled = user.Enabled;
            Deleted = user.Deleted;
            Merged = user.Merged;
            UserRoleHd = user.UserRoleHd;
        }

        public UserRoleHd UserRoleHd { get; set; }
    }
}
