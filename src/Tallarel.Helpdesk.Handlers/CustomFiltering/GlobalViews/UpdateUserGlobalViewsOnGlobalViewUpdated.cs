/*
 * When one user's copy of a global view has its conditions changed, pushes that copy's name and
 * conditions to every other user's copy in the same aggregation. It loads the aggregation and
 * finds the edited entry by view id. For each other entry, it builds a ViewUpdater keyed to that
 * entry's own view id, with freshly cloned conditions, and hands it to the repository. One
 * SaveChanges commits all the updates.
 */
using System.Linq;

using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.CustomFiltering.DomainEvents;
using Tallarel.Helpdesk.CustomFiltering.Views;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;

namespace Tallarel.Helpdesk.Handlers.CustomFiltering.GlobalViews
{
    public class
        UpdateUserGlobalViewsOnGlobalViewUpdated : IHandle<GlobalViewConditionsUpdated>
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IViewRepository _viewRepository;


        public UpdateUserGlobalViewsOnGlobalViewUpdated(IUnitOfWork unitOfWork,
                                                        IViewRepository viewRepository)
        {
            _unitOfWork = unitOfWork;
            _viewRepository = viewRepository;
        }


        public void Handle(GlobalViewConditionsUpdated domainEvent)
        {
            // A missing aggregation ends the handler without any update or save.
            if (!_viewRepository.TryGetGlobalViewAggregation(domainEvent.GlobalViewAggregatorId,
                                                             out GlobalViewsAggregation globalViewAggregation))
                return;

            // Single throws if no entry has this view id, and also if more than one does.
            GlobalUserViews updatedView =
                globalViewAggregation.GlobalViews.Single(gv => gv.View.Id == domainEvent.ViewId);

            // Entries are skipped by user id, so the editor's own copy is not overwritten.
            // Example: with users 1, 2 and 3 and user 2 editing, the copies of users 1 and 3 are
            // updated.
            foreach (GlobalUserViews globalUserView in globalViewAggregation.GlobalViews.Where(gv => gv.User.Id != updatedView.User.Id))
            {
                // Id stays the target's own view id, so each user's view is updated in place.
                // Conditions are cloned so no two views share condition records.
                var view = new ViewUpdater
                {
                    Id = globalUserView.View.Id,
                    Name = updatedView.View.Name,
                    Conditions = updatedView.View.Conditions.Select(vc => vc.CloneWithNewId()).ToList()
                };
                _viewRepository.UpdateView(globalUserView.User.Id, view, true);
            }

            _unitOfWork.SaveChanges();
        }
    }
}
