/*
 * Builds a substring-match predicate on UserGroup names from text search settings, lowercasing
 * both sides when the search is not case sensitive.
 */
using System;
using System.Linq.Expressions;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Users.Filters
{
    public class GroupNameContainsFilter : IFilter<UserGroup>
    {
        private readonly TextSearchSettings<GroupSpecificationName> _groupByNameSearchSpecyfication;

        public GroupNameContainsFilter( TextSearchSettings<GroupSpecificationName> groupByNameSearchSpecyfication )
        {
            _groupByNameSearchSpecyfication = groupByNameSearchSpecyfication;
        }


        public Expression<Func<UserGroup, bool>> Filter
        {
            get
            {
                // An empty or null search name yields a predicate that matches no group rather
                // than all groups.
                if ( !string.IsNullOrEmpty( _groupByNameSearchSpecyfication.Fields.Name ) )
                {
                    if ( !_groupByNameSearchSpecyfication.CaseSensitive )
                        return u => u.Name.ToLower().Contains( _groupByNameSearchSpecyfication.Fields.Name.ToLower() );

                    return u => u.Name.Contains( _groupByNameSearchSpecyfication.Fields.Name );
                }

                return u => false;
            }
        }
    }
}
