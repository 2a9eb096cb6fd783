/*
 * Presents a private file-transfer message for the REST API. The base private-message presenter
 * fills the shared fields and maps the sender through the injected user presenter. This class then
 * adds the file details and looks up the live transfer state in the file stream service by the
 * message's stream id. That state is sent as the enum member's name.
 */
using Tallarel.Helpdesk.DomainModel.Chat.PrivateMessages;
using Tallarel.Helpdesk.FileStreaming;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using RestApiFileTransferMessage = Tallarel.Helpdesk.RestModels.Resources.Chat.FileTransferMessage;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ChatPresenters
{
    public sealed class FileTransferMessagePresenter : PrivateMessagePresenter<FileTransferMessage, RestApiFileTransferMessage>
    {
        private readonly IFileStreamService _fileStreamService;

        public FileTransferMessagePresenter(IFileStreamService fileStreamService, IPresenter<Helpdesk.DomainModel.Users.User, HelpDesk.Domain.Model.Users.Rest.User> userPresenter) : base(userPresenter)
        {
            _fileStreamService = fileStreamService;
        }

        public override RestApiFileTransferMessage Present(FileTransferMessage presentable)
        {
            var restApiFileTransferMessage = base.Present(presentable);

            restApiFileTransferMessage.FileStreamId = presentable.FileStreamId;
            restApiFileTransferMessage.FileName = presentable.FileName;
            restApiFileTransferMessage.FileSize = presentable.FileSize;
            // ToString sends the state's enum member name as text, not its number.
            restApiFileTransferMessage.State = GetFileStreamState(presentable).ToString();

            return restApiFileTransferMessage;
        }

        private FileStreamChannel.StreamState GetFileStreamState(FileTransferMessage fileTransferMessage)
        {
            FileStreamChannel fileStreamChannel = null;
            // When the service holds no channel for the stream id, the message is reported as
            // Cancelled instead of failing.
            if (_fileStreamService.TryGetChannel(fileTransferMessage.FileStreamId, out fileStreamChannel))
            {
                return fileStreamChannel.State;
            }

            return FileStreamChannel.StreamState.Cancelled;
        }
    }
}
