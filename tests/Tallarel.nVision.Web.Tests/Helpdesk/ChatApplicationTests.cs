using System;
using System.Linq;
using Tallarel.Helpdesk.Application.Chat;
using Tallarel.Helpdesk.Application.Tickets.Stats.DateRange.Daily;
using Tallarel.Helpdesk.Chat.DomainEvents;
using Tallarel.Helpdesk.Chat.Filters;
using Tallarel.Core.Domain.Interface.Courier.Modules;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Chat.PrivateMessages;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.Helpdesk.Handlers.Messages;
using Tallarel.Helpdesk.Handlers.Rooms;
using Tallarel.Helpdesk.DomainModel.Chat.LastConversations;
using Tallarel.HelpDesk.Domain.Interface.Chat;
using Tallarel.Helpdesk.Users.DomainEvents;
using Tallarel.nVision.Web.Exceptions;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// The chat jobs of the Helpdesk application services (private and room messages, favourites,
    /// a removed user leaving the rooms) and the daily ticket statistics, on PostgreSQL through
    /// the Helpdesk installers. Each test has a database of its own, as they change its rooms.
    /// </summary>
    public class ChatApplicationTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of the class for every test, so each test gets a database of
        /// its own. Dispose drops it again.
        /// </summary>
        private readonly HelpdeskDatabase _database = new HelpdeskDatabase();
        /// <summary>
        /// Collects the events published through the runs it is passed to. The event asserts below
        /// read them from here.
        /// </summary>
        private readonly ServiceLevelAgreementTests.RecordingBus _bus = new ServiceLevelAgreementTests.RecordingBus();

        public void Dispose() => _database.Dispose();

        [Fact]
        public void PrivateMessage_SentToBob_IsListedForHim_AndAnnounced()
        {
            var (anna, bob, _) = _database.Chat;

            var id = _database.Run<MessageApplicationService, Guid>(anna, s => s.SendPrivateMessage("Lunch at one?", bob.Id, null), _bus);
            var fromAnna = _database.Run<MessageApplicationService, string[]>(bob, s => s.GetMyPrivateMessages(new PrivateMessageSpecification { Senders = new[] { anna.Id } })
                .OfType<ConversationMessage>().Select(m => m.Content).ToArray(), _bus);

            Assert.Contains("Lunch at one?", fromAnna);
            Assert.Equal(anna.Id, _bus.Events.OfType<NewMessageAdded>().Single(e => e.Id == id).Sender);
        }

        [Fact]
        public void RoomMessage_MarksTheRoomNewForTheOtherMembers_UntilTheyReadAll_AndOnlyMembersWrite()
        {
            var (anna, bob, carol) = _database.Chat;
            var room = _database.Room.Id;
            // Each call asks again, as Bob, so the answer follows the marks changed since the last
            // call.
            Guid[] NewRooms() => _database.Run<RoomMessagesApplicationService, Guid[]>(bob, s => s.GetRoomsWithNewMessages().Select(r => r.Id).ToArray(), _bus);

            // Before any call, the seeded room is already new for Bob, as it holds a message he
            // has not read.
            Assert.Equal(new[] { room }, NewRooms());
            var read = _database.Run<RoomMessagesApplicationService, int>(bob, s => s.MarkAllMessagesAsRead(room).Count, _bus);
            // The seeded room holds exactly one message Bob has not read.
            Assert.Equal(1, read);
            Assert.Empty(NewRooms());

            _database.Run<RoomMessagesApplicationService, Guid>(anna, s => s.CreateMessageEvent(room, "Back at two", null).Id, _bus);
            Assert.Equal(new[] { room }, NewRooms());
            // Only Anna's message here passes through the bus, so it raises the only event.
            Assert.Single(_bus.Events.OfType<MessageAddedToRoom>());
            // Carol is not a member of the room, so her message is refused.
            Assert.Throws<ForbiddenException>(() => _database.Run<RoomMessagesApplicationService, Guid>(carol, s => s.CreateMessageEvent(room, "Hi", null).Id, _bus));
        }

        [Fact]
        public void Favorite_IsAddedOnce_AndRemovingItTwiceIsNotFound()
        {
            var (anna, bob, _) = _database.Chat;

            // The same request twice; the Single below shows the second one added no row.
            for (var request = 0; request < 2; request++)
                _database.Run<FavoriteGroupApplicationService, bool>(anna, s => { s.AddUserToFavorites(bob.Id); return true; });
            using (var context = _database.Open())
                Assert.Equal(bob.Id, context.FavoriteContacts.Where(f => f.User.Id == anna.Id).Select(f => f.FavoriteUser.Id).Single());

            _database.Run<FavoriteGroupApplicationService, bool>(anna, s => { s.RemoveUserFromFavorites(bob.Id); return true; });
            // Removing is not idempotent: once the favourite is gone, a second removal throws
            // rather than passing silently.
            Assert.Throws<NotFoundException<Tallarel.Helpdesk.DomainModel.Chat.FavoriteContact>>(() =>
                _database.Run<FavoriteGroupApplicationService, bool>(anna, s => { s.RemoveUserFromFavorites(bob.Id); return true; }));
        }

        [Fact]
        public void RemovedUser_LeavesEveryRoom_HandingTheManagementOn_AndARoomLeftEmptyIsDeleted()
        {
            var (anna, bob, _) = _database.Chat;

            // The removal runs as the ticket admin, not as Anna herself.
            _database.Run<UserFromChatRoomsRemoveService, bool>(_database.Tickets.Admin, s => { s.RemoveUserFromChatRooms(anna.Id); return true; }, _bus);

            using (var context = _database.Open())
            {
                var ops = context.Rooms.Single(r => r.Title == "Ops");
                // Bob is the only member left in Ops, and the management passes to him.
                Assert.Equal(new[] { bob.Id }, ops.Members.Select(m => m.Id).ToArray());
                Assert.Equal(bob.Id, ops.Manager.Id);
                // The room is flagged Deleted, not removed from the table.
                Assert.True(context.Rooms.Single(r => r.Title == "Other").Deleted);
            }
            // One event for each room Anna was taken out of.
            Assert.Equal(2, _bus.Events.OfType<RoomMemberRemoved>().Count(e => e.UserId == anna.Id));
        }

        [Fact]
        public void RemovedUser_HasNothingLeftToRead()
        {
            var (_, bob, _) = _database.Chat;

            using (var context = _database.Open())
            {
                // This precondition keeps the later check from passing on data that never had an
                // unread mark for Bob.
                Assert.True(context.RoomEvents.OfType<MessageEvent>().Any(m => m.NotReadByUser.Any(u => u.Id == bob.Id)));
                // The handler is built directly on this context. The unit of work is a fake, so
                // the context is saved by hand below.
                new MarkAllMessagesAsReadOnUserRemoved(context, HandlerTests.Fake.Of<Tallarel.Core.Domain.IUnitOfWork>())
                    .Handle(new UserRemoved(bob.Id, new Origin(OriginType.Job)));
                context.SaveChanges();
            }

            // A fresh context, so the checks read the database rather than the entities tracked
            // above.
            using (var context = _database.Open())
            {
                Assert.False(context.PrivateMessages.OfType<ConversationMessage>().Any(m => m.ReceiverId == bob.Id && !m.IsRead));
                Assert.False(context.RoomEvents.OfType<MessageEvent>().Any(m => m.NotReadByUser.Any(u => u.Id == bob.Id)));
                // Only Bob's marks go; those of the other members stay.
                Assert.True(context.RoomEvents.OfType<MessageEvent>().Any(m => m.NotReadByUser.Any()));
            }
        }

        [Fact]
        public void ConnectPro_RoomMessage_DatesTheConversationOfEveryMember()
        {
            var (anna, bob, _) = _database.Chat;
            MessageEvent message;
            MessageAddedToRoom added;
            using (var context = _database.Open())
            {
                // Only scalar values of the message are used after the context is disposed.
                message = context.RoomEvents.OfType<MessageEvent>().First(m => m.RoomId == _database.Room.Id);
                added = new MessageAddedToRoom(message, new Origin(OriginType.User));
            }

            _database.Run<CreateRoomConversationStatusOnMessageAddedToRoomForConnectPro, bool>(anna, h => { h.Handle(added); return true; },
                typeof(CreateRoomConversationStatusOnMessageAddedToRoomForConnectPro), _bus, HandlerTests.Fake.Of<Tallarel.Core.Domain.IUnitOfWork>(), HandlerTests.Fake.Of<IChatEventsContext>());

            using (var context = _database.Open())
            {
                var statuses = context.ConversationStatuses.OfType<RoomConversationStatus>().Where(c => c.Room.Id == _database.Room.Id).ToList();
                // Every member of the room gets a status. The ids are sorted so the order of the
                // query does not matter.
                Assert.Equal(new[] { anna.Id, bob.Id }, statuses.Select(c => c.User.Id).OrderBy(id => id).ToArray());
                // PostgreSQL keeps timestamps to the microsecond, while .NET ticks are 100 ns, so
                // the round trip may differ slightly; 1 ms covers that.
                Assert.All(statuses, c => Assert.Equal(message.CreationDate, c.LastEventDate, TimeSpan.FromMilliseconds(1)));
            }
        }

        [Fact]
        public void ComplaintRooms_EveryEndUserGetsOneOnce_ManagedByTheSuperAdmin_AndARemovedUsersRoomIsDeleted()
        {
            var (admin, _, _, _) = _database.Tickets;
            var (anna, bob, _) = _database.Chat;
            // The superadmin nVision reports is the admin, so the admin becomes manager of every
            // complaint room.
            var nVision = HandlerTests.Fake.Of<IUserRemoteModule>(("GetSuperadminId", i => admin.Id));
            int[] CreateMissing() => _database.Run<ComplaintRoomApplicationService, int[]>(admin, s => s.CreateMissingComplaintRooms().Select(r => r.Complainant.Id).ToArray(), _bus, nVision);

            // One room for every end user in the seed, Anna and Bob among them.
            Assert.Equal(new[] { 2, anna.Id, bob.Id, 5 }, CreateMissing().OrderBy(id => id).ToArray());
            // A second run finds no user without a room.
            Assert.Empty(CreateMissing());
            Assert.True(_database.Run<ComplaintRoomApplicationService, bool>(admin, s => s.RemoveComplaintRoom(anna.Id) != null, _bus, nVision));

            using (var context = _database.Open())
            {
                var rooms = context.Rooms.OfType<ComplaintRoom>().ToList();
                // The removed user's room is flagged Deleted and stays in the table.
                Assert.True(rooms.Single(r => r.Complainant.Id == anna.Id).Deleted);
                var bobs = rooms.Single(r => r.Complainant.Id == bob.Id);
                Assert.Equal(admin.Id, bobs.Manager.Id);
                // Members are the superadmin and the complainant, nobody else.
                Assert.Equal(new[] { admin.Id, bob.Id }, bobs.Members.Select(m => m.Id).OrderBy(id => id).ToArray());
            }
        }

        [Fact]
        public void DailyStats_CountTodaysTickets_ForStaffOnly()
        {
            var (admin, endUser, _, _) = _database.Tickets;

            // The range covers three days back to tomorrow, but only days with tickets come back.
            var days = _database.Run<IDailyStatsService, DailyStatsModel[]>(admin, s => s.Get(DateTime.UtcNow.AddDays(-3), DateTime.UtcNow.AddDays(1)).ToArray());

            var today = Assert.Single(days);
            // The two seeded tickets were created today, and neither is closed or deleted.
            Assert.Equal((DateTime.UtcNow.Date, 2, 2, 0), (today.Date, today.Created, today.AllNotClosedAndNotDeleted, today.ClosedOrDeleted));
            // An end user is refused whatever the range.
            Assert.Throws<ForbiddenException>(() => _database.Run<IDailyStatsService, DailyStatsModel[]>(endUser, s => s.Get(DateTime.MinValue, DateTime.MaxValue).ToArray()));
        }
    }
}
