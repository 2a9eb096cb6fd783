/*
 * Models an uploaded file. Its bytes live in a separate FileData entity that shares the file's Id,
 * and a file can point at another file through TargetFile so the bytes are stored only once. A
 * file counts as detached when none of its six owner links is set, and FileExtensions offers the
 * same test as an expression tree. Equality and hashing go by Id alone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainModel.Files
{
    public class File : IEquatable<File>, IEntity<Guid>
    {
        /// <summary>
        /// Creates a file with a fresh Id and a sanitized name (a null name stays null).
        /// ContentLength is 0 when data is null.
        /// </summary>
        protected internal File(string name, byte[] data, string contentType)
        {
            Id = Guid.NewGuid();
            Name = name.SanitizeFileName();
            // The data entity reuses the file's Id, so a File and its FileData share one key.
            Content = new FileData(Id, data);
            ContentLength = Content.Data != null ? Content.Data.Length : 0;
            ContentType = contentType;
            UploadDate = DateTime.UtcNow;
        }

        /// <summary>
        /// Builds a reference to targetFile: it copies the name, type, length and upload date, but
        /// its own FileData holds no bytes. targetFile and its Content must be non-null because
        /// both are dereferenced.
        /// </summary>
        protected internal File(File targetFile)
        {
            Id = Guid.NewGuid();
            Name = targetFile.Name;
            ContentLength = targetFile.Content.Data != null ? targetFile.Content.Data.Length : 0;
            ContentType = targetFile.ContentType;
            TargetFile = targetFile;
            TargetFileId = targetFile.Id;
            Content = new FileData(Id, null);
            UploadDate = targetFile.UploadDate;
        }

        protected File()
        {
        }

        public virtual FileData Content { get; protected set; }

        public long ContentLength { get; protected set; }

        public string ContentType { get; protected set; }

        public Guid Id { get; private set; }

        public Guid? TargetFileId { get; private set; }

        public virtual File TargetFile { get; private set; }

        public virtual ICollection<File> References { get; internal set; }

        public string Name { get; protected set; }

        public short Order { get; set; }

        public DateTime UploadDate { get; internal set; }

        #region Ticket Attachments

        public virtual Articles.Article ArticleAttachment { get; set; }

        public virtual Articles.Article ArticleImage { get; set; }

        public virtual Tickets.Ticket Ticket { get; set; }

        public virtual TicketEvents.TicketCommentAddedEvent TicketCommentAddedEvent { get; set; }

        #endregion Ticket Attachments

        #region Private chat Attachments

        public virtual Chat.PrivateMessages.ConversationMessage PrivateMessage { get; set; }

        #endregion Private chat Attachments

        #region Chat Room Attachments

        public virtual Chat.RoomEvents.MessageEvent RoomMessage { get; set; }

        #endregion Chat Room Attachments

        public bool Equals(File other)
        {
            return (other != null) && (Id == other.Id);
        }

        public override bool Equals(object other)
        {
            return Equals(other as File);
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        /// <summary>
        /// Sizes the buffer from stream.Length, so the stream must report a length, and reading
        /// starts at the stream's current position.
        /// </summary>
        protected static byte[] ReadBytes(Stream stream)
        {
            var result = new byte[stream.Length];
            stream.Read(result, 0, result.Length);
            return result;
        }

        /// <summary>
        /// The clone gets a new Id but wraps the same byte array, since FileData stores the array
        /// it is given. Cloning a reference file yields null data, ContentLength 0 and no
        /// TargetFile link. The result is always a plain File. Sanitizing the name again changes
        /// nothing, because the underscore it inserts is in neither character set.
        /// </summary>
        public File Clone()
        {
            return new File(Name, Content?.Data, ContentType);
        }

        /// <summary>
        /// Must stay in step with FileExtensions.GetIsDetachedExpression, which tests the same six
        /// links.
        /// </summary>
        public bool IsDetached()
        {
            return Ticket == null && TicketCommentAddedEvent == null && PrivateMessage == null && RoomMessage == null && ArticleImage == null && ArticleAttachment == null;
        }
    }
}
