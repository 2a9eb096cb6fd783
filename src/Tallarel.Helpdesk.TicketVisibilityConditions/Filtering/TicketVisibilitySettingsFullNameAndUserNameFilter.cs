/*
 * Reuses the user full-name and user-name text filter for settings rows by reaching each row's
 * user through the User navigation property, so a settings search matches the same users the user
 * filter would.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;
using Tallarel.Helpdesk.Users.Filters;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Filtering;

namespace Tallarel.Helpdesk.TicketVisibilityConditions.Filtering
{
    public class TicketVisibilitySettingsFullNameAndUserNameFilter : IFilter<UserTicketVisibilitySettings>
    {
        private readonly TextSearchSettings<UserTextSearchSpecification> _userTextSearchSpecification;

        public TicketVisibilitySettingsFullNameAndUserNameFilter(
            TextSearchSettings<UserTextSearchSpecification> userTextSearchSpecification)
        {
            _userTextSearchSpecification = userTextSearchSpecification;
        }

        /// <summary>
        /// The selector te =&gt; te.User and the user predicate are combined into one expression
        /// over settings. Because the property is expression-bodied, a new expression is built on
        /// every read.
        /// </summary>
        public Expression<Func<UserTicketVisibilitySettings, bool>> Filter =>
            new ExpressionInjector<UserTicketVisibilitySettings, DomainModel.Users.User, bool>(
                    te => te.User,
                    new UserFullNameAndUserNameFilter(_userTextSearchSpecification).Filter
                )
                .InjectExpression();
    }
}
