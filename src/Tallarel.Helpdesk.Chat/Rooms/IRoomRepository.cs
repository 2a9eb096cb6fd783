/*
 * Adds rooms, reads them by key or by filter, and updates them through a RoomUpdater. It also
 * reads complaint rooms by filter or in full, plus key and filter lookups named GetWithDeleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.Chat.Rooms
{
    public interface IRoomRepository :
        IAddingRepository<Guid, Room>,
        IReadingRepository<Guid, Room>,
        IReadingWithFiltersRepository<Room>,
        IUpdatingRepository<Guid, Room, RoomUpdater>,
        IReadingWithFiltersRepository<ComplaintRoom>,
        IReadingAllRepository<Guid, ComplaintRoom>
    {
        Room GetWithDeleted(Guid pkey);

        IOrderedQueryable<ComplaintRoom> GetWithDeleted(IEnumerable<IFilter<ComplaintRoom>> filters);
    }
}
