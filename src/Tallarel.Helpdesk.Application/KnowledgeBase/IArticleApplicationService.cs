/*
 * Declares one operation that increments an article's view count and saves it, given the article
 * Guid and a user.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.Application.KnowledgeBase
{
    public interface IArticleApplicationService
    {
        void IncrementViewCountAndSaveChanges(Guid articleGuid, User userContext);
    }
}
