/*
 * Describes a file stream channel for REST clients, including its sender as a presented user.
 */
using Tallarel.Helpdesk.FileStreaming;
using Tallarel.Helpdesk.RestModels.Resources.Files;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Users;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.FilePresenters
{
    public class FileStreamChannelPresenter : IPresenter<FileStreamChannel, FileStreamInfo>
    {
        /// <summary>
        /// Converts the domain user into the REST user type from the Users.Rest namespace.
        /// </summary>
        private readonly IPresenter<User, Tallarel.HelpDesk.Domain.Model.Users.Rest.User> _userPresenter;
        private readonly IUserService _userService;

        public FileStreamChannelPresenter(IPresenter<User, Tallarel.HelpDesk.Domain.Model.Users.Rest.User> userPresenter,
            IUserService userService
        )
        {
            _userPresenter = userPresenter;
            _userService = userService;
        }

        public FileStreamInfo Present(FileStreamChannel presentable)
        {
            // Sender is looked up by SenderId through GetWithDeleted and then passed through the
            // injected user presenter. Token is the channel's ReceiverToken, and State is sent in
            // its string form.
            return new FileStreamInfo
            {
                Id = presentable.Id,
                File = presentable.Name,
                Size = presentable.Length,
                Sender = _userPresenter.Present(_userService.GetWithDeleted(presentable.SenderId)),
                Token = presentable.ReceiverToken,
                State = presentable.State.ToString()
            };
        }
    }
}
