/*
 * Holds a named label entity with a soft-delete flag; both constructors assign a new Guid Id,
 * because the named one chains to the protected one.
 */
using Tallarel.nVision.Web.DomainCore;
using System;

namespace Tallarel.Helpdesk.DomainModel
{
    public class Label : IEntity<Guid>
    {
        public Label(string name) : this()
        {
            Name = name;
        }

        protected Label()
        {
            Id = Guid.NewGuid();
        }

        public bool Deleted { get; internal set; }

        public Guid Id { get; private set; }

        public string Name { get; internal set; }
    }
}
