/*
 * String extension that reports whether the text can be parsed as a System.Net.Mail.MailAddress.
 */
using System;
using System.Net.Mail;

namespace Tallarel.Helpdesk.Users.Extensions
{
    public static class MailAddressValidator
    {
        public static bool ValidateEmail(this string email)
        {
            try
            {
                var mailAddress = new MailAddress(email);

                return true;
            }
            catch (Exception)
            {
                // Any exception from the MailAddress constructor, including for null or empty
                // input, gives false.
                return false;
            }
        }
    }
}
