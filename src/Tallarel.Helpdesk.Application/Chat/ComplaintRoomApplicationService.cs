using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.Chat.Filters;
using Tallarel.Helpdesk.Chat.Filters.RoomFilters;
using Tallarel.Helpdesk.Chat.Rooms;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Users;

namespace Tallarel.Helpdesk.Application.Chat
{
    /// <summary>
    /// The complaint room of a user (ConnectPro): the user is its complainant, the staff its
    /// members, the super admin its manager.
    /// </summary>
    public class ComplaintRoomApplicationService
    {
        private readonly IRoomRepository _roomRepository;
        private readonly IUserService _userService;

        public ComplaintRoomApplicationService(IRoomRepository roomRepository, IUserService userService)
        {
            _roomRepository = roomRepository;
            _userService = userService;
        }

        /// <summary>
        /// Null when the user has no complaint room.
        /// </summary>
        public ComplaintRoom GetComplaintRoom(User user)
        {
            return _roomRepository.Get(new ComplaintRoomSpecification { Complainant = user.Id }.AsEnumerableFilters()).FirstOrDefault();
        }

        public ComplaintRoom CreateComplaintRoom(User user)
        {
            User manager = _userService.Get(_userService.GetSuperAdminId());
            var staff = _userService.GetUsers().Where(u => u.UserRoleHd != UserRoleHd.EndUser).ToList();

            var room = new ComplaintRoom(manager, user, staff);
            _roomRepository.Add(room);

            return room;
        }

        /// <summary>
        /// Gives every end user without a complaint room one.
        /// </summary>
        public IList<ComplaintRoom> CreateMissingComplaintRooms()
        {
            var withoutRoom = new UsersWithoutComplaintRoomFilter(_roomRepository.GetAll().ToList()).Filter.Compile();

            return _userService.GetUsersByRole(UserRoleHd.EndUser).ToList().Where(withoutRoom).Select(CreateComplaintRoom).ToList();
        }

        /// <summary>
        /// Marks the user's complaint room deleted; null when the user has none.
        /// </summary>
        public ComplaintRoom RemoveComplaintRoom(int userId)
        {
            var room = _roomRepository.Get(new ComplaintRoomSpecification { Complainant = userId }.AsEnumerableFilters()).FirstOrDefault();
            if (room != null)
                room.Deleted = true;

            return room;
        }
    }
}
