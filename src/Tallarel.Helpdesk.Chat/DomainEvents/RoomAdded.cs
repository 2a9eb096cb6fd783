/*
 * Announces a newly created room as a chat domain event. It copies the room's id, title and
 * manager id along with the origin, so handlers need no reference to the Room itself.
 */
using System;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Tallarel.HelpDesk.Domain.Interface.Chat;
using Tallarel.HelpDesk.Domain.Model.EventBus;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.Chat.DomainEvents
{
    public class RoomAdded : IChatDomainEvent
    {
        public RoomAdded(Room room, OriginSnapshot origin)
        {
            // This guard covers only room; it runs before Id, Title and Manager are read.
            Require.NotEmpty(room, () => new ArgumentNullException<Room>("Room is null"));

            RoomId = room.Id;
            Title = room.Title;
            // The guard does not cover Manager, so a room without a manager throws
            // NullReferenceException here.
            ManagerId = room.Manager.Id;
            Origin = origin;
        }

        public RoomAdded() { }

        public Int32 ManagerId { get; private set; }

        public OriginSnapshot Origin { get; private set; }

        public Guid RoomId { get; private set; }

        public string Title { get; private set; }
    }
}
