/*
 * Builds a text-search predicate for users. Each non-empty field in the search settings adds one
 * or more Contains checks, and OrExpressionsAggregator ORs them together, so a user matches when
 * any single check holds. With CaseSensitive off, both sides are lowercased before comparing.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Filtering;

namespace Tallarel.Helpdesk.Users.Filters
{
    public class UserFullNameAndUserNameFilter : IFilter<User>
    {
        /// <summary>
        /// Search settings that supply the field values and the CaseSensitive flag read by each
        /// predicate.
        /// </summary>
        private readonly TextSearchSettings<UserTextSearchSpecification> _userTextSearchSpecification;

        public UserFullNameAndUserNameFilter(TextSearchSettings<UserTextSearchSpecification> userTextSearchSpecification)
        {
            _userTextSearchSpecification = userTextSearchSpecification;
        }

        public Expression<Func<User, bool>> Filter
        {
            get
            {
                // One predicate per supplied field, plus two for Email. If no field is set, the
                // list reaches the aggregator empty.
                var expressions = new List<Expression<Func<User, bool>>>();

                if (!string.IsNullOrEmpty(_userTextSearchSpecification.Fields.FullName))
                {
                    // The lambdas read the settings through this field, so the values are taken
                    // when the expression is evaluated, not when it is built.
                    Expression<Func<User, bool>> item = _userTextSearchSpecification.CaseSensitive
                        ? u => u.FullName.Contains(_userTextSearchSpecification.Fields.FullName)
                        : u => u.FullName.ToLower().Contains(_userTextSearchSpecification.Fields.FullName.ToLower());

                    expressions.Add(item);
                }

                if (!string.IsNullOrEmpty(_userTextSearchSpecification.Fields.UserName))
                {
                    Expression<Func<User, bool>> item = _userTextSearchSpecification.CaseSensitive
                        ? u => u.UserName.Contains(_userTextSearchSpecification.Fields.UserName)
                        : u => u.UserName.ToLower().Contains(_userTextSearchSpecification.Fields.UserName.ToLower());

                    expressions.Add(item);
                }
                
                // An email term is tested against both Email and Emails. For example, FullName
                // "ann" and Email "ex" give three predicates: FullName contains "ann", Email
                // contains "ex", and Emails contains "ex".
                if (!string.IsNullOrEmpty(_userTextSearchSpecification.Fields.Email))
                {
                    Expression<Func<User, bool>> item = _userTextSearchSpecification.CaseSensitive
                        ? u => u.Email.Contains(_userTextSearchSpecification.Fields.Email)
                        : u => u.Email.ToLower().Contains(_userTextSearchSpecification.Fields.Email.ToLower());

                    expressions.Add(item);

                    Expression<Func<User, bool>> item2 = _userTextSearchSpecification.CaseSensitive
                        ? u => u.Emails.Contains(_userTextSearchSpecification.Fields.Email)
                        : u => u.Emails.ToLower().Contains(_userTextSearchSpecification.Fields.Email.ToLower());

                    expressions.Add(item2);
                }
                
                // The predicates are combined with OR, not AND, so supplying more fields widens
                // the match.
                return new OrExpressionsAggregator<User>(expressions).Aggregate();
            }
        }
    }
}
