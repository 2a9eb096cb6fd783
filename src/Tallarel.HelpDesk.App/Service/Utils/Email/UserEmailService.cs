/*
 * Maps email addresses to help desk users, both for the recipients of a message and for its
 * sender. When IgnoreDotsInIncomingEmails is set, dots are stripped from both sides and every user
 * is loaded and compared in memory. Otherwise a query predicate narrows the users first and an
 * in-memory check then keeps only exact matches. Only user emails are lowercased here, so the
 * addresses passed in must already be lowercase to match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.App.Helper.Email;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Users;
using Tallarel.nVision.Web.DomainCore.Filtering;

namespace Tallarel.HelpDesk.App.Service.Utils.Email {
    public class UserEmailService : IUserEmailService {
        private readonly IHDModuleConfig _emailConfig;
        private readonly IUserService _userService;
        public UserEmailService(IUserService userService, IHDModuleConfig emailConfig) {
            _userService = userService;
            _emailConfig = emailConfig;
        }


        public IReadOnlyCollection<User> GetRecipientsUsers(IEnumerable<string> mailAddresses) {
            // Deduplicates the input, and strips dots from it when the dot-ignoring option is on.
            var materializedMailAddresses = GetMaterializedMailAddresses(mailAddresses);
            if (_emailConfig.IgnoreDotsInIncomingEmails) {
                // Keeps users whose lowercased, dot-stripped addresses share at least one entry
                // with the input set.
                return _userService.GetUsers().ToList().Where(user =>
                    user.ListToLowerAllEmails().Select(x =>
                        MailAddressHelper.RemoveDotsFromEmail(x)).Intersect(materializedMailAddresses)
                        .Any()
                ).ToList().AsReadOnly();
            }
            var propertyExpressions = materializedMailAddresses.Select(x => (System.Linq.Expressions.Expression<Func<User, bool>>)
                        (user => user.Email.ToLower() == x || user.Emails.ToLower().Contains(x))
                ).ToList();
            var filter = new OrExpressionsAggregator<User>(propertyExpressions).Aggregate();

            var queryWhere = _userService.GetUsers().Where(filter);
            // The in-memory intersect removes those substring false positives, leaving only users
            // with an exact address match.
            return queryWhere.ToList().Where(user =>
                user.ListToLowerAllEmails().Intersect(materializedMailAddresses).Any()
            ).ToList().AsReadOnly();
        }

        public IReadOnlyCollection<User> GetSenderUsers(string emailAddress) {
            try {
                // Reduces a display-name form to the bare address. An address that cannot be
                // parsed gives an empty result instead of an exception.
                emailAddress = MailAddressHelper.GetEmailAddressFromRfc2822Address(emailAddress);
            } catch (Exception) {
                return new List<User>().AsReadOnly();
            }
            if (_emailConfig.IgnoreDotsInIncomingEmails) {
                emailAddress = MailAddressHelper.RemoveDotsFromEmail(emailAddress);

                var userList = _userService.GetUsers().ToList();
                // A match on the primary Email takes priority. The secondary addresses are
                // searched only when no user's primary address matches.
                var exactUser = userList.Where(user =>
                    MailAddressHelper.RemoveDotsFromEmail(user.Email.ToLower()) == emailAddress
                ).ToList().AsReadOnly();
                return exactUser.Any() ? exactUser : userList.Where(user =>
                    user.ListToLowerAllEmails().Any(x => MailAddressHelper.RemoveDotsFromEmail(x) == emailAddress)
                ).ToList().AsReadOnly();
            }

            // Without dot stripping, the same rule applies: exact primary match first, then a
            // substring pre-filter on Emails checked against the exact list of each user's
            // addresses.
            var exactMatchUser = _userService.GetUsers()
                .Where(user => user.Email.ToLower() == emailAddress)
                .ToList().AsReadOnly();
            return exactMatchUser.Any() ? exactMatchUser : _userService.GetUsers()
                .Where(user => !string.IsNullOrEmpty(user.Emails) && user.Emails.ToLower().Contains(emailAddress))
                .ToList().AsReadOnly().Where(user => user.ListToLowerAllEmails().Contains(emailAddress)).ToList().AsReadOnly();
        }

        private HashSet<string> GetMaterializedMailAddresses(IEnumerable<string> mailAddresses) {
            if (!_emailConfig.IgnoreDotsInIncomingEmails)
                return new HashSet<string>(mailAddresses);
            return new HashSet<string>(mailAddresses.Select(email => MailAddressHelper.RemoveDotsFromEmail(email)));
        }
    }
}
