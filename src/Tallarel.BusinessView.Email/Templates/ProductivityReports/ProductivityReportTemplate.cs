/*
 * Productivity report email whose receiver is the data's Receiver user, with that user's email as
 * the address.
 */
using Tallarel.BusinessView.Email.Helper;

namespace Tallarel.BusinessView.Email.Templates.ProductivityReports
{
    public class ProductivityReportTemplate : AEmailTemplateWithUserReceiver<ProductivityReportTemplateData>
    {
        public ProductivityReportTemplate(MessageIdGenerator messageIdGenerator) : base(messageIdGenerator) { }
        /// <summary>
        /// Throws if Input.Receiver is null.
        /// </summary>
        protected override string EmailAddress => Input.Receiver.Email;
        protected override DomainModel.Users.User Receiver => Input.Receiver;
    }
}
