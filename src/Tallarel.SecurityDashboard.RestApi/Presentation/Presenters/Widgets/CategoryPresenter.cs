/*
 * Copies a helpdesk Category from the event hub response model into the widget REST model, field
 * by field: Id, Name and Deleted keep their values and nothing is renamed or computed.
 */
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.Helpdesk;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.Widgets
{
    public class CategoryPresenter : IPresenter<Category, Tallarel.SecurityDashboard.RestModels.Widget.Category>
    {
        public Tallarel.SecurityDashboard.RestModels.Widget.Category Present(Category presentable)
        {
            // A null Category is not handled here, and reading its Id throws.
            return new Tallarel.SecurityDashboard.RestModels.Widget.Category
            {
                Id = presentable.Id,
                Name = presentable.Name,
                Deleted = presentable.Deleted
            };
        }
    }
}
