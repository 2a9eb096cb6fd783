/*
 * Domain event built from a file stream channel and the request's origin; it copies the channel's
 * identity, parties, file details and state when constructed, so handlers see the transfer as it
 * was when the event was raised.
 */
using System;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.FileStreaming.DomainEvents
{
    /// <summary>
    /// A file transfer was opened or changed its state.
    /// </summary>
    public class FileStreamUpdated : IDomainEvent
    {
        public FileStreamUpdated(FileStreamChannel channel, Origin origin)
        {
            Id = channel.Id;
            SenderId = channel.SenderId;
            ReceiverId = channel.ReceiverId;
            FileName = channel.Name;
            Size = channel.Length;
            State = channel.State;
            Origin = origin;
        }

        protected FileStreamUpdated()
        {
        }

        public Guid Id { get; private set; }
        public int SenderId { get; private set; }
        public int ReceiverId { get; private set; }
        public string FileName { get; private set; }
        public long Size { get; private set; }
        /// <summary>
        /// This is a copy of the state, so a later Close or Take on the channel leaves an event
        /// that was already triggered unchanged.
        /// </summary>
        public FileStreamChannel.StreamState State { get; private set; }
        public OriginSnapshot Origin { get; private set; }
    }
}
