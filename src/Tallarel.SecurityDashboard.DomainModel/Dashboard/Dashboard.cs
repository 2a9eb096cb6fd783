/*
 * Holds a dashboard entity keyed by a Guid, with its grid size, sharing fields, lock and
 * soft-delete flags, widgets and shared sessions. The parameterless constructor sets every
 * default. The named constructor chains to it first, so the name is applied on top of those
 * defaults.
 */
using System;
using System.Collections.Generic;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.SecurityDashboard.DomainModel.Dashboard
{
    public class Dashboard : IEntity<Guid>
    {
        public Dashboard(string name) : this()
        {
            Name = name;
        }

        /// <summary>
        /// Gives a fresh Guid and a 3-column by 4-row grid. Sessions and Widgets stay null until
        /// they are assigned.
        /// </summary>
        public Dashboard()
        {
            Id = Guid.NewGuid();
            GridColumns = 3;
            GridRows = 4;
            Deleted = false;
            ShareEnabled = false;
            Locked = false;
            CreationDate = DateTime.UtcNow;
        }

        public DateTime CreationDate { get; set; }

        public bool Deleted { get; set; }

        public int GridColumns { get; set; }

        public int GridRows { get; set; }

        public Guid Id { get; set; }

        public bool Locked { get; set; }

        public string Name { get; set; }

        public virtual ICollection<SharedDashboardSession> Sessions { get; set; }

        public bool ShareEnabled { get; set; }

        public string ShareLink { get; set; }

        public string ShareToken { get; set; }

        public string ShareTokenRID { get; set; }

        public virtual ICollection<Widget> Widgets { get; set; }
    }
}
