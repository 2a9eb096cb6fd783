/*
 * Assembles the website detail response from a domain website, passing category, exception and
 * productivity conversion to three injected presenters and copying the id, host, name, detection
 * date and icon presence.
 */
using Tallarel.BusinessView.DomainModel.Websites;
using Tallarel.BusinessView.RestModels.ActivityExceptions;
using Tallarel.BusinessView.RestModels.Resources.Applications;
using Tallarel.BusinessView.RestModels.Resources.Categories;
using Tallarel.BusinessView.RestModels.Website;
using System.Linq;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters.Websites
{
    /// <summary>
    /// Builds the website detail response; every website is reported with the Website application
    /// type.
    /// </summary>
    public class GetByIdPresenter : IPresenter<Website, WebsiteModel>
    {
        private readonly IPresenter<DomainModel.Categories.Category, Category> _categoryPresenter;
        /// <summary>
        /// Converts each website activity exception into the REST exception entry.
        /// </summary>
        private readonly IPresenter<DomainModel.ActivityExceptions.WebsiteActivityException, ActivityExceptionGet> _exceptionPresenter;
        private readonly IPresenter<DomainModel.ProductivityLevel, ProductivityLevel> _productivityLevelPresenter;

        public GetByIdPresenter(IPresenter<DomainModel.Categories.Category, Category> categoryPresenter,
            IPresenter<DomainModel.ActivityExceptions.WebsiteActivityException, ActivityExceptionGet> exceptionPresenter,
            IPresenter<DomainModel.ProductivityLevel, ProductivityLevel> productivityLevelPresenter)
        {
            _categoryPresenter = categoryPresenter;
            _exceptionPresenter = exceptionPresenter;
            _productivityLevelPresenter = productivityLevelPresenter;
        }

        /// <summary>
        /// A null Category stays null without calling the category presenter. Exceptions must be
        /// non-null because Any is called on them; with none, the response carries null rather than
        /// an empty list, otherwise entries are sorted ascending by their group's Description. Host
        /// becomes Address, HasIcon is true whenever IconHash is non-null, and FriendlyName fills
        /// both Title and FriendlyName.
        /// </summary>
        public WebsiteModel Present(Website presentable) => new WebsiteModel
        {
            Id = presentable.Id,
            Category = presentable.Category != null ? _categoryPresenter.Present(presentable.Category) : null,
            ProductivityType = _productivityLevelPresenter.Present(presentable.Productivity),
            ApplicationType = ApplicationType.Website,
            Address = presentable.Host,
            Title = presentable.FriendlyName,
            DateOfDetect = presentable.FirstActivityDetectionDate,
            Exceptions = presentable.Exceptions.Any()
                        ? presentable.Exceptions.OrderBy(e => e.Group.Description).Select(x => _exceptionPresenter.Present(x)).ToList()
                        : null,
            HasIcon = presentable.IconHash != null,
            FriendlyName = presentable.FriendlyName
        };
    }
}
