/*
 * Manages chat rooms for the current user: creating them, checking access, listing them, leaving
 * and editing them. Changes to an existing room are expressed as a RoomUpdater passed to
 * _repository.Update. Rule checks use Require and throw ForbiddenException or ArgumentException.
 * GetMyRoom decides access from the room event log, while Leave and Update use the room's current
 * Members.
 */
using System;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.Chat.Filters;
using Tallarel.Helpdesk.Chat.Rooms;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Users;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.HelpDesk.Domain;

namespace Tallarel.Helpdesk.Application.Chat
{
    public class RoomApplicationService
    {
        private readonly IOriginContext _originContext;
        private readonly IRoomRepository _repository;
        private readonly IRoomEventRepository _roomEventRepository;
        private readonly IUserService _userService;

        public RoomApplicationService(IRoomRepository repository, IRoomEventRepository roomEventRepository, IUserService userService,
            IOriginContext originContext)
        {
            _repository = repository;
            _roomEventRepository = roomEventRepository;
            _userService = userService;
            _originContext = originContext;
        }

        /// <summary>
        /// The current user becomes the manager. Ids that match no user are dropped silently, and
        /// duplicate ids collapse because users are filtered from the user list. Creation fails if
        /// any selected user fails CanBeAddedToGroup for that manager.
        /// </summary>
        public Guid CreateRoom(string title, int[] members)
        {
            User manager = _originContext.CurrentUser();
            var toInclude = _userService.GetUsers().Where(u => members.Contains(u.Id)).ToList();
            if (toInclude.Any(x => !x.CanBeAddedToGroup(manager)))
                throw new ArgumentException<User>("Users cannot be added to group");

            var room = new Room(manager, title, toInclude.ToList());

            _repository.Add(room);

            return room.Id;
        }

        public Room GetMyRoom(Guid id)
        {
            Room room = _repository.Get(id);

            int userId = _originContext.CurrentUser().Id;
            // Access is granted if any UserAddedEvent ever added this user to this room, which
            // requires scanning every stored room event.
            Require.IsTrue(_roomEventRepository.GetAll()
                               .OfType<UserAddedEvent>()
                               .Any(x => x.Room.Id == id && x.UserAdded.Id == userId),
                () => new ForbiddenException());

            return room;
        }

        public IQueryable<Room> GetMyRooms()
        {
            RoomSpecification filters = new RoomSpecification { Member = _originContext.CurrentUser().Id };

            return _repository.Get(filters.AsEnumerableFilters());
        }

        /// <summary>
        /// Lists every complaint room whose issue is open, with no filter on the current user.
        /// </summary>
        public IQueryable<ComplaintRoom> GetComplaintRooms()
        {
            ComplaintRoomSpecification filters = new ComplaintRoomSpecification { IssueOpen = true };

            return _repository.Get(filters.AsEnumerableFilters());
        }

        public void Leave(Guid roomId)
        {
            Room room = _repository.Get(roomId);
            User currentUser = _originContext.CurrentUser();

            Require.IsTrue(room.Members.Any(m => m.Id == currentUser.Id), () => new ArgumentException<User>("You are not a member of the group"));
            // The manager may leave only when they are the sole member. For example, members {3,5}
            // with manager 3 are rejected, while members {3} are allowed.
            if (room.Members.Count > 1)
                Require.IsFalse(room.Manager.Id == currentUser.Id, () => new ArgumentException<User>("Please set new room manager before leave"));

            var updater = new RoomUpdater(roomId)
            {
                MembersToRemove = new[] {currentUser.Id}
            };

            // This goes straight to the repository instead of calling Update, because Update
            // rejects removing the current user.
            _repository.Update(updater);
        }

        public void Update(RoomUpdater updater)
        {
            var room = _repository.Get(updater.Id);
            var currentUser = _originContext.CurrentUser();
            // Only the manager, while still a member, may edit the room.
            Require.IsTrue(room.Manager.Id == currentUser.Id && room.Members.Any(x => x.Id == currentUser.Id), () => new ForbiddenException());

            if (updater.Title.NeedsUpdate)
                Require.IsFalse(string.IsNullOrWhiteSpace(updater.Title.NewValue), () => new ArgumentException<string>("Title is empty"));
            if (updater.Manager.NeedsUpdate)
            {
                // The new manager must be in the resulting membership, meaning current members
                // plus those added minus those removed. For example, members {1,2}, add {4} and
                // remove {2} give {1,4}, so manager 2 is rejected.
                Require.IsTrue(room.Members.Select(x => x.Id)
                        .Union(updater.MembersToAdd ?? Array.Empty<int>())
                        .Except(updater.MembersToRemove ?? Array.Empty<int>())
                        .Distinct()
                        .Contains(updater.Manager.NewValue), () => new ArgumentException<User>("New manager has cannot exists in members"));
            }
            // The manager cannot remove themselves through Update. Leaving goes through Leave
            // after handing over management.
            Require.IsTrue(updater.MembersToRemove is null || !updater.MembersToRemove.Any(m => m == currentUser.Id),
                () => new ArgumentException<User>("Please set new room manager befor leave"));
            // An id that appears in both MembersToAdd and MembersToRemove is rejected.
            Require.IsFalse((updater.MembersToAdd ?? Array.Empty<int>()).Intersect(updater.MembersToRemove ?? Array.Empty<int>()).Any(), () => new ArgumentException<User>("Cannot add & remove same user"));

            _repository.Update(updater);
        }
    }
}
