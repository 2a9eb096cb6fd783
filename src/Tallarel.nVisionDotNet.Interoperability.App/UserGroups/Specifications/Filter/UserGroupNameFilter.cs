/*
 * Turns text-search settings into a predicate on user group names. When a search name is given, a
 * group matches if its non-null Name contains that text, either case-insensitively by lowering
 * both sides or exactly as typed. The one candidate expression is collected in a list and combined
 * with OrAlso from the shared expressions helpers.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Interoperability.Contracts.UserGroups.Models;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Common.App.Expressions;

namespace Tallarel.nVisionDotNet.Interoperability.App.UserGroups.Specifications.Filter
{
    public class UserGroupNameFilter : IFilter<UserGroup>
    {
        private readonly TextSearchSettings<UserGroupNameSearchModel> _userGroupNameSearchSpecification;

        public UserGroupNameFilter(TextSearchSettings<UserGroupNameSearchModel> userGroupNameSearchSpecification)
        {
            _userGroupNameSearchSpecification = userGroupNameSearchSpecification;
        }

        public Expression<Func<UserGroup, bool>> Filter
        {
            get
            {
                var expressions = new List<Expression<Func<UserGroup, bool>>>();
                // Fields?. guards against a null Fields object. A null or empty name adds no
                // expression at all, whereas a contains-empty-string check would have matched
                // every named group.
                if (!string.IsNullOrEmpty(_userGroupNameSearchSpecification.Fields?.Name))
                {
                    Expression<Func<UserGroup, bool>> expression;
                    if (!_userGroupNameSearchSpecification.CaseSensitive)
                    {
                        // The u.Name != null test comes first, so ToLower never runs on a null
                        // name. Both sides are lowered inside the expression, so for example
                        // search text "ADM" matches the name "Admins".
                        expression = (u) => u.Name != null && u.Name.ToLower().Contains(_userGroupNameSearchSpecification.Fields.Name.ToLower());
                    }
                    else
                    {
                        // This is the case-sensitive branch: here "ADM" would not match "Admins",
                        // but "Adm" would.
                        expression = (u) => u.Name != null && u.Name.Contains(_userGroupNameSearchSpecification.Fields.Name);
                    }

                    expressions.Add(expression);
                }

                return expressions.OrAlso();
            }
        }
    }
}
