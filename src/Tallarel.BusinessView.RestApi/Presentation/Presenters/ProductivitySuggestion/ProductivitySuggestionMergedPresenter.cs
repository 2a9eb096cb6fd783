/*
 * Turns a domain merged suggestion into its REST form by copying the timestamps, naming the
 * status, and handing the application, the suggested level and every contained suggestion to the
 * injected presenters. The presenters arrive through the constructor and are only read afterwards,
 * so one instance can serve many calls. Present reads presentable.Status without a null check, so
 * a null argument throws instead of giving null as ApplicationPresenter does.
 */
using System.Linq;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.DTO.ProductivitySuggestions;
using Tallarel.BusinessView.RestModels.Resources;
using Tallarel.BusinessView.RestModels.Resources.ProductivitySuggestions;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters.ProductivitySuggestion
{
    using Application = Tallarel.BusinessView.RestModels.Resources.Applications.Application;
    /// <summary>
    /// Builds the merged view of several suggestions for one application. Each contained suggestion
    /// uses the simple presenter, which leaves out comments and the processing user.
    /// </summary>
    public class ProductivitySuggestionMergedPresenter : IPresenter<DomainModel.DTO.ProductivitySuggestions.ProductivitySuggestionMerged, RestModels.Resources.ProductivitySuggestions.ProductivitySuggestionMerged>
    {
        /// <summary>
        /// Presents only the group's top-level application; each contained suggestion gets its own
        /// Application from the suggestion presenter.
        /// </summary>
        private readonly IPresenter<UnifiedApplication, Application> _applicationPresenter;
        private readonly IPresenter<DomainModel.ProductivityLevel, RestModels.Resources.Applications.ProductivityLevel> _productivityLevelPresenter;
        /// <summary>
        /// Maps each contained suggestion to ProductivitySuggestionSimple, the element type of the
        /// merged model's suggestion array.
        /// </summary>
        private readonly IPresenter<DomainModel.DTO.ProductivitySuggestions.ProductivitySuggestion, ProductivitySuggestionSimple>
            _productivitySuggestionPresented;

        /// <summary>
        /// The parameter order (application, suggestion, level) differs from the field order, so
        /// code that builds this by hand must follow the parameters, not the fields.
        /// </summary>
        public ProductivitySuggestionMergedPresenter(
            IPresenter<UnifiedApplication, Application> applicationPresenter, 
            IPresenter<DomainModel.DTO.ProductivitySuggestions.ProductivitySuggestion, ProductivitySuggestionSimple> productivitySuggestionPresented, 
            IPresenter<DomainModel.ProductivityLevel, RestModels.Resources.Applications.ProductivityLevel> productivityLevelPresenter)
        {
            _applicationPresenter = applicationPresenter;
            _productivityLevelPresenter = productivityLevelPresenter;
            _productivitySuggestionPresented = productivitySuggestionPresented;
        }

        /// <summary>
        /// Status goes out as the enum name from ToString. A null ProductivitySuggestions
        /// collection throws in Select. The result array keeps the source order.
        /// </summary>
        public RestModels.Resources.ProductivitySuggestions.ProductivitySuggestionMerged Present(DomainModel.DTO.ProductivitySuggestions.ProductivitySuggestionMerged presentable)
        {
            // The domain ProcessDateTime is copied to ProcessedDateTime, and LastCreateDateTime
            // passes through unchanged; neither value is converted.
            return new RestModels.Resources.ProductivitySuggestions.ProductivitySuggestionMerged
            {
                Status = presentable.Status.ToString(),
                SuggestedProductivity = _productivityLevelPresenter.Present(presentable.SuggestedProductivity),
                Application = _applicationPresenter.Present(presentable.Application),
                ProductivitySuggestions = presentable.ProductivitySuggestions.Select(s => _productivitySuggestionPresented.Present(s)).ToArray(),
                LastCreateDateTime = presentable.LastCreateDateTime,
                ProcessedDateTime = presentable.ProcessDateTime
            };
        }
    }
}
