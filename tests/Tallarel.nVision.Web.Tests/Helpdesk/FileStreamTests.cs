/*
 * Drives a chat file transfer through the application service against one shared channel registry,
 * a recording bus and a pinned clock. Each App call builds a fresh service stack for one user over
 * the same channels, bus and config. This lets sender, receiver and stranger act on a single
 * transfer. The cleaner test moves SystemTime forward past the one-hour pending timeout and the
 * one-day time to live, and Dispose resets the clock.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.Helpdesk.Application.FileStreaming;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.FileStreaming;
using Tallarel.Helpdesk.FileStreaming.DomainEvents;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Interface.Chat;
using Tallarel.HelpDesk.Domain.Model.Chat;
using Tallarel.nVision.Web.Exceptions;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// A chat file transfer: the sender's data reaches the receiver once, either end may cancel,
    /// and the cleaner closes stale transfers and forgets ended ones.
    /// </summary>
    public class FileStreamTests : IDisposable
    {
        private static readonly DateTime Now = new DateTime(2026, 12, 14, 10, 0, 0, DateTimeKind.Utc);
        /// <summary>
        /// App's user-service fake returns _receiver for id 2 and _stranger for any other id.
        /// </summary>
        private readonly User _sender = new User { Id = 1 }, _receiver = new User { Id = 2 }, _stranger = new User { Id = 3 };
        /// <summary>
        /// The only shared transfer state: a transfer begun by the sender's service is found here
        /// by the receiver's service and by the cleaner.
        /// </summary>
        private readonly FileStreamChannels _channels = new FileStreamChannels();
        /// <summary>
        /// The events it records are checked through its Events list.
        /// </summary>
        private readonly ServiceLevelAgreementTests.RecordingBus _bus = new ServiceLevelAgreementTests.RecordingBus();
        private readonly OriginContext _origin = new OriginContext();
        private readonly Config _config = new Config();

        public FileStreamTests() => SystemTime.SetNowDateTime(Now, true);

        public void Dispose() => SystemTime.ResetNowToUtcDate();

        [Fact]
        public void Transfer_ReachesTheReceiverOnce_AndEachStateIsAnnounced()
        {
            var app = App(_sender);
            var id = app.BeginTransferTo(_receiver.Id, "report.txt", 3);
            // The receiver token is read straight from the channel so the test can open the
            // channel the way the receiver would.
            var token = _channels[id].ReceiverToken;

            // A random GUID is not the channel's receiver token, so the lookup is forbidden; with
            // the real token on the next line even the stranger gets the channel.
            Assert.Throws<ForbiddenException>(() => App(_stranger).GetFileStreamChannel(id, Guid.NewGuid()));
            var channel = App(_stranger).GetFileStreamChannel(id, token);
            // Transfer runs on its own task because it waits for the receiving side, which reads
            // on this thread.
            var sending = Task.Run(() => App(_sender).Transfer(id, new MemoryStream(new byte[] { 1, 2, 3 })));
            var received = new MemoryStream();
            App(_receiver).GetStream(channel).CopyTo(received);

            Assert.Equal(TransferResult.Transferred, sending.Result);
            Assert.Equal(new byte[] { 1, 2, 3 }, received.ToArray());
            // A second GetStream on the same channel throws, so the data can be read only once.
            Assert.Throws<ObjectAlreadyUsedException>(() => App(_receiver).GetStream(channel));
            // Beginning announces Pending, the transfer Transferring, and the completed copy
            // Finished, in that order.
            Assert.Equal(new[] { FileStreamChannel.StreamState.Pending, FileStreamChannel.StreamState.Transferring, FileStreamChannel.StreamState.Finished },
                _bus.Events.OfType<FileStreamUpdated>().Select(e => e.State).ToArray());
        }

        [Fact]
        public void Cancel_ByTheReceiver_EndsAWaitingSender_ButAStrangerMayNotCancel()
        {
            var id = App(_sender).BeginTransferTo(_receiver.Id, "a.bin", 1);

            // The stranger is neither sender nor receiver, so cancelling is forbidden.
            Assert.Throws<ForbiddenException>(() => App(_stranger).Cancel(id));
            var sending = Task.Run(() => App(_sender).Transfer(id, new MemoryStream(new byte[] { 9 })));
            // Waits until the sender's data is ready, so the cancel reaches a sender that is
            // already waiting rather than one that has not started.
            _channels[id].DataReady.Wait();
            App(_receiver).Cancel(id);

            Assert.Equal(TransferResult.NoTransferPerformed, sending.Result);
            // After the cancel, a new Transfer on the same id also performs nothing.
            Assert.Equal(TransferResult.NoTransferPerformed, App(_sender).Transfer(id, new MemoryStream()));
            Assert.Equal(FileStreamChannel.StreamState.Cancelled, _bus.Events.OfType<FileStreamUpdated>().Last().State);
        }

        [Fact]
        public void Cleaner_ClosesTransfersNobodyStartedInTime_AndForgetsEndedOnesAfterTheirTimeToLive()
        {
            // The stale transfer begins at Now, and the fresh one begins 50 minutes later.
            var stale = App(_sender).BeginTransferTo(_receiver.Id, "old", 1);
            SystemTime.SetNowDateTime(Now.AddMinutes(50), true);
            var fresh = App(_sender).BeginTransferTo(_receiver.Id, "new", 1);
            var cleaner = new FileStreamCleaner(_channels, _config, _bus, _origin);

            // At Now + 61 minutes, stale has been pending 61 minutes, past the one-hour
            // FileStreamTimeout, while fresh has waited 11. Only stale is cancelled, and the
            // CleanFinished that follows keeps it.
            SystemTime.SetNowDateTime(Now.AddMinutes(61), true);
            cleaner.ClosePending();
            cleaner.CleanFinished();

            Assert.Equal(FileStreamChannel.StreamState.Cancelled, _channels[stale].State);
            Assert.Equal(FileStreamChannel.StreamState.Pending, _channels[fresh].State);

            // At Now + 1 day 62 minutes, more than a day has passed since stale was cancelled at
            // Now + 61 minutes, so it is removed. Fresh remains because ClosePending is not called
            // again and it is still pending.
            SystemTime.SetNowDateTime(Now.AddDays(1).AddMinutes(62), true);
            cleaner.CleanFinished();

            Assert.Equal(new[] { fresh }, _channels.Keys.ToArray());
        }

        /// <summary>
        /// Each call creates a new origin context for the given user, so permission checks see that
        /// user, while the channels, config and bus stay shared.
        /// </summary>
        private FileStreamApplicationService App(User user)
        {
            var origin = new OriginContext { Origin = new Origin(OriginType.User) { User = user } };
            // The chat-user fake reports every user as Online.
            return new FileStreamApplicationService(new FileStreamService(_channels, _config, _bus, origin),
                HandlerTests.Fake.Of<IUserService>(("Get", i => (int)i.Arguments[0] == _receiver.Id ? _receiver : _stranger)),
                HandlerTests.Fake.Of<IChatUserDomainService>(("Get", i => new ChatUser((int)i.Arguments[0], Status.Online))),
                origin, _bus);
        }

        /// <summary>
        /// A one-hour pending timeout and a one-day time to live for ended transfers, the limits
        /// the cleaner test crosses.
        /// </summary>
        private class Config : IFileStreamConfig
        {
            public TimeSpan FileStreamTimeout => TimeSpan.FromHours(1);

            public TimeSpan TimeToLiveOfFinishedTransfers => TimeSpan.FromDays(1);
        }
    }
}
