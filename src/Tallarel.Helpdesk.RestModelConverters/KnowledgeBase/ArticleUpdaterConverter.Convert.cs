/*
 * Turns an article update request into an ArticleUpdater whose content, file and category fields
 * each say whether to keep or replace the stored value. Only the fields the request changes are
 * resolved, so their ids are parsed and looked up only then. Invalid GUIDs throw ArgumentException
 * naming Article, Category or File.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.KnowledgeBase;
using Tallarel.Helpdesk.RestModels.Update;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.Vision.Web.PropertyUpdater;
using File = Tallarel.Helpdesk.DomainModel.Files.File;

namespace Tallarel.Helpdesk.RestModelConverters.KnowledgeBase
{
	internal partial class ArticleUpdaterConverter
	{
		/// <summary>
		/// Carries over each field the request updates, resolving the category and files by id
		/// and sanitizing the content; images and attachments are replaced when the request sends
		/// a list. The current user becomes the article's last updater.
		/// </summary>
		public ArticleUpdater Convert(ArticleUpdate restModel)
		{
			// The article id is checked first, so an invalid id fails before any file or category
			// lookup.
			Require.IsTrue<ArgumentException<Article>>(Guid.TryParse(restModel.Id, out var articleId),
				() => new ArgumentException<Article>($"Article identifier is invalid '{restModel.Id}'"));

			// Content is sanitized only when it is updated; otherwise Keep leaves the stored
			// content as it is.
			var updater = new ArticleUpdater
			{
				Id = articleId,
				Title = restModel.Title,
				Status = restModel.Status,
				CustomSettings = restModel.CustomSettings,
				Content = restModel.Content.NeedsUpdate
					? PropertyUpdater<string>.Update(_sanitizer.Sanitize(restModel.Content.NewValue))
					: PropertyUpdater<string>.Keep(),
				Cover = GetFile(restModel.CoverId),
				OriginalCover = GetFile(restModel.OriginalCoverId),
				Images = GetFiles(restModel.Images),
				Attachments = GetFiles(restModel.Attachments),
				UpdateUser = _originContext.CurrentUser()
			};

			// The category is set only when the request updates it; otherwise it is left unset on
			// the updater.
			if (restModel.CategoryId.NeedsUpdate)
			{
				Require.IsTrue<ArgumentException<Category>>(Guid.TryParse(restModel.CategoryId.NewValue, out var categoryId),
					() => new ArgumentException<Category>($"Category identifier is invalid '{restModel.CategoryId.NewValue}'"));
				updater.Category = _categoryRepository.Get(categoryId);
			}

			return updater;
		}

		private PropertyUpdater<File> GetFile(PropertyUpdater<string> id)
		{
			// An unchanged cover keeps the stored file. A changed but null or empty id means no
			// file, which is converted implicitly to the returned updater.
			if (!id.NeedsUpdate)
				return PropertyUpdater<File>.Keep();

			return string.IsNullOrEmpty(id.NewValue) ? null : _fileRepository.Get(ParseFileId(id.NewValue));
		}

		private PropertyUpdater<IEnumerable<File>> GetFiles(IEnumerable<string> ids)
		{
			// Null means keep the stored list. An empty list is an update to an empty list.
			if (ids == null)
				return PropertyUpdater<IEnumerable<File>>.Keep();

			return PropertyUpdater<IEnumerable<File>>.Update(ids.Select(id => _fileRepository.Get(ParseFileId(id))).ToList());
		}

		private static Guid ParseFileId(string id)
		{
			Require.IsTrue<ArgumentException<File>>(Guid.TryParse(id, out var fileId),
				() => new ArgumentException<File>($"File identifier is invalid '{id}'"));
			return fileId;
		}
	}
}
