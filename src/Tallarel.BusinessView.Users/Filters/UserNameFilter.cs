/*
 * Keeps users whose FullName contains the given text; the match is a plain Contains with no
 * lowercasing, unlike the text search filters.
 */
using System;
using System.Linq.Expressions;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Users.Filters
{
    public class UserNameFilter : IFilter<User>
    {
        private readonly string _fitlerString;

        public UserNameFilter( string fitlerString )
        {
            _fitlerString = fitlerString;
        }


        public Expression<Func<User, bool>> Filter
        {
            get { return u => u.FullName.Contains( _fitlerString ); }
        }
    }
}
