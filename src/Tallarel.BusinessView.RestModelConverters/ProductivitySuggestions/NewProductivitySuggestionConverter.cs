/*
 * Builds a new productivity suggestion domain record from a REST request, choosing the application
 * or website variant by the request's ApplicationType. The suggested level goes through an
 * injected level converter, and ProductivityLevelConverter below is one that fits that interface.
 * The target is fetched by ApplicationId from the matching repository. The requester is loaded
 * through the user service from the current origin's user id.
 */
using System;
using Tallarel.BusinessView.Applications;
using Tallarel.BusinessView.Domain;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.BusinessView.DomainModel.ProductivitySuggestions;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.BusinessView.DomainModel.Websites;
using Tallarel.BusinessView.RestModels.Resources.Applications;
using Tallarel.BusinessView.RestModels.Resources.New;
using Tallarel.BusinessView.Users;
using Tallarel.BusinessView.Websites;

namespace Tallarel.BusinessView.RestModelConverters.ProductivitySuggestions
{
    /// <summary>
    /// Internal, so it is reached only through its IRestModelConverter interface, and the
    /// installer's non-public scan is what registers it.
    /// </summary>
    internal class NewProductivitySuggestionConverter
        : IRestModelConverter<NewProductivitySuggestion, ProductivitySuggestion>
    {
        private readonly IApplicationRepository _applicationRepository;
        private readonly IOriginContext _originContext;
        private readonly IRestModelConverter<ProductivityLevel, DomainModel.ProductivityLevel> _productivityLConverter;
        private readonly IUserService _userService;
        private readonly IWebsiteRepository _websiteRepository;


        /// <summary>
        /// All five dependencies are supplied by the container, and the productivity converter is
        /// resolved through its closed IRestModelConverter interface.
        /// </summary>
        public NewProductivitySuggestionConverter(IApplicationRepository applicationRepository,
                                                  IWebsiteRepository websiteRepository,
                                                  IRestModelConverter
                                                      <ProductivityLevel, DomainModel.ProductivityLevel>
                                                      productivityConverter,
                                                  IUserService userService,
                                                  IOriginContext originContext
            )
        {
            _websiteRepository = websiteRepository;
            _applicationRepository = applicationRepository;
            _productivityLConverter = productivityConverter;
            _originContext = originContext;
            _userService = userService;
        }

        /// <summary>
        /// Each call produces a fresh record: a new id, the current UTC time, the "Waiting"
        /// status and the calling user as requester.
        /// </summary>
        public ProductivitySuggestion Convert(NewProductivitySuggestion restModel)
        {
            switch (restModel.ApplicationType)
            {
                case ApplicationType.Application:
                    // _originContext.Origin.User.Id is read on every conversion, so an origin
                    // carrying a user must be present when Convert runs.
                    return new ApplicationProductivitySuggestion()
                    {
                        Id = Guid.NewGuid(),
                        Status = ProductivitySuggestionStatus.Waiting,
                        SuggestedProductivity = _productivityLConverter.Convert(restModel.Productivity),
                        Application = _applicationRepository.Get(restModel.ApplicationId),
                        CreationDateTime = DateTime.UtcNow,
                        Requester = _userService.Get(_originContext.Origin.User.Id),
                        Comment = restModel.Comment
                    };

                // ApplicationId is reused here as the website key, so for a Website request it
                // must identify a website rather than an application.
                case ApplicationType.Website:
                    return new WebsiteProductivitySuggestion()
                    {
                        Id = Guid.NewGuid(),
                        Status = ProductivitySuggestionStatus.Waiting,
                        SuggestedProductivity = _productivityLConverter.Convert(restModel.Productivity),
                        Website = _websiteRepository.Get(restModel.ApplicationId),
                        CreationDateTime = DateTime.UtcNow,
                        Requester = _userService.Get(_originContext.Origin.User.Id),
                        Comment = restModel.Comment
                    };

                // Any value outside the two handled types, such as an integer cast to
                // ApplicationType, ends here with no parameter name or value attached.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }

    /// <summary>
    /// Maps each REST level to the domain level of the same name. Because it is public and
    /// implements IRestModelConverter, the installer registers it and it can be injected into
    /// NewProductivitySuggestionConverter.
    /// </summary>
    public class ProductivityLevelConverter
        : IRestModelConverter<ProductivityLevel, DomainModel.ProductivityLevel>
    {
        public DomainModel.ProductivityLevel Convert(
            ProductivityLevel restModel)
        {
            switch (restModel)
            {
                case ProductivityLevel.UnProductive:
                    return DomainModel.ProductivityLevel.UnProductive;
                case ProductivityLevel.Neutral:
                    return DomainModel.ProductivityLevel.Neutral;
                case ProductivityLevel.Productive:
                    return DomainModel.ProductivityLevel.Productive;
                default:
                    // An undefined value, for example (ProductivityLevel)7, throws with the
                    // parameter name and the offending value attached.
                    throw new ArgumentOutOfRangeException("restModel", restModel, null);
            }
        }
    }
}
