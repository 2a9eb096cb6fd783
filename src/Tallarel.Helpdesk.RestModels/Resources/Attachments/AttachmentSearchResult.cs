/*
 * Abstract attachment search result. NJsonSchema's inheritance converter selects the ticket,
 * ticket comment or article subclass from the "attachmentSearchType" JSON value, which matches
 * AttachmentSearchType member names.
 */
using NJsonSchema.Converters;
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Attachments
{
    [JsonInheritanceConverter(typeof(AttachmentSearchResult), "attachmentSearchType")]
    [JsonInheritance(nameof(AttachmentSearchType.TicketAttachment), typeof(TicketAttachmentSearchResult))]
    [JsonInheritance(nameof(AttachmentSearchType.TicketCommentAttachment), typeof(TicketCommentAttachmentSearchResult))]
    [JsonInheritance(nameof(AttachmentSearchType.ArticleAttachment), typeof(ArticleAttachmentSearchResult))]
    public abstract class AttachmentSearchResult
    {
        /// <summary>
        /// Required on value types such as this enum, Guid and long never fails, because they
        /// cannot be null; only Creator and Name can be rejected.
        /// </summary>
        [Required]
        public AttachmentSearchType AttachmentSearchType { get; set; }
        [Required]
        public string Creator { get; set; }
        [Required]
        public Guid Id { get; set; }
        [Required]
        public string Name { get; set; }
        [Required]
        public long Size { get; set; }
    }
}
