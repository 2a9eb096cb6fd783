/*
 * Template for a reset-password message to a known user. The recipient is the input's User rather
 * than a raw address, and the data carries the reset link alongside the shared base fields.
 */
using System;
using Tallarel.Core.Domain.Model.Utils.Email;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Email;
using Tallarel.SecurityDashboard.DomainModel.Users;
using Tallarel.SecurityDashboard.Domain.Model.Utils.Email;
using Tallarel.SecurityDashboard.Email.TemplateProcessors;
using Tallarel.SecurityDashboard.Email.Templates.Users.Base;

namespace Tallarel.SecurityDashboard.Email.Templates.Users
{
    public class ResetPasswordTemplate : AEmailTemplateWithUserReceiver<ResetPasswordTemplateData>
    {
        public ResetPasswordTemplate(MessageIdGenerator messageIdGenerator) : base(messageIdGenerator)
        {
        }

        protected override string EmailAddress => null;

        /// <summary>
        /// Stamps the message with the receiving user and the inherited MessageId; a new stamp is
        /// created on each read.
        /// </summary>
        protected override EmailStamp EmailStamp => new UserEmailStamp(Receiver, MessageId);

        protected override User Receiver => Input.User;
    }

    public class ResetPasswordTemplateData : BaseTemplateData
    {
        public Uri PasswordResetUrl;

        public User User;
    }
}
