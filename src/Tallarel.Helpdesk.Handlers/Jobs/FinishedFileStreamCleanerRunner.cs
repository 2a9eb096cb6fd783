/*
 * Runs as a cron job that calls CleanFinished on the injected file stream cleaner and then
 * SaveChanges on the injected unit of work.
 */
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.FileStreaming;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Handlers.Jobs
{
    public class FinishedFileStreamCleanerRunner : ICronExecutable
    {
        private readonly FileStreamCleaner _fileStreamCleaner;
        private readonly IUnitOfWork _unitOfWork;

        public FinishedFileStreamCleanerRunner(FileStreamCleaner fileStreamCleaner, IUnitOfWork unitOfWork)
        {
            _fileStreamCleaner = fileStreamCleaner;
            _unitOfWork = unitOfWork;
        }

        public void Execute()
        {
            _fileStreamCleaner.CleanFinished();
            // Runs only after CleanFinished returns, so an exception from the cleaner skips the
            // save.
            _unitOfWork.SaveChanges();
        }
    }
}
