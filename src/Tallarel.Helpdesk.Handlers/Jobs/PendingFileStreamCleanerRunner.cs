/*
 * Runs as a cron job that calls ClosePending on the injected cleaner, then saves the unit of work,
 * in the same order as the finished-stream job.
 */
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.FileStreaming;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Handlers.Jobs
{
    public class PendingFileStreamCleanerRunner : ICronExecutable
    {
        private readonly FileStreamCleaner _cleaner;
        private readonly IUnitOfWork _unitOfWork;

        public PendingFileStreamCleanerRunner(FileStreamCleaner cleaner, IUnitOfWork unitOfWork)
        {
            _cleaner = cleaner;
            _unitOfWork = unitOfWork;
        }

        public void Execute()
        {
            _cleaner.ClosePending();
            // Skipped if ClosePending throws, because nothing catches the exception.
            _unitOfWork.SaveChanges();
        }
    }
}
