/*
 * Resizes image bytes to one 200x200 target through ThumbnailSetCreator with the BiggerOrEqual
 * resizer. Each result stream becomes a Thumbnail record with a new file id, linked to the
 * original file. ReadAndDispose copies each stream into a byte array and then disposes it.
 */
using Tallarel.Helpdesk.ImageManipulation.Resize;
using Tallarel.Helpdesk.ImageManipulation.Resize.Resizers;
using Tallarel.Helpdesk.InitialMigration.WriteModel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace Tallarel.Helpdesk.InitialMigration.Services.AttachmentMigration
{
    public class ThumbnailGenerator
    {
        public List<Thumbnail> CreateThumbnails(byte[] imageData, Guid originalFileGuid)
        {
            // The thumbnails record this requested size as their Height and Width, not the pixel
            // size the resizer actually produced.
            var size = new Size { Height = 200, Width = 200 };
            var sizes = new List<Size> { size };
            var creator = new ThumbnailSetCreator(sizes, new BiggerOrEqual());
            
            var thumbnails = creator.CreateResized(imageData);

            return thumbnails.Select(kvp => new Thumbnail
            {
                FileId = Guid.NewGuid(),
                Data = ReadAndDispose(kvp.Value),
                Height = size.Height,
                Width = size.Width,
                OriginalFileId = originalFileGuid
            })
                .ToList();
        }

        /// <summary>
        /// Allocates Length bytes and rewinds the stream if it is not at the start. It copies the
        /// content with a single Read call and then disposes the stream, so the caller must not use
        /// it afterwards.
        /// </summary>
        private byte[] ReadAndDispose(Stream content)
        {
            var result = new byte[content.Length];
            if (content.Position != 0)
            {
                content.Seek(0, SeekOrigin.Begin);
            }

            content.Read(result, 0, result.Length);

            content.Dispose();

            return result;
        }
    }
}
