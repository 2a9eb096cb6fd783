/*
 * Keeps outgoing emails in a database table used as a queue. Add serializes each message into a
 * LocalEmailMessage row and may also store an email stamp from the metadata. DequeueMessage
 * removes the oldest row and deserializes it. Neither method saves the context, so changes persist
 * only when it is saved elsewhere.
 */
using Tallarel.Core.Domain.Entity.Utils.Email;
using Tallarel.Core.Domain.Interface.Utils.Email;
using Tallarel.Core.Domain.Model.Utils.Email;
using Tallarel.Core.App.Helper.Email.Serialization;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.SecurityDashboard.Domain.Interface.Utils.Email;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.Core.Domain;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Email;
using Tallarel.SecurityDashboard.DomainModel.Users;

namespace Tallarel.SecurityDashboard.App.Service.Utils.Email
{
    public class EmailRepository : IEmailRepository
    {
        private readonly IEmailDbContext _emailDbContext;

        public EmailRepository(IEmailDbContext emailDbContext)
        {
            _emailDbContext = emailDbContext;
        }

        /// <summary>
        /// Set when any message is added and never reset, so it shows whether this instance has
        /// queued anything.
        /// </summary>
        public bool AddedNewMessages { get; private set; }

        public async Task<OutgoingEmailMessage> DequeueMessage()
        {
            // Ordering by creation date gives first-in first-out order; an empty table yields
            // null.
            LocalEmailMessage message = await _emailDbContext.LocalMessages.OrderBy(m => m.CreationDate).FirstOrDefaultAsync();

            if (message == null)
            {
                return null;
            }

            // The row is only marked for removal here, so if the context is never saved, the same
            // message is dequeued again.
            _emailDbContext.LocalMessages.Remove(message);

            return JsonNetEmailMessageSerializer.Deserialize(message.OutgoingEmail);
        }

        public void Add(OutgoingEmailMessage message, OutgoingEmailMessageMetadata metadata)
        {
            LocalEmailMessage localMessage = new LocalEmailMessage(JsonNetEmailMessageSerializer.Serialize(message));

            _emailDbContext.LocalMessages.Add(localMessage);

            this.AddedNewMessages = true;

            // A stamp is stored only for metadata of the stamp-and-user generic form with a
            // non-null stamp; any other metadata, including null, is ignored.
            if (((metadata as OutgoingEmailMessageMetadata<EmailStamp, User>) is OutgoingEmailMessageMetadata<EmailStamp, User> emailMessageMetadata
                && emailMessageMetadata.EmailStamp != null))
            {
                AddEmailStamp(emailMessageMetadata.EmailStamp);
            }
        }


        private void AddEmailStamp(EmailStamp emailStamp)
        {
            // The stamp's To value must pass the not-empty check, or the supplied exception is
            // raised before anything is added.
            Require.NotEmpty(emailStamp.To, () => new ArgumentException<User>("To User cannot be empty"));
            this._emailDbContext.EmailStamps.Add(emailStamp);
        }
    }
}
