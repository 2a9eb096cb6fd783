/*
 * Holds the same four services as ArticleConverter, here for turning an ArticleUpdate REST model
 * into an ArticleUpdater. The constructor only stores them in readonly fields.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Secure;
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.DomainCore.Secure;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.Files;
using Tallarel.Helpdesk.KnowledgeBase;
using Tallarel.Helpdesk.RestModels.Update;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.RestModelConverters.KnowledgeBase
{
	internal partial class ArticleUpdaterConverter : IRestModelConverter<ArticleUpdate, ArticleUpdater>
	{
		private readonly ICategoryRepository _categoryRepository;
		private readonly IOriginContext _originContext;
		private readonly IFileRepository _fileRepository;
		private readonly IWithFormattingSanitizer _sanitizer;

		/// <summary>
		/// As in ArticleConverter, the file repository comes second in the parameter list but is
		/// declared third among the fields.
		/// </summary>
		public ArticleUpdaterConverter(ICategoryRepository categoryRepository, IFileRepository fileRepository,
								IOriginContext originContext, IWithFormattingSanitizer sanitizer)
		{
			_categoryRepository = categoryRepository;
			_fileRepository = fileRepository;
			_originContext = originContext;
			_sanitizer = sanitizer;
		}
	}
}
