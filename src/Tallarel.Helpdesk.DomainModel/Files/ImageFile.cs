/*
 * A file that also owns a collection of thumbnails. The data constructor starts the collection
 * empty, while the parameterless constructor leaves it unset.
 */
using System.Collections.Generic;

namespace Tallarel.Helpdesk.DomainModel.Files
{
    public class ImageFile : File
    {
        protected internal ImageFile(string fileName, byte[] data, string contentType)
            : base(fileName, data, contentType)
        {
            Thumbnails = new List<Thumbnail>();
        }

        protected ImageFile()
        {
        }

        public virtual ICollection<Thumbnail> Thumbnails { get; protected set; }
    }
}
