/*
 * Update for one article that extends the shared CategoryId update with content, cover, settings,
 * status and title, all wrapped in PropertyUpdater. Attachments and Images are plain string
 * sequences rather than PropertyUpdater, and Id is JsonIgnored so code must assign it.
 */
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Vision.Web.PropertyUpdater;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.RestModels.Update
{
    public class ArticleUpdate : BaseArticleUpdate
    {
        [JsonIgnore]
        public string Id { get; set; }

        public IEnumerable<string> Attachments { get; set; }

        public PropertyUpdater<string> Content { get; set; }

        public PropertyUpdater<string> CoverId { get; set; }

        public PropertyUpdater<string> CustomSettings { get; set; }

        public IEnumerable<string> Images { get; set; }

        public PropertyUpdater<string> OriginalCoverId { get; set; }

        public PropertyUpdater<ArticleStatus> Status { get; set; }

        public PropertyUpdater<string> Title { get; set; }
    }
}
