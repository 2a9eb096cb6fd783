/*
 * Maps a domain suggestion to the reduced REST shape: scalar fields are copied or renamed, the
 * requester goes through the ToSimpleRest extension, and the application and suggested level go
 * through the two injected presenters. Comment, ProcessingUserComment and ProcessingUser are not
 * copied, which is what sets it apart from the full presenter.
 */
using Tallarel.BusinessView.RestModels.Resources.ProductivitySuggestions;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.DTO.ProductivitySuggestions;
using Tallarel.BusinessView.DomainModel.DTO.Users;
using Tallarel.BusinessView.RestModels.Resources;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters.ProductivitySuggestion
{
    using Application = Tallarel.BusinessView.RestModels.Resources.Applications.Application;
    /// <summary>
    /// Reduced suggestion view used inside merged suggestions. Keep its fields a subset of the full
    /// ProductivitySuggestion presenter's fields.
    /// </summary>
    public class ProductivitySuggestionSimplePresenter : IPresenter<DomainModel.DTO.ProductivitySuggestions.ProductivitySuggestion, ProductivitySuggestionSimple>
    {

        /// <summary>
        /// Called once per suggestion, so inside a merged view it runs once for each contained
        /// suggestion.
        /// </summary>
        private readonly IPresenter<UnifiedApplication, Application>
        _applicationPresenter;
        private readonly IPresenter<DomainModel.ProductivityLevel, RestModels.Resources.Applications.ProductivityLevel> _productivityLevelPresenter;

        /// <summary>
        /// Both presenters are stored as given; a null one is not checked here and would only fail
        /// with an exception inside Present.
        /// </summary>
        public ProductivitySuggestionSimplePresenter(
            IPresenter<UnifiedApplication, Application> applicationPresenter,
            IPresenter<DomainModel.ProductivityLevel, RestModels.Resources.Applications.ProductivityLevel> productivityLevelPresenter)
        {
            _applicationPresenter = applicationPresenter;
            _productivityLevelPresenter = productivityLevelPresenter;
        }

        /// <summary>
        /// Status is the enum name, as in the full presenter, so clients can compare values across
        /// both views.
        /// </summary>
        public ProductivitySuggestionSimple Present(DomainModel.DTO.ProductivitySuggestions.ProductivitySuggestion presentable)
        {
            // ProcessingDateTime and CreationDateTime are renamed to ProcessDateTime and
            // CreateDateTime; a null presentable throws as soon as presentable.Id is read.
            return new ProductivitySuggestionSimple
            {
                Id = presentable.Id,
                Status = presentable.Status.ToString(),
                ProcessDateTime = presentable.ProcessingDateTime,
                CreateDateTime = presentable.CreationDateTime,
                Requester = presentable.Requester.ToSimpleRest(),
                Application = _applicationPresenter.Present(presentable.Application),
                SuggestedProductivity = _productivityLevelPresenter.Present(presentable.SuggestedProductivity),
                Conflicted = presentable.Conflicted
            };
        }
    }
}
