/*
 * Reset-password email for a known user. The receiver is the data's User, the address override is
 * null, and a UserEmailStamp pairs that user with the message id.
 */
using Tallarel.BusinessView.DomainModel.Email;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.BusinessView.Email.Helper;

namespace Tallarel.BusinessView.Email.Templates.Users
{
    public class ResetPasswordTemplate : AEmailTemplateWithUserReceiver<ResetPasswordTemplateData>
    {
        public ResetPasswordTemplate(MessageIdGenerator messageIdGenerator) : base(messageIdGenerator) { }
        
        protected override string EmailAddress => null;
        /// <summary>
        /// A new stamp is built on each read from the current Receiver and MessageId.
        /// </summary>
        protected override EmailStamp EmailStamp => new UserEmailStamp(Receiver, MessageId);
        protected override User Receiver => Input.User;
    }
}
