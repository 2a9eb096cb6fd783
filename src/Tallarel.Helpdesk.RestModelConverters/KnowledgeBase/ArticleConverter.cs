/*
 * Holds the services used to turn a NewArticle REST model into an Article: category lookup, file
 * lookup, the origin context and a sanitizer for formatted text. The constructor stores them in
 * readonly fields, so one converter instance keeps the same services for its whole life.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Secure;
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.DomainCore.Secure;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.Files;
using Tallarel.Helpdesk.KnowledgeBase;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.RestModelConverters.KnowledgeBase
{
	internal partial class ArticleConverter : IRestModelConverter<NewArticle, Article>
	{
		private readonly ICategoryRepository _categoryRepository;
		private readonly IOriginContext _originContext;
		private readonly IFileRepository _fileRepository;
		private readonly IWithFormattingSanitizer _sanitizer;

		/// <summary>
		/// The parameter order is category, file, origin context, sanitizer, which differs from the
		/// field order above; positional callers must follow this order.
		/// </summary>
		public ArticleConverter(ICategoryRepository categoryRepository, IFileRepository fileRepository,
								IOriginContext originContext, IWithFormattingSanitizer sanitizer)
		{
			_categoryRepository = categoryRepository;
			_fileRepository = fileRepository;
			_originContext = originContext;
			_sanitizer = sanitizer;
		}
	}
}
