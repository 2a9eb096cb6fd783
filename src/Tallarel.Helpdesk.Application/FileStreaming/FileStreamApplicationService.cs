/*
 * Guards file transfers between chat users and hands the actual work to the file stream domain
 * service. A sender calls BeginTransferTo to open a channel and get its Guid, then calls Transfer
 * to push the stream through it. The receiver resolves the same channel with GetFileStreamChannel
 * and reads it through GetStream, and either party may Cancel. Each entry point that takes a
 * channel id checks the current user from the origin context against the channel's sender or
 * receiver before acting. The receiver's chat status is checked both when the channel is opened
 * and when the transfer runs.
 */
using System;
using System.IO;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface;
using Tallarel.Helpdesk.DomainModel.Files.DomainEvents;
using Tallarel.Helpdesk.FileStreaming;
using Tallarel.Helpdesk.FileStreaming.DomainEvents;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Interface.Chat;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.Application.FileStreaming
{
    public class FileStreamApplicationService
    {
        private readonly IChatUserDomainService _chatUserDomainService;
        private readonly IOriginContext _originContext;
        private readonly IEventBus _eventBus;
        private readonly IFileStreamService _fileStreamDomainService;
        private readonly IUserService _userService;

        public FileStreamApplicationService(IFileStreamService fileStreamDomainService, IUserService userService, 
            IChatUserDomainService chatUserDomainService, IOriginContext originContext, IEventBus eventBus)
        {
            _fileStreamDomainService = fileStreamDomainService;
            _userService = userService;
            _chatUserDomainService = chatUserDomainService;
            _originContext = originContext;
            _eventBus = eventBus;
            _originContext = originContext;
        }

        /// <summary>
        /// Rejects blank file names and receivers who are not online before any channel exists. The
        /// returned Guid is the key that Transfer, Cancel and GetFileStreamChannel later look up.
        /// </summary>
        public Guid BeginTransferTo(int receiverId, string fileName, long fileSize)
        {
            Require.IsFalse(string.IsNullOrWhiteSpace(fileName), () => new ArgumentException<string>("File name is empty"));

            Require.IsTrue<ForbiddenException>(IsAvailableOnChat(receiverId), () =>
                new ForbiddenException("File receiver is unavailable"));
            
            var channelId = _fileStreamDomainService.BeginTransfer(fileName, fileSize, 
                _originContext.CurrentUser(), _userService.Get(receiverId));

            return channelId;
        }

        /// <summary>
        /// Either end of the transfer may cancel. After the channel is closed, a FileStreamUpdated
        /// event carries the channel and the caller's origin to listeners.
        /// </summary>
        public void Cancel(Guid channelId)
        {
            var channel = _fileStreamDomainService.GetChannel(channelId);
            
            Require.IsTrue<ForbiddenException>(channel.SenderId == _originContext.CurrentUser().Id || channel.ReceiverId == _originContext.CurrentUser().Id,
                () => new ForbiddenException("You cannot cancel file transfer via this channel"));
            
            channel.Close();
            _eventBus.Trigger(new FileStreamUpdated(channel, _originContext.Origin));
        }
        
        /// <summary>
        /// Access is granted when the supplied token equals the channel's receiver token or the
        /// current user is the receiver. The sender passes neither check, so cannot fetch the
        /// channel this way.
        /// </summary>
        public FileStreamChannel GetFileStreamChannel(Guid channelId, Guid? tokenId = null)
        {
            var channel = _fileStreamDomainService.GetChannel(channelId);
            
            Require.IsTrue<ForbiddenException>(channel.ReceiverToken == tokenId || channel.ReceiverId == _originContext.CurrentUser().Id, 
                () => new ForbiddenException("This file is not addressed for You!"));
            
            return channel;
        }

        public Stream GetStream(FileStreamChannel channel)
        {
            Require.NotEmpty(channel, () => new ArgumentNullException<FileStreamChannel>("Argument is empty"));

            return _fileStreamDomainService.GetChannelStream(channel.Id);
        }
        
        /// <summary>
        /// Receiver presence is checked again here because the receiver may have gone offline since
        /// BeginTransferTo opened the channel.
        /// </summary>
        public TransferResult Transfer(Guid channelId, Stream stream)
        {
            var channel = _fileStreamDomainService.GetChannel(channelId);

            Require.IsTrue<ForbiddenException>(channel.SenderId == _originContext.CurrentUser().Id,
                () => new ForbiddenException("You cannot transfer file via this channel"));

            Require.IsTrue<ForbiddenException>(IsAvailableOnChat(channel.ReceiverId), () =>
                new ForbiddenException("File receiver is unavailable"));

            return _fileStreamDomainService.Transfer(channelId, stream);
        }

        /// <summary>
        /// Any exception from the chat user lookup is read as offline. Callers then throw a
        /// ForbiddenException instead of surfacing the lookup error.
        /// </summary>
        private bool IsAvailableOnChat(int receiverId)
        {
            try
            {
                return _chatUserDomainService.Get(receiverId).Status == HelpDesk.Domain.Model.Chat.Status.Online;
            }
            catch
            {
                return false;
            }
        }
    }
}
