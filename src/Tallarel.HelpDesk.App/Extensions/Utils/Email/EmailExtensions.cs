/*
 * Serializes an incoming email record into raw MIME bytes with MimeKit. Header fields present on
 * the record are copied, multiple In-Reply-To ids are folded into References, and the body is
 * built from text and HTML content plus attachments. The finished message is written to a memory
 * stream and returned as a byte array.
 */
using Tallarel.Core.Domain.Model.Utils.Email;
using MimeKit;
using System;
using System.IO;
using System.Linq;

namespace Tallarel.HelpDesk.App.Extensions.Utils.Email
{
    public static class EmailExtensions
    {
        public static byte[] ToEml(this IncomingEmailMessage message)
        {
            var mimeMessage = new MimeMessage();

            if (!string.IsNullOrEmpty(message.From))
            {
                // A From value MimeKit cannot parse makes the whole conversion throw; the same
                // holds for To and Cc entries below.
                mimeMessage.From.Add(MailboxAddress.Parse(message.From));
            }

            if (!string.IsNullOrEmpty(message.Subject))
            {
                mimeMessage.Subject = message.Subject;
            }

            if (!String.IsNullOrEmpty(message.MessageId))
            {
                mimeMessage.MessageId = message.MessageId;
            }

            if (message.References != null)
            {
                foreach (var item in message.References)
                {
                    mimeMessage.References.Add(item);
                }
            }

            if (message.InReplyTo != null && message.InReplyTo.Any())
            {
                var inReplyList = message.InReplyTo.ToList();

                // MimeKit keeps one In-Reply-To id; for [a, b, c], a becomes In-Reply-To and b, c
                // are appended to References after any ids already added.
                mimeMessage.InReplyTo = inReplyList.First();

                if (inReplyList.Count > 1)
                {
                    for (var i = 1; i < inReplyList.Count; i++)
                    {
                        mimeMessage.References.Add(inReplyList[i]);
                    }
                }
            }

            if (message.To != null)
            {
                foreach (var item in message.To)
                {
                    mimeMessage.To.Add(MimeKit.InternetAddress.Parse(item));
                }
            }

            if (message.Cc != null)
            {
                foreach (var item in message.Cc)
                {
                    mimeMessage.Cc.Add(MimeKit.InternetAddress.Parse(item));
                }
            }

            var builder = new BodyBuilder
            {
                TextBody = message.Content,
                HtmlBody = message.ContentHtml
            };

            if (message.Attachments != null)
            {
                foreach (var attachment in message.Attachments)
                {
                    // A null Content becomes an empty byte array; text that is not valid base64
                    // throws a FormatException.
                    var base64 = Convert.FromBase64String(attachment.Content ?? string.Empty);
                    // Attachments with a ContentId become linked resources that HTML can reference
                    // by cid; others become ordinary attachments, and a missing file name is
                    // replaced by a random GUID.
                    if (!string.IsNullOrEmpty(attachment.ContentId))
                    {
                        var resource = builder.LinkedResources.Add(attachment.Filename ?? Guid.NewGuid().ToString(), base64);
                        resource.ContentId = attachment.ContentId;
                    }
                    else
                    {
                        builder.Attachments.Add(attachment.Filename ?? Guid.NewGuid().ToString(), base64);
                    }
                }
            }

            // The body is built only after every attachment has been added to the builder.
            mimeMessage.Body = builder.ToMessageBody();

            using (var memoryStream = new MemoryStream())
            {
                mimeMessage.WriteTo(memoryStream);

                return memoryStream.ToArray();
            }
        }
    }
}
