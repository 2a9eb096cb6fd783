/*
 * Entity Framework 6 context contract that holds bus events and handler events, with each handler
 * event type tied to an enum of handler groups. It saves synchronously or asynchronously and must
 * be disposed.
 */
using System;
using System.Data.Entity;
using System.Threading.Tasks;
using Tallarel.Core.Domain.Model.EventBus;

namespace Tallarel.Core.Domain.Interface.EventBus
{
    public interface IEventsPersistenceContext<THandlerEvent, THandlerGroup>
        : IDisposable
        where THandlerEvent : HandlerEvent<THandlerGroup>
        where THandlerGroup : Enum
    {
        DbSet<BusEvent> BusEvents { get; set; }

        DbSet<THandlerEvent> HandlerEvents { get; set; }

        Task<int> SaveChangesAsync();

        int SaveChanges();
    }
}
