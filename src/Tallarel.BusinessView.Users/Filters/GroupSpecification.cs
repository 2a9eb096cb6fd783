/*
 * Holds group search criteria and turns each criterion that is set into a group filter; the
 * supervisor criterion needs the groups service injected through SetGroupService beforehand.
 */
using System.Collections.Generic;
using Tallarel.BusinessView.Domain.Interface.Users.Group;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Users.Filters
{
    public class GroupSpecificationName
    {
        public string Name { get; set; }
    }

    public class GroupsSpecification : ISpecification<UserGroup>
    {
        private IGroupsService _groupsService;


        public void SetGroupService( IGroupsService groupsService )
        {
            _groupsService = groupsService;
        }


        public TextSearchSettings<GroupSpecificationName> Search { get; set; }
        public int? SupervisorUserId { get; set; }


        /// <summary>
        /// Filters are produced lazily, so the supervisor filter, which queries the service in its
        /// constructor, is built on each enumeration; a null criterion contributes no filter.
        /// </summary>
        public IEnumerable<IFilter<UserGroup>> AsEnumerableFilters()
        {
            if ( Search != null )
                yield return new GroupNameContainsFilter( Search );

            if ( SupervisorUserId != null )
                yield return new GroupSupervisorFilter( SupervisorUserId.Value, _groupsService );
        }
    }
}
