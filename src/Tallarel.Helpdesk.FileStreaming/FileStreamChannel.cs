using System;
using System.IO;
using System.Threading;
using Tallarel.Core.Domain.Model.Utils.Time;

namespace Tallarel.Helpdesk.FileStreaming
{
    /// <summary>
    /// One chat file transfer from a sender to a receiver. The sender's data waits here until the
    /// receiver takes it; the channel itself is kept in memory until the cleaner removes it.
    /// </summary>
    public class FileStreamChannel
    {
        public enum StreamState
        {
            Pending,
            Transferring,
            Finished,
            Cancelled
        }

        private readonly object _lock = new object();
        private Stream _stream;
        private bool _streamClaimed;

        internal FileStreamChannel(string name, long length, int senderId, int receiverId)
        {
            Id = Guid.NewGuid();
            ReceiverToken = Guid.NewGuid();
            Name = name;
            Length = length;
            SenderId = senderId;
            ReceiverId = receiverId;
            CreationDate = SystemTime.UtcNow;
        }

        public Guid Id { get; }
        public string Name { get; }
        public long Length { get; }
        public int SenderId { get; }
        public int ReceiverId { get; }
        public Guid ReceiverToken { get; }
        public DateTime CreationDate { get; }
        public DateTime? CloseDate { get; private set; }
        public StreamState State { get; private set; }

        internal ManualResetEventSlim DataReady { get; } = new ManualResetEventSlim();
        internal ManualResetEventSlim DataTaken { get; } = new ManualResetEventSlim();

        /// <summary>
        /// Cancels a transfer that has not finished and wakes both ends still waiting on it.
        /// </summary>
        public void Close()
        {
            lock (_lock)
            {
                if (State == StreamState.Finished || State == StreamState.Cancelled)
                {
                    return;
                }

                State = StreamState.Cancelled;
                CloseDate = SystemTime.UtcNow;
                _stream = null;
            }

            DataReady.Set();
            DataTaken.Set();
        }

        /// <summary>
        /// Hands the sender's data to the channel; false when the channel no longer waits for it.
        /// The caller wakes the receiver (DataReady) once it has announced the new state.
        /// </summary>
        internal bool Offer(Stream stream)
        {
            lock (_lock)
            {
                if (State != StreamState.Pending)
                {
                    return false;
                }

                _stream = stream;
                State = StreamState.Transferring;
            }

            return true;
        }

        /// <summary>
        /// The receiver's one claim on the data; a second claim is refused.
        /// </summary>
        internal bool Claim()
        {
            lock (_lock)
            {
                if (_streamClaimed)
                {
                    return false;
                }

                _streamClaimed = true;
                return true;
            }
        }

        /// <summary>
        /// Gives the data to the receiver and ends the transfer; null when it was cancelled.
        /// </summary>
        internal Stream Take()
        {
            lock (_lock)
            {
                if (State != StreamState.Transferring)
                {
                    return null;
                }

                var stream = _stream;
                _stream = null;
                State = StreamState.Finished;
                CloseDate = SystemTime.UtcNow;
                DataTaken.Set();
                return stream;
            }
        }
    }
}
