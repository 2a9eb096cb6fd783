/*
 * Turns a ticket file into attachment data for email templates: a new content ID, a download URL,
 * and, for images, inline Base64 image bytes. The name, URL and content type always come from the
 * file itself.
 */
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.Helpdesk.Email.Url;
using System;
using System.Linq;

namespace Tallarel.Helpdesk.Email.Templates.Tickets;

public class TicketAttachmentPresenter(UrlGenerator urlGenerator, MessageIdGenerator messageIdGenerator)
{
    private readonly MessageIdGenerator _messageIdGenerator = messageIdGenerator;
    private readonly UrlGenerator _urlGenerator = urlGenerator;

    public TicketAttachmentTemplateData PresentAttachment(File file)
    {
        // When TargetFileId is set, only the target decides whether the file is an image. A target
        // that is not an ImageFile yields a non-image attachment, even if the file itself is an
        // image.
        var img = file.TargetFileId != null ? file.TargetFile as ImageFile : file as ImageFile;

        return new TicketAttachmentTemplateData()
        {
            ContentId = _messageIdGenerator?.GenerateMessageId(),
            IsImage = img != null,
            FileName = file.Name,
            Url = _urlGenerator.GetFileUrl(file),
            ImageContentBase64 = GetDataBase64(img),
            ContentType = file.ContentType,
        };
    }

    private string GetDataBase64(ImageFile img)
    {
        if (img == null) return null;
        Thumbnail thumbnail = img.Thumbnails.FirstOrDefault();
        // Prefers the first thumbnail's bytes over the full image content, which keeps the inline
        // data smaller when a thumbnail exists.
        return Convert.ToBase64String(thumbnail != null ? thumbnail.Data : img.Content.Data);
    }
}

public class TicketAttachmentTemplateData
{
    public string ContentId { get; set; }
    public string ContentType { get; set; }
    public string FileName { get; set; }
    public string ImageContentBase64 { get; set; }
    public bool IsImage { get; set; }
    public Uri Url { get; set; }
}
