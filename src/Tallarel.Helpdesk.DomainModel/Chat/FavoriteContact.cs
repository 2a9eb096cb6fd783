/*
 * Links a user to another user they marked as favorite. The public constructor chains to the
 * protected one, so both paths give the link a fresh Guid.
 */
using System;

using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainModel.Chat
{
    public class FavoriteContact : IEntity<Guid>
    {
        public FavoriteContact(User user, User favoriteUser)
            : this()
        {
            User = user;
            FavoriteUser = favoriteUser;
        }
        protected FavoriteContact()
        {
            Id = Guid.NewGuid();
        }
        public virtual User FavoriteUser { get; set; }
        public Guid Id { get; private set; }
        public virtual User User { get; set; }
    }
}
