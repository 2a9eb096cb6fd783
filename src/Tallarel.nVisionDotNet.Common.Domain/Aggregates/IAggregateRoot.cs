/*
 * Aggregate roots expose their pending domain events read-only and can clear them all.
 */
using System.Collections.Generic;

namespace Tallarel.nVisionDotNet.Common.Domain.Aggregates
{
    public interface IAggregateRoot
    {
        IReadOnlyCollection<IDomainEvent> DomainEvents { get; }

        void ClearAllDomainEvents();
    }
}
