/*
 * Two sweeps over the shared channel store: ClosePending cancels channels left Pending past the
 * transfer timeout and announces each, and CleanFinished removes channels closed longer ago than
 * the time to live, including ones ClosePending cancelled.
 */
using System.Linq;
using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.Helpdesk.FileStreaming.DomainEvents;
using Tallarel.HelpDesk.Domain;

namespace Tallarel.Helpdesk.FileStreaming
{
    /// <summary>
    /// Closes transfers nobody started within the timeout and forgets ended ones after their time
    /// to live.
    /// </summary>
    public class FileStreamCleaner
    {
        private readonly FileStreamChannels _channels;
        private readonly IFileStreamConfig _config;
        private readonly IEventBus _eventBus;
        private readonly IOriginContext _originContext;

        public FileStreamCleaner(FileStreamChannels channels, IFileStreamConfig config, IEventBus eventBus, IOriginContext originContext)
        {
            _channels = channels;
            _config = config;
            _eventBus = eventBus;
            _originContext = originContext;
        }

        public void ClosePending()
        {
            var deadline = SystemTime.UtcNow - _config.FileStreamTimeout;
            // With a 5-minute timeout, for example, a channel created 6 minutes ago that is still
            // Pending is closed.
            foreach (var channel in _channels.Values.Where(c => c.State == FileStreamChannel.StreamState.Pending && c.CreationDate < deadline).ToList())
            {
                channel.Close();
                _eventBus.Trigger(new FileStreamUpdated(channel, _originContext.Origin));
            }
        }

        public void CleanFinished()
        {
            var deadline = SystemTime.UtcNow - _config.TimeToLiveOfFinishedTransfers;
            // An open channel has no CloseDate, and a lifted comparison with null is false, so an
            // open channel is never removed here.
            foreach (var channel in _channels.Values.Where(c => c.CloseDate < deadline).ToList())
            {
                _channels.TryRemove(channel.Id, out _);
            }
        }
    }
}
