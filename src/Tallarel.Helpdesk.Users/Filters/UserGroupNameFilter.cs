/*
 * Builds a name search predicate for user groups. When Name is non-empty it adds one Contains
 * check on the group name, lowercasing both sides unless CaseSensitive is set.
 * OrExpressionsAggregator then combines the list. When Name is null or empty, the aggregator
 * receives an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Filtering;

namespace Tallarel.Helpdesk.Users.Filters
{
    public class UserGroupNameFilter : IFilter<UserGroup>
    {
        private readonly TextSearchSettings<UserGroupTextSearchSpecification> _userGroupTextSearchSpecification;

        public UserGroupNameFilter(TextSearchSettings<UserGroupTextSearchSpecification> userGroupTextSearchSpecification)
        {
            _userGroupTextSearchSpecification = userGroupTextSearchSpecification;
        }

        public Expression<Func<UserGroup, bool>> Filter
        {
            get
            {
                var expressions = new List<Expression<Func<UserGroup, bool>>>();

                if (!string.IsNullOrEmpty(_userGroupTextSearchSpecification.Fields.Name))
                {
                    Expression<Func<UserGroup, bool>> item = _userGroupTextSearchSpecification.CaseSensitive
                        ? u => u.Name.Contains(_userGroupTextSearchSpecification.Fields.Name)
                        : u => u.Name.ToLower().Contains(_userGroupTextSearchSpecification.Fields.Name.ToLower());

                    expressions.Add(item);
                }

                return new OrExpressionsAggregator<UserGroup>(expressions).Aggregate();
            }
        }
    }
}
