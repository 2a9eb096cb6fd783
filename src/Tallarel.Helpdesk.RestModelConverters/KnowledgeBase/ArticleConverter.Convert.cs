/*
 * Maps a new-article request to an Article, resolving the category and every file id through the
 * repositories and sanitizing the content. Any id that is not a GUID throws ArgumentException
 * naming Category or File.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.Exceptions;
using File = Tallarel.Helpdesk.DomainModel.Files.File;

namespace Tallarel.Helpdesk.RestModelConverters.KnowledgeBase
{
	internal partial class ArticleConverter
	{
		/// <summary>
		/// Builds the article from the request: the category and files by id, the content
		/// sanitized, the current user as its last updater.
		/// </summary>
		public Article Convert(NewArticle restModel)
		{
			// The category id must be a GUID, and this check runs before any file is looked up.
			Require.IsTrue<ArgumentException<Category>>(Guid.TryParse(restModel.CategoryId, out var categoryId),
				() => new ArgumentException<Category>($"Category identifier is invalid '{restModel.CategoryId}'"));

			return new Article(restModel.Title,
				_sanitizer.Sanitize(restModel.Content),
				restModel.Status,
				GetFile(restModel.CoverId),
				GetFile(restModel.OriginalCoverId),
				_categoryRepository.Get(categoryId),
				GetFiles(restModel.Images),
				GetFiles(restModel.Attachments),
				_originContext.CurrentUser(),
				restModel.CustomSettings);
		}

		/// <summary>
		/// A null or empty id means no cover; any other text must parse as a GUID.
		/// </summary>
		private File GetFile(string id)
		{
			return string.IsNullOrEmpty(id) ? null : _fileRepository.Get(ParseFileId(id));
		}

		/// <summary>
		/// A null list becomes an empty list, and ToList runs the lookups at once.
		/// </summary>
		private List<File> GetFiles(IEnumerable<string> ids)
		{
			return (ids ?? Enumerable.Empty<string>()).Select(id => _fileRepository.Get(ParseFileId(id))).ToList();
		}

		private static Guid ParseFileId(string id)
		{
			Require.IsTrue<ArgumentException<File>>(Guid.TryParse(id, out var fileId),
				() => new ArgumentException<File>($"File identifier is invalid '{id}'"));
			return fileId;
		}
	}
}
