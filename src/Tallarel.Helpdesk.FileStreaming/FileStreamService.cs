/*
 * Pairs the two requests of a chat file transfer on one channel from the shared store:
 * BeginTransfer registers the channel, the sender calls Transfer and the receiver calls
 * GetChannelStream. The sender offers its stream and waits until the receiver takes it or the
 * timeout passes; the receiver claims once, waits until data is offered or the timeout passes,
 * then takes it. Each state change is announced with a FileStreamUpdated event.
 */
using System;
using System.IO;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.FileStreaming.DomainEvents;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.FileStreaming
{
    public class FileStreamService : IFileStreamService
    {
        private readonly FileStreamChannels _channels;
        private readonly IFileStreamConfig _config;
        private readonly IEventBus _eventBus;
        private readonly IOriginContext _originContext;

        public FileStreamService(FileStreamChannels channels, IFileStreamConfig config, IEventBus eventBus, IOriginContext originContext)
        {
            _channels = channels;
            _config = config;
            _eventBus = eventBus;
            _originContext = originContext;
        }

        public Guid BeginTransfer(string fileName, long fileSize, User sender, User receiver)
        {
            var channel = new FileStreamChannel(fileName, fileSize, sender.Id, receiver.Id);
            _channels[channel.Id] = channel;
            _eventBus.Trigger(new FileStreamUpdated(channel, _originContext.Origin));
            return channel.Id;
        }

        public FileStreamChannel GetChannel(Guid channelId)
        {
            if (!TryGetChannel(channelId, out var channel))
            {
                throw new NotFoundException<FileStreamChannel>(channelId);
            }

            return channel;
        }

        public bool TryGetChannel(Guid channelId, out FileStreamChannel channel) => _channels.TryGetValue(channelId, out channel);

        /// <summary>
        /// A second claim, and a transfer cancelled or not started within the timeout, give
        /// ObjectAlreadyUsedException: the data is not there for this caller.
        /// </summary>
        public Stream GetChannelStream(Guid channelId)
        {
            var channel = GetChannel(channelId);
            // Claiming before the wait refuses a second receiver at once instead of letting it
            // wait for the same data.
            if (!channel.Claim())
            {
                throw new ObjectAlreadyUsedException(nameof(FileStreamChannel));
            }

            // The wait's result is not checked: if nothing was offered in time, the channel is not
            // Transferring, so Take returns null and the call throws.
            channel.DataReady.Wait(_config.FileStreamTimeout);
            var stream = channel.Take();
            if (stream == null)
            {
                throw new ObjectAlreadyUsedException(nameof(FileStreamChannel));
            }

            _eventBus.Trigger(new FileStreamUpdated(channel, _originContext.Origin));
            return stream;
        }

        public TransferResult Transfer(Guid channelId, Stream stream)
        {
            var channel = GetChannel(channelId);
            if (!channel.Offer(stream))
            {
                return TransferResult.NoTransferPerformed;
            }

            _eventBus.Trigger(new FileStreamUpdated(channel, _originContext.Origin));
            // The Transferring event goes out before the receiver is woken, so it comes before the
            // receiver's Finished event.
            channel.DataReady.Set();

            // Close also sets DataTaken, so a cancellation during this wait returns true here and
            // ends as NoTransferPerformed below.
            if (!channel.DataTaken.Wait(_config.FileStreamTimeout))
            {
                channel.Close();
                _eventBus.Trigger(new FileStreamUpdated(channel, _originContext.Origin));
                return TransferResult.TransferTimeout;
            }

            return channel.State == FileStreamChannel.StreamState.Finished
                ? TransferResult.Transferred
                : TransferResult.NoTransferPerformed;
        }
    }
}
