using System;
using System.IO;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.FileStreaming
{
    public interface IFileStreamService
    {
        /// <summary>
        /// Opens a channel from the sender to the receiver and returns its id.
        /// </summary>
        Guid BeginTransfer(string fileName, long fileSize, User sender, User receiver);

        FileStreamChannel GetChannel(Guid channelId);

        bool TryGetChannel(Guid channelId, out FileStreamChannel channel);

        /// <summary>
        /// The receiver's end: waits until the sender's data is there.
        /// </summary>
        Stream GetChannelStream(Guid channelId);

        /// <summary>
        /// The sender's end: waits until the receiver has taken the data.
        /// </summary>
        TransferResult Transfer(Guid channelId, Stream stream);
    }
}
