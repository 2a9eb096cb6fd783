/*
 * Carries a partial change to one article, chosen by Id. Each PropertyUpdater holds a NeedsUpdate
 * flag and a NewValue, and ArticleRepository.Update copies only the flagged values onto the stored
 * article before stamping its update date.
 */
using System;
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Vision.Web.PropertyUpdater;
using Category = Tallarel.Helpdesk.DomainModel.Category;
using File = Tallarel.Helpdesk.DomainModel.Files.File;

namespace Tallarel.Helpdesk.KnowledgeBase
{
    public class ArticleUpdater: IEntityUpdater<Guid, Article>
    {
        public PropertyUpdater<IEnumerable<File>> Attachments { get; set; }
        public PropertyUpdater<Category> Category { get; set; }
        public PropertyUpdater<string> Content { get; set; }
        public PropertyUpdater<File> Cover { get; set; }
        public PropertyUpdater<string> CustomSettings { get; set; }
        public Guid Id { get; set; }
        public PropertyUpdater<IEnumerable<File>> Images { get; set; }
        /// <summary>
        /// When this is flagged and Cover is not, the update also puts the same file into Cover.
        /// </summary>
        public PropertyUpdater<File> OriginalCover { get; set; }
        public PropertyUpdater<ArticleStatus> Status { get; set; }
        public PropertyUpdater<string> Title { get; set; }
        public PropertyUpdater<User> UpdateUser { get; set; }
    }
}
