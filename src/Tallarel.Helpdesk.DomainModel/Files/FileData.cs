/*
 * Holds a file's raw bytes under the owning File's Id.
 */
using System;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainModel.Files
{
    public class FileData : IEquatable<FileData>, IEntity<Guid>
    {
        internal FileData(Guid fileId, byte[] data)
        {
            Id = fileId;
            Data = data;
        }

        protected FileData()
        {
        }

        public byte[] Data { get; protected set; }
        public Guid Id { get; private set; }

        public bool Equals(FileData other)
        {
            // Arrays compare by reference here, so two instances are equal only when both have
            // null Data or both share the same array object.
            return other != null && (Data == null && other.Data == null || (Data != null && Data.Equals(other.Data)));
        }
    }
}
