/*
 * Two article filters build LINQ predicates. One keeps articles whose category id appears in a
 * given Guid list, and the other keeps articles whose own id does. The list reference is stored as
 * given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.KnowledgeBase.Filters
{
	public class CategoryFilter: IFilter<Article>
	{
		private readonly System.Collections.Generic.IEnumerable<Guid> _ids;

		public CategoryFilter(IEnumerable<Guid> ids)
		{
			_ids = ids;
		}

		public Expression<Func<Article, bool>> Filter
		{
			// An empty id list matches no article. The captured list is read when the predicate is
			// evaluated, not when Filter is read.
			get { return article => _ids.Contains(article.Category.Id); }
		}
	}

	public class IdFilter : IFilter<Article>
	{
		private readonly System.Collections.Generic.IEnumerable<Guid> _ids;

		public IdFilter(IEnumerable<Guid> ids)
		{
			_ids = ids;
		}

		public Expression<Func<Article, bool>> Filter
		{
			get { return article => _ids.Contains(article.Id); }
		}
	}
}
