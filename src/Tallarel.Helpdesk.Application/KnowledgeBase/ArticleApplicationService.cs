/*
 * Counts a knowledge base article view and refuses articles the viewer's role may not see. Each
 * article Guid maps to its own lock object, so increments of the same article run one at a time
 * while different articles proceed in parallel.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.KnowledgeBase;
using Tallarel.nVision.Web.Exceptions;
using PermittedRole = Tallarel.Helpdesk.DomainModel.Articles.ArticleStatus;

namespace Tallarel.Helpdesk.Application.KnowledgeBase
{
    public class ArticleApplicationService : IArticleApplicationService
    {
        private readonly IArticleRepository _articleRepository;
        private readonly IUnitOfWork _unitOfWork;

        public ArticleApplicationService(IArticleRepository articleRepository, IUnitOfWork unitOfWork)
        {
            _articleRepository = articleRepository;
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// End users may count views only on Published articles, while every other role also
        /// accepts Internal. A refused view throws before the increment, so the count is not
        /// changed and nothing is saved.
        /// </summary>
        public void IncrementViewCountAndSaveChanges(Guid articleGuid, User userContext)
        {
            lock (GetViewCountLock(articleGuid))
            {
                var article = _articleRepository.Get(articleGuid);
                
                if (userContext.UserRoleHd == Core.Domain.Model.Users.Helpdesk.UserRoleHd.EndUser)
                {
                    if (article.Status != PermittedRole.Published)
                    {
                        throw new ArgumentException<DomainModel.Articles.Article>("For User: Article must be Published");
                    }
                }
                else
                {
                    if (!new[]{ PermittedRole.Published, PermittedRole.Internal }.Contains(article.Status) )
                    {
                        throw new ArgumentException<DomainModel.Articles.Article>("For Admin/Agent: Article must be Published or Internal");
                    }
                }
                
                // Saved inside the lock, so a concurrent view of the same article reads this count.
                ++article.ViewCount;
                _unitOfWork.SaveChanges();
            }
        }
        
        /// <summary>
        /// Static, so shared by every instance of the service. GetOrAdd returns the same object for
        /// a given Guid, which makes the lock in IncrementViewCountAndSaveChanges apply per
        /// article.
        /// </summary>
        private static readonly ConcurrentDictionary<Guid, object> _viewCountLockDictionary = new ConcurrentDictionary<Guid, object>();
        private static object GetViewCountLock(Guid articleGuid) => _viewCountLockDictionary.GetOrAdd(articleGuid, guid => new object());
    }
}
