/*
 * Holds a ticket priority with a name, order, and default and soft-delete flags; only the
 * parameterized constructor assigns an Id, generating one when none is given.
 */
using Tallarel.nVision.Web.DomainCore;
using System;

namespace Tallarel.Helpdesk.DomainModel
{
    public class Priority : IEntity<Guid>
    {
        public Priority(Guid? id = null, string name = null)
        {
            Id = id ?? Guid.NewGuid();
            Name = name;
        }

        public Priority() { }

        public bool Default { get; internal set; }

        public bool Deleted { get; internal set; }

        public Guid Id { get; protected set; }

        public string Name { get; internal set; }

        public int Order { get; internal set; }
    }
}
