/*
 * Template for a reset-password message sent to an address with no User behind it. The recipient
 * comes only from the input's EmailAddress, and its data adds that address to the shared base
 * fields.
 */
using Tallarel.Core.Domain.Model.Utils.Email;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Email;
using Tallarel.SecurityDashboard.DomainModel.Users;
using Tallarel.SecurityDashboard.Domain.Model.Utils.Email;
using Tallarel.SecurityDashboard.Email.TemplateProcessors;
using Tallarel.SecurityDashboard.Email.Templates.Users.Base;

namespace Tallarel.SecurityDashboard.Email.Templates.Users
{
    public class ResetPasswordNoExistTemplate : AEmailTemplateWithUserReceiver<ResetPasswordNoExistTemplateData>
    {
        public ResetPasswordNoExistTemplate(MessageIdGenerator messageIdGenerator) : base(messageIdGenerator)
        {
        }

        protected override string EmailAddress => Input.EmailAddress;

        /// <summary>
        /// Null here, unlike ResetPasswordTemplate, which supplies the User and leaves EmailAddress
        /// null.
        /// </summary>
        protected override User Receiver => null;
    }

    public class ResetPasswordNoExistTemplateData : BaseTemplateData
    {
        public string EmailAddress;
    }
}
