/*
 * Maps a helpdesk domain category to the response category by copying only its id, name and
 * deleted flag, with no lookups.
 */
using Tallarel.Helpdesk.DomainModel;

namespace Tallarel.nVision.Web.InternalCommunication.Handlers.Presenters
{
    public class CategoryPresenter : IHandlePresenter<Category, EventHub.Model.Response.Helpdesk.Category>
    {
        public EventHub.Model.Response.Helpdesk.Category Present(Category presentable)
        {
            return new EventHub.Model.Response.Helpdesk.Category()
            {
                Id = presentable.Id,
                Name = presentable.Name,
                Deleted = presentable.Deleted
            };
        }
    }
}
