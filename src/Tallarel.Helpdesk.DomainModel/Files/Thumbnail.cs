/*
 * A thumbnail entity that holds image bytes and a width and height taken from an ImageSize, with a
 * new Id per instance. The constructor leaves OriginalFile, the link back to its ImageFile, unset.
 */
using System;
using Tallarel.Helpdesk.DomainCore.File;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainModel.Files
{
    public class Thumbnail : IEntity<Guid>
    {
        public Thumbnail(ImageSize size, byte[] data)
        {
            Id = Guid.NewGuid();
            Width = size.Width;
            Height = size.Height;
            Data = data;
        }

        protected Thumbnail()
        {
        }

        public byte[] Data { get; protected set; }
        public int Height { get; protected set; }
        public Guid Id { get; private set; }
        public int Width { get; protected set; }

        protected internal ImageFile OriginalFile { get; protected set; }
    }
}
