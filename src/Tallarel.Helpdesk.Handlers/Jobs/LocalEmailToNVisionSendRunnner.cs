/*
 * Executable job class that receives a unit of work, a remote email sender module and a local
 * email repository by constructor injection and keeps each in a read-only field.
 */
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.Email;
using Tallarel.Helpdesk.Email.LocalEmail;
using Tallarel.Helpdesk.Email.Remote;
using Tallarel.Helpdesk.UnitOfWork;

namespace Tallarel.Helpdesk.Handlers.Jobs
{
    // ReSharper disable once UnusedMember.Global
    public class LocalEmailToNVisionSendRunnner : IExecutable
    {
        private readonly IEmailSenderRemoteModule _emailSenderRemoteModule;
        private readonly ILocalEmailRepository _localEmailRepository;
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// The arguments are stored as given, with no null checks.
        /// </summary>
        public LocalEmailToNVisionSendRunnner(IUnitOfWork unitOfWork, IEmailSenderRemoteModule emailSenderRemoteModule,
            ILocalEmailRepository localEmailRepository)
        {
            _unitOfWork = unitOfWork;
            _emailSenderRemoteModule = emailSenderRemoteModule;
            _localEmailRepository = localEmailRepository;
        }
    }
}
