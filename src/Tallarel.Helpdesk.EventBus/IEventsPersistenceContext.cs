using System;
using System.Collections.Generic;
using System.Data.Entity;
using Tallarel.Helpdesk.EventBus.Entities;

namespace Tallarel.Helpdesk.EventBus
{
    /// <summary>
    ///     Part of Repository pattern helping to maintain (access, persist) storage of bus and handler events.
    /// </summary>
    public interface IEventsPersistenceContext : IDisposable
    {
        IDbSet<BusEvent> Events { get; set; }

        IDbSet<HandlerEvent> HandlerEvents { get; set; }

        int SaveChanges();

        /// <summary>
        /// Runs plain SQL and maps rows to T, for queries the sets cannot express.
        /// </summary>
        IEnumerable<T> RawSqlQuery<T>(string query);
    }
}
