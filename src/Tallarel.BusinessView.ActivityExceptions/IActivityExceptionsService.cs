/*
 * Declares the service operations over activity exceptions: adding, replacing, removing and
 * clearing them for applications or websites, and querying them per user, per group or per
 * application. Queries return deferred IQueryable results that callers can compose further.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.ActivityExceptions;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.ActivityExceptions
{
    public interface IActivityExceptionsService
    {
        /// <summary>
        /// Both add methods return the Guid key of the created exception, which matches the
        /// repository's key type.
        /// </summary>
        Guid AddApplicationActivityException(int groupId, int applicationId);
        Guid AddWebsiteActivityException(int groupId, int websiteId);
        void CleanApplicationsActivityExceptions(int getModelId);
        void CleanWebsiteActivityExceptions(int getModelId);
        /// <summary>
        /// Takes the id as a string, while the repository deletes by Guid.
        /// </summary>
        void Delete(string id);
        IQueryable<ActivityException> GetAllExceptionsForUser(int userId);
        IQueryable<ActivityException> GetAllExceptionsForUserAndApplication(int userId,
                                                                             UnifiedApplication application);

        /// <summary>
        /// Returns each application paired with its IsException flag, taking application filters,
        /// one order over the paired rows and one over applications.
        /// </summary>
        IOrderedQueryable<UnifiedApplicationInUserGroup> GetApplicationsInGroup(int groupId,
                                                                                              IEnumerable<IFilter<UnifiedApplication>> filters,
                                                                                              IOrder
                                                                                                        <UnifiedApplicationInUserGroup>
                                                                                                        order,
                                                                                              IOrder<UnifiedApplication> applicationOrder);

        IOrderedQueryable<ActivityException> GetGroupsExceptions(int groupId,
                                                        IEnumerable<IFilter<ActivityException>> filters,
                                                        IOrder<ActivityException> order);

        /// <summary>
        /// Takes a list of group ids for one target, unlike the add methods, which take a single
        /// group.
        /// </summary>
        void ModifyApplicationActivityException(List<int> groupsIds, int applicationId);
        void ModifyWebsiteActivityException(List<int> groupsIds, int websiteId);
        void RemoveApplicationActivityException(int applicationId);
        void RemoveWebsiteActivityException(int websiteId);
    }
}
