/*
 * Builds one user search predicate from text search settings: each non-empty field of the
 * specification adds a substring test, and the tests are joined with OR so a user matching any
 * field is kept. Case-insensitive searches lowercase both the column and the search text.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Filtering;

namespace Tallarel.BusinessView.Users.Filters
{
    public class UserTextSearchFilter : IFilter<User>
    {
        private readonly TextSearchSettings<UserTextSearchSpecification> _userTextSearchSpecification;

        public UserTextSearchFilter( TextSearchSettings<UserTextSearchSpecification> userTextSearchSpecification )
        {
            _userTextSearchSpecification = userTextSearchSpecification;
        }


        public Expression<Func<User, bool>> Filter
        {
            get
            {
                // Collects one predicate per non-empty field; a field left null or empty adds
                // nothing.
                var filters = new List<Expression<Func<User, bool>>>();
                if ( !string.IsNullOrEmpty( _userTextSearchSpecification.Fields.JobTitle ) )
                {
                    // The cast gives the conditional operator a type, so both lambdas become
                    // expression trees of the same type.
                    var jobTitleFilter = _userTextSearchSpecification.CaseSensitive
                        ? (Expression<Func<User, bool>>)( u => u.JobTitle.Contains( _userTextSearchSpecification.Fields.JobTitle ) )
                        : u => u.JobTitle.ToLower().Contains( _userTextSearchSpecification.Fields.JobTitle.ToLower() );
                    filters.Add( jobTitleFilter );
                }

                // Example: FullName "lee" with CaseSensitive off produces
                // u.FullName.ToLower().Contains("lee"), which keeps "Ann Lee".
                if ( !string.IsNullOrEmpty( _userTextSearchSpecification.Fields.FullName ) )
                {
                    var fullNameFilter = _userTextSearchSpecification.CaseSensitive
                        ? (Expression<Func<User, bool>>)( u => u.FullName.Contains( _userTextSearchSpecification.Fields.FullName ) )
                        : u => u.FullName.ToLower().Contains( _userTextSearchSpecification.Fields.FullName.ToLower() );
                    filters.Add( fullNameFilter );
                }

                if ( !string.IsNullOrEmpty( _userTextSearchSpecification.Fields.UserName ) )
                {
                    var userNameFilter = _userTextSearchSpecification.CaseSensitive
                        ? (Expression<Func<User, bool>>)( u => u.UserName.Contains( _userTextSearchSpecification.Fields.UserName ) )
                        : u => u.UserName.ToLower().Contains( _userTextSearchSpecification.Fields.UserName.ToLower() );
                    filters.Add( userNameFilter );
                }

                // The Email text is tested against both Email and Emails, so it adds two
                // predicates and a match in either member keeps the user.
                if ( !string.IsNullOrEmpty( _userTextSearchSpecification.Fields.Email ) )
                {
                    Expression<Func<User, bool>> emailFilter = _userTextSearchSpecification.CaseSensitive
                        ? (Expression<Func<User, bool>>)( u => u.Email.Contains( _userTextSearchSpecification.Fields.Email ) )
                        : u => u.Email.ToLower().Contains( _userTextSearchSpecification.Fields.Email.ToLower() );
                    filters.Add( emailFilter );
                    Expression<Func<User, bool>> emailsFilter;
                    if ( !_userTextSearchSpecification.CaseSensitive )
                    {
                        emailsFilter =
                            u => u.Emails.ToLower().Contains( _userTextSearchSpecification.Fields.Email.ToLower() );
                    }
                    else
                    {
                        emailsFilter =
                            u => u.Emails.Contains( _userTextSearchSpecification.Fields.Email );
                    }

                    filters.Add( emailsFilter );
                }
                // The predicates read the settings object through this filter, so the Fields text
                // is looked up when the expression is evaluated, while the emptiness checks above
                // run each time Filter is read.
                return new OrExpressionsAggregator<User>( filters ).Aggregate();
            }
        }
    }
}
