/*
 * Builds one predicate that matches user usage rows when any filled-in search field occurs as a
 * substring of the corresponding user field. Each field starts as an always-false expression and
 * is replaced only when its search text is non-empty. The four parts are then handed to an OR
 * aggregator to form a single expression.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Filtering;

namespace Tallarel.BusinessView.DomainModel.Filters.UserUnifiedApplicationUsage
{
    public class UserUnifiedApplicationUsageUserFilter : IFilter<Tallarel.BusinessView.DomainModel.UserUnifiedApplicationUsage>
    {
        /// <summary>
        /// Neither this nor its Fields may be null, since the getter reads both without checks.
        /// </summary>
        private readonly TextSearchSettings<UserUnifiedApplicationUsageUserTextSearchSpecification> _search;

        public UserUnifiedApplicationUsageUserFilter(TextSearchSettings<UserUnifiedApplicationUsageUserTextSearchSpecification> search)
        {
            _search = search;
        }

        public Expression<Func<Tallarel.BusinessView.DomainModel.UserUnifiedApplicationUsage, bool>> Filter
        {
            get
            {
                // Always-false defaults keep blank search fields from matching anything, so a
                // search with only UserName filled matches on user name alone.
                Expression<Func<Tallarel.BusinessView.DomainModel.UserUnifiedApplicationUsage, bool>> fullNameExpression = u => false;
                Expression<Func<Tallarel.BusinessView.DomainModel.UserUnifiedApplicationUsage, bool>> userNameExpression = u => false;
                Expression<Func<Tallarel.BusinessView.DomainModel.UserUnifiedApplicationUsage, bool>> emailExpression = u => false;
                Expression<Func<Tallarel.BusinessView.DomainModel.UserUnifiedApplicationUsage, bool>> emailsExpression = u => false;

                if (!string.IsNullOrEmpty(_search.Fields.FullName))
                {
                    // A case-insensitive search lowers both sides, so the term ann matches the
                    // full names Joanna and ANNE.
                    fullNameExpression = _search.CaseSensitive
                        ? (u => u.User.FullName.Contains(_search.Fields.FullName))
                        : (u => u.User.FullName.ToLower().Contains(_search.Fields.FullName.ToLower()));
                }
                if (!string.IsNullOrEmpty(_search.Fields.UserName))
                {
                    userNameExpression = _search.CaseSensitive
                        ? (u => u.User.UserName.Contains(_search.Fields.UserName))
                        : (u => u.User.UserName.ToLower().Contains(_search.Fields.UserName.ToLower()));
                }
                if (!string.IsNullOrEmpty(_search.Fields.Email))
                {
                    emailExpression = _search.CaseSensitive
                        ? (u => u.User.Email.Contains(_search.Fields.Email))
                        : (u => u.User.Email.ToLower().Contains(_search.Fields.Email.ToLower()));

                    // The Email term is also checked against the Emails text, so a hit in either
                    // field counts.
                    emailsExpression = _search.CaseSensitive
                        ? (u => u.User.Emails.Contains(_search.Fields.Email))
                        : (u => u.User.Emails.ToLower().Contains(_search.Fields.Email.ToLower()));
                }

                // Reading Filter again rebuilds the expression from the current values of the
                // settings.
                return new OrExpressionsAggregator<Tallarel.BusinessView.DomainModel.UserUnifiedApplicationUsage>(new[] { userNameExpression, fullNameExpression, emailExpression, emailsExpression }).Aggregate();
            }
        }
    }

    /// <summary>
    /// Holds the search term for each field; a null or empty value leaves that field out of the
    /// search.
    /// </summary>
    public class UserUnifiedApplicationUsageUserTextSearchSpecification
    {
        public string FullName { get; set; }
        public string Email { get; set; }
        public string UserName { get; set; }
    }
}
