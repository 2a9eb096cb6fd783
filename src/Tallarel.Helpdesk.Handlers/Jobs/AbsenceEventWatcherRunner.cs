/*
 * Cron job that runs the absence event watcher once per execution and then commits the shared unit
 * of work.
 */
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.AbsencePlanner;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Handlers.Jobs
{
    public class AbsenceEventWatcherRunner : ICronExecutable
    {
        private readonly AbsenceEventWatcher _absenceEventWatcher;
        private readonly IUnitOfWork _unitOfWork;
    
        public AbsenceEventWatcherRunner(IUnitOfWork unitOfWork, AbsenceEventWatcher absenceEventWatcher)
        {
            _unitOfWork = unitOfWork;
            _absenceEventWatcher = absenceEventWatcher;
        }

        public void Execute()
        {
            _absenceEventWatcher.Run();
            // Saving after Run commits whatever the watcher changed in one batch; if Run throws,
            // nothing is saved.
            _unitOfWork.SaveChanges();
        }
    }
}
