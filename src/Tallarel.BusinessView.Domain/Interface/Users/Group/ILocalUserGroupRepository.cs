using Tallarel.Core.Domain.Interface.Users;
using Tallarel.BusinessView.Domain.Model.Users.Group;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;
using System.Collections.Generic;
using System.Linq;



namespace Tallarel.BusinessView.Domain.Interface.Users.Group
{
    /// <summary>
    /// Repository for local user group
    /// </summary>
    public interface ILocalUserGroupRepository
        : ILocalUserGroupRepository<UserGroup, int, UserGroupUpdater>,
            IAddingRepository<int, UserGroup>,
            IReadingRepository<int, UserGroup>,
            IReadingAllRepository<int, UserGroup>,
            IUpdatingRepository<int, UserGroup, UserGroupUpdater>,
            IRemovingRepository<int>,
            IReadingWithFiltersAndOrderingRepository<int, UserGroup>,
            IReadingWithFiltersRepository<UserGroup>
    {
        /// <summary>
        /// Add range of groups
        /// </summary>
        void AddRange(IEnumerable<UserGroup> userGroups);

        /// <summary>
        /// Gets child groups
        /// </summary>
        /// <param name="rootGroupId">Id of root group</param>
        /// <param name="filters">Optional collection of filters to apply</param>
        IQueryable<UserGroup> GetChildGroups(int rootGroupId, IEnumerable<IFilter<UserGroup>> filters);

        /// <summary>
        /// Gets parent groups
        /// </summary>
        /// <param name="idChildGroup">Child group id</param>
        /// <param name="filters">Optional collection of filters to apply</param>
        IQueryable<UserGroup> GetParentGroups(int idChildGroup, IEnumerable<IFilter<UserGroup>> filters);
    }
}
