/*
 * Adds two async existence checks to the activity exceptions repository. Each reads all
 * exceptions, narrows them to the website or application subtype, and reports whether any row has
 * the given target id and belongs to any of the given groups.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.BusinessView.DomainModel.ActivityExceptions;
using Tallarel.nVision.Web.DomainCore.Repository;
using System.Data.Entity;

namespace Tallarel.BusinessView.ActivityExceptions
{
    public static class ActivityExceptionsRepositoryExtensions
    {
        public static Task<bool> IsWebException(this IActivityExceptionsRepository repo, int[] groupIds, int websiteId)
        {
            // The cast is to an interface the repository already extends, so it cannot fail. An
            // empty groupIds array matches nothing, so the result is false.
            return ((IReadingAllRepository<Guid, ActivityException>)repo).GetAll().OfType<WebsiteActivityException>()
                .AnyAsync(aa => aa.WebsiteId == websiteId && groupIds.Contains(aa.GroupId));
        }

        public static Task<bool> IsAppException(this IActivityExceptionsRepository repo, int[] groupIds, int applicationId)
        {
            return ((IReadingAllRepository<Guid, ActivityException>)repo).GetAll().OfType<ApplicationActivityException>()
                .AnyAsync(aa => aa.ApplicationId == applicationId && groupIds.Contains(aa.GroupId));
        }
    }
}
