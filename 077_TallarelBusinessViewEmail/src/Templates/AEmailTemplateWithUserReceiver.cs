using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.Core.App.Helper.Email;
using Tallarel.Core.Domain.Model.Utils.Email;
using Tallarel.Core.Domain.Model.Utils.Email.Template;
using Tallarel.BusinessView.DomainModel.Email;
using Tallarel.BusinessView.Email.Helper;
using System.Linq;

namespace Tallarel.BusinessView.Email.Templates
{
    /// <summary>
    /// Builds message metadata for one addressee; subclasses supply either a User or a raw address.
    /// </summary>
    public abstract class AEmailTemplateWithUserReceiver<TTemplateData> : AEmailTemplate<TTemplateData>
        where TTemplateData : ATemplateData
    {
        protected readonly MessageIdGenerator _messageIdGenerator;
        protected abstract string EmailAddress { get; }
        protected abstract User Receiver { get; }

        protected AEmailTemplateWithUserReceiver(MessageIdGenerator messageIdGenerator)
        {
            _messageIdGenerator = messageIdGenerator;
        }

        protected virtual MailAttachment[] Attachments => new MailAttachment[0];
        protected virtual AutoSubmitted AutoSubmitted => AutoSubmitted.Auto;
        protected virtual EmailStamp EmailStamp => null;

        protected TTemplateData Input { get; set; }
        /// <summary>
        /// Replies to the last referenced id when there are references, otherwise to none.
        /// </summary>
        protected virtual string[] InReplyTo => References.Any() ? new[] { References.Last() } : new string[0];
        protected string MessageId { get; private set; }
        protected virtual string[] References => new string[0];

        public override OutgoingEmailMessageMetadata Process(TTemplateData input)
        {
            // Input must be set first, because Receiver, EmailAddress and EmailStamp read it in
            // subclasses.
            Input = input;
            
            // Must run before the metadata is built so EmailStamp overrides can use MessageId.
            GenerateMessageId();

            var message = new OutgoingEmailMessageMetadata<EmailStamp, User>
            {
                MessageId = MessageId,
                AutoSubmitted = AutoSubmitted,
                Addressee = Receiver != null ? MailAddressHelper.GetMailAddress(Receiver) : MailAddressHelper.GetMailAddress(EmailAddress),
                References = References,
                InReplyTo = InReplyTo,
                Attachments = Attachments,
                EmailStamp = EmailStamp
            };

            return message;
        }

        protected void GenerateMessageId() //It is necessary to generate before the email message is actually send since we need the id for referencing
            => MessageId = _messageIdGenerator.GenerateMessageId() ?? "";
    }
}
