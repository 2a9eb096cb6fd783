/*
 * Reset-password email whose data carries only an address. The recipient is that raw address, and
 * no user receiver is set.
 */
using Tallarel.BusinessView.Email.Templates;
using Tallarel.BusinessView.Domain.Model.Utils.Email;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.BusinessView.Email.Helper;

namespace Tallarel.BusinessView.Email.Templates.Users
{
    public class ResetPasswordNoExistTemplate : AEmailTemplateWithUserReceiver<ResetPasswordNoExistTemplateData>
    {
        public ResetPasswordNoExistTemplate(MessageIdGenerator messageIdGenerator) : base(messageIdGenerator) { }
        
        protected override string EmailAddress => Input.EmailAddress;
        /// <summary>
        /// Always null; the data holds no User to return.
        /// </summary>
        protected override User Receiver => null;
    }

    public class ResetPasswordNoExistTemplateData : BaseTemplateData
    {
        /// <summary>
        /// Returned unchanged by the template's EmailAddress.
        /// </summary>
        public string EmailAddress;
    }
}
