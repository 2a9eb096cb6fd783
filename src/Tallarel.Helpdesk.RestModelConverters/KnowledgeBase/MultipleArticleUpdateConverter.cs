/*
 * Expands one bulk-update request into one ArticleUpdater per listed article id. When the request
 * asks for a category change, the category is parsed and fetched once, and that same Category
 * object is set on every updater. Updaters for requests without a category change carry only the
 * id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.HelpDesk.Domain;
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.KnowledgeBase;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.RestModels.Update;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.RestModelConverters.KnowledgeBase
{
	public class MultipleArticleUpdateConverter : IRestModelConverter<ArticlesUpdate, IEnumerable<ArticleUpdater>>
	{
		private readonly ICategoryRepository _categoryRepository;

		public MultipleArticleUpdateConverter(ICategoryRepository categoryRepository)
		{
			_categoryRepository = categoryRepository;
		}
		public IEnumerable<ArticleUpdater> Convert(ArticlesUpdate articlesUpdate)
		{
			// Stays null unless the request asks for a category change.
			Category category = null;
			// The category is resolved here, before the lazy Select below, so a bad category id
			// fails as soon as Convert is called, even when Ids is empty.
			if (articlesUpdate.CategoryId.NeedsUpdate)
			{
				Guid categoryId;
				Require.IsTrue<ArgumentException<Category>>(Guid.TryParse(articlesUpdate.CategoryId.NewValue, out categoryId), () => new ArgumentException<Category>($"Category identifier is invalid '{articlesUpdate.CategoryId.NewValue}'"));
				category = _categoryRepository.Get(categoryId);
			}
			// Select is deferred: an invalid article id fails only when the caller enumerates the
			// result, and enumerating twice builds new ArticleUpdater objects each time.
			return articlesUpdate.Ids.Select(id =>
			{
				Guid articleId;
				Require.IsTrue<ArgumentException<Article>>(Guid.TryParse(id, out articleId), () => new ArgumentException<Article>($"Article identifier is invalid '{id}'"));
				var result = new ArticleUpdater
				{
					Id = articleId
				};
				// Without this check the updater's Category is left unset, which keeps "no
				// category change" apart from "change to this category".
				if (articlesUpdate.CategoryId.NeedsUpdate)
				{
					result.Category = category;
				}
				return result;
			});
		}
	}
}
