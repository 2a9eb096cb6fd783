/*
 * Per-user container of saved views. It takes the owning user's Id as its own key, so each user
 * maps to at most one such record.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering
{
    public class UserCustomFiltering : IEntity<int>
    {
        public int Id { get; private set; }
        public virtual User User { get; set; }
        public virtual ICollection<View> Views { get; set; }

        public UserCustomFiltering(User user)
        {
            // Reads user.Id, so user must not be null; the view list starts empty.
            Id = user.Id;
            User = user;
            Views = new List<View>();
        }

        // ReSharper disable once UnusedMember.Local
        protected UserCustomFiltering()
        {
        }
    }
}
