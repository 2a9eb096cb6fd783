/*
 * Direct message that announces a file transfer, carrying the file stream Id, file name and file
 * size.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Chat.PrivateMessages
{
    public class FileTransferMessage : PrivateMessage
    {
        public FileTransferMessage(User sender, User receiver, Guid fileStreamId, string fileName, long fileSize)
            : base(sender, receiver)
        {
            FileStreamId = fileStreamId;
            FileName = fileName;
            FileSize = fileSize;
        }

        /// <summary>
        /// Public, unlike the protected parameterless constructors of the other message types. It
        /// leaves Id empty and CreationDate at its default.
        /// </summary>
        public FileTransferMessage()
        {
        }

        public string FileName { get; protected set; }

        public long FileSize { get; protected set; }

        public Guid FileStreamId { get; protected set; }

        public override string MessageType => "FileTransferMessage";
    }
}
