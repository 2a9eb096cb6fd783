/*
 * Property bag for an article. It holds title, content, category, cover ids and custom settings as
 * strings, a status from the domain model, and attachments and images as sequences of strings.
 */
using Tallarel.Helpdesk.DomainModel.Articles;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.RestModels.New
{
    public class NewArticle
    {
        public IEnumerable<string> Attachments { get; set; }
        public string CategoryId { get; set; }
        public string Content { get; set; }
        public string CoverId { get; set; }
        public string CustomSettings { get; set; }
        public IEnumerable<string> Images { get; set; }
        public string OriginalCoverId { get; set; }
        public ArticleStatus Status { get; set; }
        public string Title { get; set; }
    }
}
