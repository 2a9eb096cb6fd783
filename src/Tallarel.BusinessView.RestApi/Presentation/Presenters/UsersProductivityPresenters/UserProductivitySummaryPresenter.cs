/*
 * Builds the REST summary of one user's productivity. The user is copied directly, and the
 * productivity part comes from the injected ProductivitySummary presenter.
 */
using Tallarel.BusinessView.DomainModel;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters.UsersProductivityPresenters
{
    public class UserProductivitySummaryPresenter :
        IPresenter<UserProductivitySummary, RestModels.Resources.Productivity.UserProductivitySummary>
    {
        private readonly IPresenter<DomainModel.Productivity.ProductivitySummary, RestModels.Resources.Productivity.ProductivitySummary> _productivitySummaryPresenter;

        public UserProductivitySummaryPresenter(IPresenter<DomainModel.Productivity.ProductivitySummary,
            RestModels.Resources.Productivity.ProductivitySummary> productivitySummaryPresenter)
        {
            _productivitySummaryPresenter = productivitySummaryPresenter;
        }

        /// <summary>
        /// The whole domain summary is handed to the injected presenter as a ProductivitySummary,
        /// so the compiler must accept a UserProductivitySummary where a ProductivitySummary is
        /// expected. The productivity figures are therefore shaped by that presenter, not here.
        /// </summary>
        public RestModels.Resources.Productivity.UserProductivitySummary Present(DomainModel.UserProductivitySummary presentable)
        {
            // User is assigned without conversion, so the REST model holds the same user value as
            // the domain summary.
            return new RestModels.Resources.Productivity.UserProductivitySummary
            {
                User = presentable.User,
                Productivity = _productivitySummaryPresenter.Present(presentable)
            };
        }
    }
}
