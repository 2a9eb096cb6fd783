/*
 * Extension helpers around System.Net.Mail.MailAddress. They turn address strings into bare
 * lowercase addresses, build MailAddress objects from a user or a string, and strip dots from the
 * local part of an address.
 */
using Tallarel.nVision.Web.DomainCore.CoreModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Text.RegularExpressions;


namespace Tallarel.Core.App.Helper.Email
{
    public static class MailAddressHelper
    {
        /// <summary>
        /// A null input gives an empty sequence. Entries that MailAddress cannot parse become null
        /// and are filtered out together with empty results. The sequence is lazy, so parsing
        /// happens when it is enumerated.
        /// </summary>
        public static IEnumerable<string> GetEmailAddresses(this IEnumerable<string> addresses)
        {
            return addresses?.Select(a =>
                {
                    try
                    {
                        return GetEmailAddressFromRfc2822Address(a);
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                })
                .Where(a => !string.IsNullOrEmpty(a)) ?? Enumerable.Empty<string>();
        }

        public static string GetEmailAddressFromRfc2822Address(string address)
        {
            return new MailAddress(address).Address.ToLower();
        }

        public static MailAddress GetMailAddress(this CoreUser user)
        {
            return new MailAddress(user.Email, user.FullName);
        }

        public static MailAddress GetMailAddress(this string emailAddress)
        {
            return new MailAddress(emailAddress);
        }

        public static string RemoveDotsFromEmail(this string email)
        {
            return Regex.Replace(email, @"(?:\.)(?=.*?@)", string.Empty);
        }
    }
}
