/*
 * Runs a background loop that takes queued emails from the database one at a time and hands each
 * to a remote sender module. The base class supplies a repository, a remote module and a unit of
 * work for each ScopeWork pass. ScopeWork returns false when it has nothing to commit and true
 * only after the changes are saved. WaitTimeout and Signal govern when the next pass starts.
 */
using System;
using System.Threading.Tasks;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.Courier.Modules;
using Tallarel.Core.Domain.Interface.Utils.Email;
using Tallarel.Core.Domain.Interface.Utils.Email.Host;
using Tallarel.Core.Domain.Model.Utils.Email;
using Tallarel.Core.Infra.Helper;
using Tallarel.nVision.Web.DomainCore.Logging;
using Tallarel.nVision.Web.DomainCore.Modules;
using Tallarel.nVision.Web.Exceptions;
using Castle.Windsor;

namespace Tallarel.Core.Infra.EmailHost
{
    public class EmailSenderTaskHost : TaskHostDisposableWithScope<IEmailRepository, IEmailSenderRemoteModule, IUnitOfWork>, IEmailSenderSignal
    {
        private readonly IModuleInfo _moduleInfo;
        private readonly IEmailSenderHostConfig _config;
        private readonly ILogger _logger;

        public EmailSenderTaskHost(
            IWindsorContainer container,
            IEmailSenderHostConfig config,
            IModuleInfo moduleInfo,
            ILoggerFactory loggerFactory)
            : base(container)
        {
            _config = config;
            _moduleInfo = moduleInfo;
            // Log entries from this host appear under the fixed name EmailSenderHost.
            _logger = loggerFactory.Get("EmailSenderHost");
        }

        /// <summary>
        /// The base loop's idle wait is read from configuration on each access.
        /// </summary>
        public override TimeSpan WaitTimeout => _config.EmailSenderWaitTimeout;

        protected override void PostWorkLoop()
        {
            _logger.Info($"Shutting down {_moduleInfo.ShortModuleModuleName} EmailSender thread");
        }

        protected override void Exception(Exception ex)
        {
            _logger.Fatal(ex, $"Error in {GetType().Name} main {_moduleInfo.ShortModuleModuleName} WorkLoopSafe. Message: {ex.Message}");
        }

        /// <summary>
        /// Dequeues a message, sends it, then saves through the unit of work in the same scope. It
        /// returns false without saving when the queue is empty or the remote is not connected.
        /// </summary>
        protected override async Task<bool> ScopeWork(IEmailRepository localEmailRepository, IEmailSenderRemoteModule remote, IUnitOfWork unitOfWork)
        {
            var email = await localEmailRepository.DequeueMessage();

            if (email == null)
            {
                // Idle processing
                return false;
            }

            try
            {
                // Take message from DB and send it

                // Processed remote email sender (Courier module)
                var resultOrError = remote.Send(email);

                // A send error is only logged. Control still falls through to SaveChangesAsync, so
                // the database updates are kept and the loop moves on to the next email.
                if (!string.IsNullOrEmpty(resultOrError?.Error))
                {
                    _logger.Error(null, $"Error sending email: {resultOrError.Error}");
                }

                // Note: in event of error DB updates should still be done so a retry for next email will take place
            }
            catch (NVisionNotConnected)
            {
                // Remote service not available, nothing to do, wait for next email to retry
                return false;
            }

            // Done, persist updates
            await unitOfWork.SaveChangesAsync();

            return true;
        }

        public void StartEventProcessing()
        {
            // Exposes the base Signal through IEmailSenderSignal, so callers can prompt a pass
            // without waiting for WaitTimeout.
            Signal();
        }
    }
}
