/*
 * Removes the view added when an absence started. The whole Absence object goes to
 * IAbsenceViewService, which decides what to delete, and the unit of work is then saved to commit
 * the removal.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.AbsencePlanner;
using Tallarel.Helpdesk.AbsencePlanner.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.CustomFiltering.Views;

public class RemoveViewOnAbsenceEnded : IHandle<AbsenceEnded>
{
    private readonly IAbsenceViewService _absenceViewService;
    private readonly IUnitOfWork _unitOfWork;

    public RemoveViewOnAbsenceEnded(
        IAbsenceViewService absenceViewService,
        IUnitOfWork unitOfWork)
    {
        _absenceViewService = absenceViewService;
        _unitOfWork = unitOfWork;
    }

    public void Handle(AbsenceEnded domainEvent)
    {
        _absenceViewService.RemoveAbsenceView(domainEvent.Absence);
        _unitOfWork.SaveChanges();
    }
}
