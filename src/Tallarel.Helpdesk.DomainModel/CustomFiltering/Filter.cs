/*
 * Base for persisted filter entities with a Guid identity. Each new instance gets a fresh Id, and
 * equality and hashing use only that Id, so two filters with identical settings but different Ids
 * are unequal.
 */
using System;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering
{
    public abstract class Filter : Tallarel.nVision.Web.DomainCore.IEntity<Guid>, IEquatable<Filter>, IFilter
    {
        public abstract FilterType FilterType { get; }
        public Guid Id { get; protected set; }

        protected Filter()
        {
            Id = Guid.NewGuid();
        }

        public bool Equals(Filter other)
        {
            if (other == null)
                return false;
            else
                return Id.Equals(other.Id);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Filter);
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
