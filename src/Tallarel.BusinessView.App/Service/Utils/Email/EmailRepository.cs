/*
 * Queues outgoing email in the LocalMessages set as serialized JSON. Add serializes a message,
 * queues it, raises AddedNewMessages, and stores an EmailStamp when the metadata carries one.
 * DequeueMessage takes the oldest message by creation date, removes it from the context and
 * returns it deserialized, or null when the queue is empty. Neither method saves the context.
 */
using Tallarel.BusinessView.Domain.Interface.Utils.Email;
using Tallarel.BusinessView.DomainModel.Email;
using Tallarel.Core.App.Helper.Email.Serialization;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Entity.Utils.Email;
using Tallarel.Core.Domain.Interface.Utils.Email;
using Tallarel.Core.Domain.Model.Utils.Email;
using Tallarel.nVision.Web.Exceptions;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;

namespace Tallarel.BusinessView.App.Service.Utils.Email
{
    public class EmailRepository : IEmailRepository
    {
        private readonly IEmailDbContext _emailDbContext;

        public EmailRepository(IEmailDbContext emailDbContext)
        {
            _emailDbContext = emailDbContext;
        }

        public bool AddedNewMessages { get; private set; }

        public async Task<OutgoingEmailMessage> DequeueMessage()
        {
            // Messages with the same CreationDate have no fixed order among themselves.
            var oldestMessage = await _emailDbContext
                .LocalMessages
                .OrderBy(m => m.CreationDate)
                .FirstOrDefaultAsync();

            if (oldestMessage == null)
                return null;

            // The removal waits in the context until the caller saves it.
            _emailDbContext.LocalMessages.Remove(oldestMessage);

            return JsonNetEmailMessageSerializer.Deserialize(oldestMessage.OutgoingEmail);
        }

        public void Add(OutgoingEmailMessage message, OutgoingEmailMessageMetadata metadata)
        {
            var localMessage = new LocalEmailMessage(JsonNetEmailMessageSerializer.Serialize(message));
            _emailDbContext.LocalMessages.Add(localMessage);
            // The flag only goes from false to true; nothing in this class resets it.
            AddedNewMessages = true;

            // Only metadata of exactly this generic type with a non-null stamp gets a stamp; any
            // other metadata is queued without one.
            if (metadata is OutgoingEmailMessageMetadata<EmailStamp, DomainModel.Users.User> emailStampMetadata && emailStampMetadata.EmailStamp != null)
            {
                AddEmailStamp(emailStampMetadata.EmailStamp);
            }
        }

        private void AddEmailStamp(EmailStamp emailStamp)
        {
            // The is checks also accept subclasses of these two stamp types. A rejected stamp
            // throws after the message was already added to the context above.
            if (emailStamp is UserEmailStamp || emailStamp is ErrorEmailStamp)
            {
                // Both accepted stamp kinds need a To user, checked through Require.NotEmpty with
                // an exception factory before the stamp is added.
                Require.NotEmpty(emailStamp.To, () => { return new ArgumentException<DomainModel.Users.User>("To User cannot be empty", ExceptionType.Undefined); });
                _emailDbContext.EmailStamps.Add(emailStamp);
            }
            else
            {
                throw new ArgumentException<EmailStamp>("Unknown EmailStamp type", ExceptionType.Undefined);
            }
        }
    }
}
