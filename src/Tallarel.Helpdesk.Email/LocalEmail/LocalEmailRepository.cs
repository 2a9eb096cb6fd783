/*
 * Stores outgoing emails as serialized rows in a local queue and hands them back oldest first.
 * Send only serializes the message and adds the row to the context, so it is written when the
 * caller saves. DequeueMessage removes the oldest row inside a repeatable-read transaction,
 * persists the removal through the caller-supplied saveChanges, and deserializes it.
 */
namespace Tallarel.Helpdesk.Email.LocalEmail
{
    using System;
    using System.Data;
    using System.Data.Entity.Infrastructure;
    using System.Linq;
    using Tallarel.Helpdesk.DomainCore.Email;
    using Tallarel.Helpdesk.DomainCore.Email.Message;
    using Tallarel.nVision.Web.DomainCore.Logging;
    using Tallarel.Helpdesk.Email.LocalEmail.Serialization;

    internal class LocalEmailRepository : ILocalEmailRepository, IEmailSender
    {
        private readonly ILocalEmailSenderContext _localEmailContext;
        private readonly IEmailMessageSerializer _emailSerializer;
        private readonly ILogger _logger;

        public LocalEmailRepository(ILocalEmailSenderContext localEmailContext, IEmailMessageSerializer emailSerializer, ILoggerFactory loggerfactory)
        {
            _localEmailContext = localEmailContext;
            _emailSerializer = emailSerializer;
            _logger = loggerfactory.Get();
        }

        public OutgoingEmailMessage DequeueMessage(Action saveChanges)
        {
            var localMessage = this.DequeueLocalEmailMessage(saveChanges);
            // Null both when the queue is empty and when another consumer took the message first.
            if (localMessage == null)
            {
                return null;
            }

            return _emailSerializer.Deserialize(localMessage.OutgoingEmail);
        }

        private LocalEmailMessage DequeueLocalEmailMessage(Action saveChanges)
        {
            LocalEmailMessage localMessage;
            // The transaction spans the read and the delete, and commit runs only after
            // saveChanges succeeds; any other exception leaves it uncommitted when disposed.
            using (var transaction = _localEmailContext.BeginTransaction(IsolationLevel.RepeatableRead))
            {
                localMessage = _localEmailContext.LocalMessages
                    .OrderBy(m => m.CreationDate)
                    .FirstOrDefault();

                if (localMessage != null)
                {
                    _localEmailContext.LocalMessages.Remove(localMessage);

                    try
                    {
                        saveChanges();
                        transaction.Commit();
                    }
                    catch (DbUpdateException ex)
                    {
                        // A DbUpdateException on delete is taken as a concurrent dequeue: the
                        // message is dropped from the result and a warning is logged instead of
                        // throwing.
                        localMessage = null;
                        _logger.Warn(ex, "Another thread have dequeued this message!");
                    }
                }
            }

            return localMessage;
        }

        public void Send(OutgoingEmailMessage message)
        {
            var content = _emailSerializer.Serialize(message);
            var localEmailMessage = new LocalEmailMessage(content);

            _localEmailContext.LocalMessages.Add(localEmailMessage);
        }
    }
}
