/*
 * Article attachment result: the base attachment fields plus the article's display id, status and
 * title.
 */
using Tallarel.Helpdesk.DomainModel.Articles;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Attachments
{
    public class ArticleAttachmentSearchResult : AttachmentSearchResult
    {
        [Required]
        public int ArticleDisplayId { get; set; }
        [Required]
        public ArticleStatus ArticleStatus { get; set; }
        [Required]
        public string ArticleTitle { get; set; }
    }
}
