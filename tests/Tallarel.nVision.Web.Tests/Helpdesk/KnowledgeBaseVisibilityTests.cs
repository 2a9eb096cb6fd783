/*
 * Checks EndUserFilter's expression against five in-memory articles that cover each status and
 * each kind of category visibility. The query must return exactly the two readable articles, in
 * input order, for a user whose only group is 5.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.KnowledgeBase.Filters;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// An end user reads only published articles, of open categories or of categories shown to
    /// one of the user's groups.
    /// </summary>
    public class KnowledgeBaseVisibilityTests
    {
        /// <summary>
        /// Only status and category vary between test articles; the other constructor arguments are
        /// fixed text, null, or empty file lists.
        /// </summary>
        private static Article Article(ArticleStatus status, Category category) =>
            new Article("t", "c", status, null, null, category, new List<Tallarel.Helpdesk.DomainModel.Files.File>(), new List<Tallarel.Helpdesk.DomainModel.Files.File>(), null);

        [Fact]
        public void EndUser_SeesPublishedArticles_OfOpenCategoriesAndOfCategoriesShownToTheirGroups()
        {
            var open = new Category("open");
            // Restricted to group 5, which the user below belongs to.
            var forHr = new Category("hr", restrictedVisibilityForArticles: true) { ArticleCategoryVisibleForGroups = new List<UserGroup> { new UserGroup { Id = 5 } } };
            // Restricted to group 6, which the user is not in, so the published article there must
            // be left out.
            var forIt = new Category("it", restrictedVisibilityForArticles: true) { ArticleCategoryVisibleForGroups = new List<UserGroup> { new UserGroup { Id = 6 } } };
            var published = Article(ArticleStatus.Published, open);
            var hr = Article(ArticleStatus.Published, forHr);
            var articles = new[] { published, Article(ArticleStatus.Draft, open), Article(ArticleStatus.Internal, open), hr, Article(ArticleStatus.Published, forIt) };
            // Membership is given through UserGroupId, matched against the Id of the category's
            // UserGroup.
            var user = new User { AllGroups = new List<SimpleUserUserGroup> { new SimpleUserUserGroup { UserGroupId = 5 } } };

            // The filter runs as LINQ-to-Objects over the array. Assert.Equal compares the results
            // by order and reference, so Draft and Internal articles, even in an open category,
            // must drop out.
            Assert.Equal(new[] { published, hr }, articles.AsQueryable().Where(new EndUserFilter(user).Filter).ToArray());
        }
    }
}
