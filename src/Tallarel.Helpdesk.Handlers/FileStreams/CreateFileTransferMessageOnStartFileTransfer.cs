/*
 * Turns a FileStreamUpdated event into at most one FileTransferMessage per file stream between the
 * event's sender and receiver. It first queries private messages from that sender to that
 * receiver, including file transfer messages, and stops if one already has the event's stream id.
 * Otherwise it loads both users, builds the message from the stream id, file name and size, adds
 * it to the repository and commits.
 */
using System.Linq;

using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Chat.Filters;
using Tallarel.Helpdesk.Chat.Messages;
using Tallarel.Helpdesk.DomainModel.Chat.PrivateMessages;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.FileStreaming.DomainEvents;
using Tallarel.Helpdesk.Users;

namespace Tallarel.Helpdesk.Handlers.FileStreams
{
    public class CreateFileTransferMessageOnStartFileTransfer : IHandle<FileStreamUpdated>
    {
        private readonly IPrivateMessageRepository _privateMessageRepository;

        private readonly IUnitOfWork _unitOfWork;

        private readonly IUserService _userService;

        public CreateFileTransferMessageOnStartFileTransfer(IPrivateMessageRepository privateMessageRepository,
            IUserService userService, IUnitOfWork unitOfWork)
        {
            _privateMessageRepository = privateMessageRepository;
            _userService = userService;
            _unitOfWork = unitOfWork;
        }

        public void Handle(FileStreamUpdated domainEvent)
        {
            // Senders and Receivers each hold one id, so only messages in this direction are
            // matched; a message from the receiver back to the sender is not.
            var privateMessageSpec = new PrivateMessageSpecification
            {
                Senders = new[] { domainEvent.SenderId },
                Receivers = new[] { domainEvent.ReceiverId },
                IncludeFileTransferMessage = true
            };

            // Repeated events for the same stream id return here, so only the first one adds a
            // message and the rest change nothing.
            if (_privateMessageRepository.Get(privateMessageSpec.AsEnumerableFilters()).OfType<FileTransferMessage>()
                .Any(x => x.FileStreamId == domainEvent.Id))
            {
                return;
            }

            var sender = _userService.Get(domainEvent.SenderId);
            var receiver = _userService.Get(domainEvent.ReceiverId);
            var message = new FileTransferMessage(sender, receiver,
                domainEvent.Id, domainEvent.FileName, domainEvent.Size);

            // The add and the commit are both skipped on the early return above.
            _privateMessageRepository.Add(message);
            _unitOfWork.SaveChanges();
        }
    }
}
