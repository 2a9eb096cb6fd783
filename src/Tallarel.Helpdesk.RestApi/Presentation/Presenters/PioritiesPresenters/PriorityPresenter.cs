/*
 * Turns a domain priority into its REST resource, or into null when no priority is given.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.PioritiesPresenters {
    using Tallarel.Helpdesk.RestModels.Resources.Priorities;
    using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

    public class PriorityPresenter : Presentation.Presenters.IPresenter<DomainModel.Priority, Helpdesk.RestModels.Resources.Priorities.Priority> {

        public Helpdesk.RestModels.Resources.Priorities.Priority Present(DomainModel.Priority presentable) {
            // A null priority gives null instead of throwing, so an unset priority can be passed
            // straight through.
            if (presentable == null) {
                return null;
            }

            // The id goes out as its string form while deleted, name, order and default are copied
            // unchanged, so a deleted priority is still returned with its flag set rather than
            // dropped.
            return new Helpdesk.RestModels.Resources.Priorities.Priority() {
                Id = presentable.Id.ToString(),
                Deleted = presentable.Deleted,
                Name = presentable.Name,
                Order = presentable.Order,
                Default = presentable.Default
            };
        }
    }
}
