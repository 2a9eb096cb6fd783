/*
 * Email queue contract for adding a message with its metadata, dequeuing a message asynchronously,
 * and flagging whether new messages were added.
 */
using System.Threading.Tasks;
using Tallarel.Core.Domain.Model.Utils.Email;

namespace Tallarel.Core.Domain.Interface.Utils.Email;

public interface IEmailRepository
{
    bool AddedNewMessages { get; }

    void Add(OutgoingEmailMessage message, OutgoingEmailMessageMetadata metadata);

    Task<OutgoingEmailMessage> DequeueMessage();
}
