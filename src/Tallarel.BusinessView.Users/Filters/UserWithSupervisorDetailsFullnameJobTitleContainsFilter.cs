/*
 * Applies the same OR-combined text search as the User text filter to UserWithSupervisorDetails
 * rows, covering job title, full name, user name and email, not only the two fields in the type
 * name. Each non-empty field adds a substring test, lowercasing both sides unless the search is
 * case sensitive.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Tallarel.BusinessView.Domain.Model.Users;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Filtering;

namespace Tallarel.BusinessView.Users.Filters
{
    public class UserWithSupervisorDetailsFullnameJobTitleContainsFilter : IFilter<UserWithSupervisorDetails>
    {
        private readonly TextSearchSettings<UserTextSearchSpecification> _userTextSearchSpecification;

        public UserWithSupervisorDetailsFullnameJobTitleContainsFilter( TextSearchSettings<UserTextSearchSpecification> userTextSearchSpecification )
        {
            _userTextSearchSpecification = userTextSearchSpecification;
        }


        public Expression<Func<UserWithSupervisorDetails, bool>> Filter
        {
            get
            {
                // Starts empty; any field that is null or empty contributes no predicate.
                var filters = new List<Expression<Func<UserWithSupervisorDetails, bool>>>();

                if ( !string.IsNullOrEmpty( _userTextSearchSpecification.Fields.JobTitle ) )
                {
                    // The explicit cast types the conditional so the case-insensitive lambda on
                    // the other branch converts to the same expression type.
                    var jobTitleFilter = _userTextSearchSpecification.CaseSensitive
                        ? (Expression<Func<UserWithSupervisorDetails, bool>>)( u => u.JobTitle.Contains( _userTextSearchSpecification.Fields.JobTitle ) )
                        : u => u.JobTitle.ToLower().Contains( _userTextSearchSpecification.Fields.JobTitle.ToLower() );
                    filters.Add( jobTitleFilter );
                }

                if ( !string.IsNullOrEmpty( _userTextSearchSpecification.Fields.FullName ) )
                {
                    // Example: FullName "MAR" with CaseSensitive off tests
                    // u.FullName.ToLower().Contains("mar"), keeping "Maria" as well as "Omar".
                    var fullNameFilter = _userTextSearchSpecification.CaseSensitive
                        ? (Expression<Func<UserWithSupervisorDetails, bool>>)( u => u.FullName.Contains( _userTextSearchSpecification.Fields.FullName ) )
                        : u => u.FullName.ToLower().Contains( _userTextSearchSpecification.Fields.FullName.ToLower() );
                    filters.Add( fullNameFilter );
                }

                if ( !string.IsNullOrEmpty( _userTextSearchSpecification.Fields.UserName ) )
                {
                    var userNameFilter = _userTextSearchSpecification.CaseSensitive
                        ? (Expression<Func<UserWithSupervisorDetails, bool>>)( u => u.UserName.Contains( _userTextSearchSpecification.Fields.UserName ) )
                        : u => u.UserName.ToLower().Contains( _userTextSearchSpecification.Fields.UserName.ToLower() );
                    filters.Add( userNameFilter );
                }

                // One email text yields two predicates, one on Email and one on Emails, so a hit
                // in either member keeps the row.
                if ( !string.IsNullOrEmpty( _userTextSearchSpecification.Fields.Email ) )
                {

                    Expression<Func<UserWithSupervisorDetails, bool>> emailFilter =
                        _userTextSearchSpecification.CaseSensitive
                        ? (Expression<Func<UserWithSupervisorDetails, bool>>)( u => u.Email.Contains( _userTextSearchSpecification.Fields.Email ) )
                        : u => u.Email.ToLower().Contains( _userTextSearchSpecification.Fields.Email.ToLower() );
                    filters.Add( emailFilter );

                    // With CaseSensitive on, "Ann@" matches an Emails value containing "Ann@"
                    // exactly but not one containing only "ann@".
                    Expression<Func<UserWithSupervisorDetails, bool>> emailsFilter =
                        _userTextSearchSpecification.CaseSensitive
                        ? (Expression<Func<UserWithSupervisorDetails, bool>>)( u => u.Emails.Contains( _userTextSearchSpecification.Fields.Email ) )
                        : u => u.Emails.ToLower().Contains( _userTextSearchSpecification.Fields.Email.ToLower() );
                    filters.Add( emailsFilter );
                }

                // The OR aggregator merges the collected predicates into one expression; the
                // emptiness checks run each time Filter is read, while field text is read from the
                // settings when the expression is evaluated.
                return new OrExpressionsAggregator<UserWithSupervisorDetails>( filters ).Aggregate();
            }
        }
    }
}
