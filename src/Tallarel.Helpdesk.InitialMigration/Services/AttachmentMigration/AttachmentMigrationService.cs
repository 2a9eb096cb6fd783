/*
 * Imports one legacy attachment as a file record. The record's id comes from the attachment's file
 * name, and the mappings supply its ticket comment. Image attachments with content get 200x200
 * thumbnails. If thumbnail creation fails for any reason, the attachment is still imported, but as
 * a plain file.
 */
using Tallarel.Helpdesk.InitialMigration.DataAccess;
using Tallarel.Helpdesk.InitialMigration.ModelMappings;
using Tallarel.Helpdesk.InitialMigration.ReadModel;
using Tallarel.Helpdesk.InitialMigration.WriteModel;
using NLog;
using System;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.InitialMigration.Services.AttachmentMigration
{
    public class AttachmentMigrationService
    {
        private IWriteModelContext _writeModelContext;
        private Logger _logger = LogManager.GetCurrentClassLogger();

        public AttachmentMigrationService(IWriteModelContext writeModelContext)
        {
            _writeModelContext = writeModelContext;
        }

        public void ImportFile(HdAttachment hdAttachment, AttachmentMappings attachmentMappings)
        {
            // Guid.Parse throws FormatException when FileName is not a GUID, which stops the
            // import of this attachment.
            var fileGuid = Guid.Parse(hdAttachment.FileName);
            // GetTicketComment throws ArgumentException while this initializer runs when the
            // attachment has no mapped comment, so nothing is inserted.
            var file = new File
            {
                Id = fileGuid,
                Name = hdAttachment.HdAttachmentName,
                ContentData = hdAttachment.File,
                ContentType = hdAttachment.ContentType,
                ContentLength = hdAttachment.Size,
                ArticleId = null,
                TicketCommentAddedEventId = attachmentMappings.GetTicketComment(fileGuid)
            };
            List<Thumbnail> thumbnails = null;
            try
            {
                // A null ContentType throws here, but inside the try block, so the attachment is
                // imported as a plain file instead of failing.
                if (hdAttachment.ContentType.StartsWith("image") 
                    && hdAttachment.File != null
                    && hdAttachment.File.Length != 0)
                {
                    var thumbnailGenerator = new ThumbnailGenerator();
                    thumbnails = thumbnailGenerator.CreateThumbnails(hdAttachment.File, fileGuid);
                }
            }
            catch (Exception ex)
            {
                // Reset so that a failure always takes the plain-file branch below.
                thumbnails = null;
                _logger.Warn($"Unable to create thumbnails. Exception: {ex.ToString()}");
            }

            // Even an empty thumbnail list takes this branch. The image file is inserted before
            // its thumbnails, which carry its id as OriginalFileId.
            if (thumbnails != null)
            {
                _writeModelContext.InsertImageFile(file);
                thumbnails.ForEach(t => _writeModelContext.InsertThumbnail(t));
            }
            else
            {
                _writeModelContext.InsertFile(file);
            }
        }
    }
}
