using System.Linq;
using Tallarel.Helpdesk.Chat.Filters;
using Tallarel.Helpdesk.Chat.Rooms;
using Tallarel.Vision.Web.PropertyUpdater;

namespace Tallarel.Helpdesk.Application.Chat
{
    /// <summary>
    /// Takes a removed or merged-away user out of every chat room.
    /// </summary>
    public class UserFromChatRoomsRemoveService
    {
        private readonly IRoomRepository _roomRepository;

        public UserFromChatRoomsRemoveService(IRoomRepository roomRepository)
        {
            _roomRepository = roomRepository;
        }

        /// <summary>
        /// Where the user manages a room that keeps other members, the next member becomes its
        /// manager; a room left empty is deleted by the repository.
        /// </summary>
        public void RemoveUserFromChatRooms(int userId)
        {
            var rooms = _roomRepository.Get(new RoomSpecification { Member = userId }.AsEnumerableFilters()).ToList();

            foreach (var room in rooms)
            {
                var updater = new RoomUpdater(room.Id) { MembersToRemove = new[] { userId } };
                var nextManager = room.Members.Where(m => m.Id != userId).OrderBy(m => m.Id).FirstOrDefault();
                if (room.Manager.Id == userId && nextManager != null)
                    updater.Manager = PropertyUpdater<int>.Update(nextManager.Id);

                _roomRepository.Update(updater);
            }
        }
    }
}
