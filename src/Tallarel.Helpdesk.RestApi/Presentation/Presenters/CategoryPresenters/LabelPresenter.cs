/*
 * Maps a domain label to a REST label that carries its id as a string and its name.
 */
using Tallarel.Helpdesk.RestModels.Resources.Categories;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CategoryPresenters
{
    public class LabelPresenter :
        IPresenter<DomainModel.Label, global::Tallarel.Helpdesk.RestModels.Resources.Categories.Label>
    {
        public global::Tallarel.Helpdesk.RestModels.Resources.Categories.Label
            Present(DomainModel.Label presentable)
        {
            // Null in gives null out, so callers can present an optional label without checking it
            // first.
            if (presentable == null)
                return null;

            return new global::Tallarel.Helpdesk.RestModels.Resources.Categories.Label
            {
                Id = presentable.Id.ToString(),
                Name = presentable.Name
            };
        }
    }
}
