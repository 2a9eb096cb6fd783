/*
 * Copies a chat room update request field for field into a RoomUpdater keyed by the room id, with
 * no lookups or validation; the manager is passed as its id.
 */
using Tallarel.Helpdesk.Chat.Rooms;
using Tallarel.Helpdesk.RestModels.Update;

namespace Tallarel.Helpdesk.RestModelConverters.Chat
{
    internal class RoomUpdateConverter : IRestModelConverter<RoomUpdate, RoomUpdater>
    {
        public RoomUpdater Convert(RoomUpdate model)
        {
            return new RoomUpdater(model.Id)
            {
                MembersToAdd = model.MembersToAdd,
                MembersToRemove = model.MembersToRemove,
                Manager = model.ManagerId,
                Title = model.Title,
            };
        }
    }
}
