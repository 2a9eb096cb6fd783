/*
 * A named, ordered view that belongs to one user's custom filtering and holds that view's list of
 * conditions.
 */
using System;
using System.Collections.Generic;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering
{
    public class View : IEntity<Guid>
    {
        public virtual ICollection<ViewCondition> Conditions { get; set; }
        public Guid Id { get; private set; }
        public string Name { get; set; }
        public int Order { get; set; }
        public bool Show { get; set; }
        public virtual UserCustomFiltering UserCustomFiltering { get; set; }
        public ViewType ViewType { get; private set; }

        public View(ViewType viewType, Guid? id = null)
        {
            ViewType = viewType;
            // A supplied id is kept as given, for example to recreate a known view; without one a
            // new Guid is generated. A new view is shown, has no conditions, has Order 0 and has a
            // null Name.
            Id = id ?? Guid.NewGuid();
            Show = true;
            Conditions = new List<ViewCondition>();
        }

        // ReSharper disable once UnusedMember.Local
        private View()
        {
        }
    }
}
