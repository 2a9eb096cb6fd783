/*
 * Converts a domain productivity suggestion into its REST resource. The application and the
 * suggested productivity level go through injected presenters, while the requester and processing
 * user go through ToSimpleRest. The status becomes a string through ToString, and the dates,
 * comments and conflict flag are copied as they are.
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
    public class ProductivitySuggestionPresenter : IPresenter<DomainModel.DTO.ProductivitySuggestions.ProductivitySuggestion, RestModels.Resources.ProductivitySuggestions.ProductivitySuggestion>
    {
        private readonly IPresenter<UnifiedApplication, Application> _applicationPresenter;
        private readonly IPresenter<DomainModel.ProductivityLevel, RestModels.Resources.Applications.ProductivityLevel> _productivityLevelPresenter;
        
        public ProductivitySuggestionPresenter(
            IPresenter<UnifiedApplication, Application> applicationPresenter, 
            IPresenter<DomainModel.ProductivityLevel, 
            RestModels.Resources.Applications.ProductivityLevel> productivityLevelPresenter)
        {
            _applicationPresenter = applicationPresenter;
            _productivityLevelPresenter = productivityLevelPresenter;
        }
        /// <summary>
        /// No null check is made on presentable itself, so callers must pass a non-null suggestion.
        /// </summary>
        public RestModels.Resources.ProductivitySuggestions.ProductivitySuggestion Present(DomainModel.DTO.ProductivitySuggestions.ProductivitySuggestion presentable)
        {
            // Field names differ between the two models: ProcessingDateTime becomes
            // ProcessDateTime and CreationDateTime becomes CreateDateTime, so a rename on either
            // side must be matched here.
            return new RestModels.Resources.ProductivitySuggestions.ProductivitySuggestion
            {
                Id = presentable.Id, 
                Status = presentable.Status.ToString(),
                ProcessDateTime = presentable.ProcessingDateTime,
                CreateDateTime = presentable.CreationDateTime,
                Requester = presentable.Requester.ToSimpleRest(),
                Application = _applicationPresenter.Present(presentable.Application),
                Comment = presentable.Comment,
                ProcessingUserComment = presentable.ProcessingUserComment,
                ProcessingUser = presentable.ProcessingUser.ToSimpleRest(),
                SuggestedProductivity = _productivityLevelPresenter.Present(presentable.SuggestedProductivity),
                Conflicted = presentable.Conflicted
            };
        }
    }
}
