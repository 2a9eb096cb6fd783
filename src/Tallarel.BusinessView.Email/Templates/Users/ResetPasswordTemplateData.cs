/*
 * Data for the reset-password email: the reset link and the target user, plus the shared account
 * fields.
 */
using Tallarel.BusinessView.Domain.Model.Utils.Email;
using Tallarel.BusinessView.DomainModel.Users;
using System;

namespace Tallarel.BusinessView.Email.Templates.Users
{
    public class ResetPasswordTemplateData : BaseTemplateData
    {
        public Uri PasswordResetUrl;
        public User User;
    }
}
