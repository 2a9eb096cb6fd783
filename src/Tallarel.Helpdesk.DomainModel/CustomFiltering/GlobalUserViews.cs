/*
 * Links a User to a View under its own generated Guid id. GlobalViewsAggregation groups such links
 * in a collection that starts empty.
 */
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering
{
    public class GlobalUserViews : IEntity<Guid>
    {
        public GlobalUserViews(User user, View view)
        {
            // Each new link gets a fresh Guid, so two links for the same user and view are still
            // distinct entities with different ids.
            Id = Guid.NewGuid();
            User = user;
            View = view;
        }

        protected GlobalUserViews() { }

        public Guid Id { get; private set; }

        public virtual User User{ get; private set; }

        public virtual View View{ get; private set; }
    }

    public class GlobalViewsAggregation : IEntity<Guid> 
    {
        public GlobalViewsAggregation()
        {
            Id = Guid.NewGuid();
            GlobalViews = new List<GlobalUserViews>();
        }

        public ICollection<GlobalUserViews> GlobalViews { get; private set; }

        public Guid Id { get; private set; }
    }
}
