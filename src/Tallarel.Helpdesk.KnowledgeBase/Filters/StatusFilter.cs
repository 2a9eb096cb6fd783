/*
 * Keeps articles whose status is in the supplied set of ArticleStatus values.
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
	public class StatusFilter: IFilter<Article>
	{
		private readonly IEnumerable<ArticleStatus> _status;

		public StatusFilter(IEnumerable<ArticleStatus> status)
		{
			_status = status;
		}

		public Expression<Func<Article, bool>> Filter
		{
			// Statuses combine as OR, and an empty set excludes every article. With {Published},
			// only published articles pass.
			get { return article => _status.Contains(article.Status);}
		}
	}
}
