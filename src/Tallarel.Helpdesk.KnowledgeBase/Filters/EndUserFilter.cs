/*
 * Restricts articles to those a given end user may see. An article must be published and sit
 * either in an unrestricted category or in one opened to at least one of the user's groups.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.KnowledgeBase.Filters
{
	public class EndUserFilter: IFilter<Article>
	{
		private readonly User _user;

		public EndUserFilter(User user)
		{
			_user = user;
		}

		public Expression<Func<Article, bool>> Filter
		{
			get
			{
				// Group ids are snapshotted into an array on each read of Filter. For example,
				// with groups {A,B}, a restricted category visible to B passes and one visible
				// only to C fails.
				var allGroups = _user.AllGroups.Select(g => g.UserGroupId).ToArray();
				return article => article.Status == ArticleStatus.Published
				                  && ( article.Category.RestrictedVisibilityForArticles == false
				                       || article.Category.ArticleCategoryVisibleForGroups.Any(g => allGroups.Contains(g.Id)));
			}
		}
	}
}
