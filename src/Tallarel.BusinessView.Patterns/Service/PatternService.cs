/*
 * Looks up the stored pattern for an application, by company, original file name and product name,
 * or for a website, by host. It returns the pattern's default productivity level together with the
 * category linked through its category pattern. The extension methods apply such a result to a
 * Website or Application entity and leave the entity unchanged when no pattern is found.
 */
using Tallarel.BusinessView.Categories;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.BusinessView.DomainModel.Categories;
using Tallarel.BusinessView.DomainModel.Websites;
using Tallarel.BusinessView.Patterns.Model.Dto;
using Tallarel.BusinessView.Patterns.Repository;

namespace Tallarel.BusinessView.Patterns.Service
{
    using Application = Tallarel.BusinessView.DomainModel.Applications.Application;
    public static class PatternServiceExtensions
    {
        public static void ProcessSingle(this IPatternService patternService, Website website)
        {
            // A null website is ignored. The Application overload has no such check and reads the
            // application's properties directly.
            if (website == null) return;
            var result = patternService.GetWebsitePattern(new WebsitePatternIndexDto
            {
                Host = website.Host
            });
            if (result != null)
            {
                // For websites, the category and its id are always overwritten, so a pattern
                // without a category clears the site's existing category.
                website.Category = result.Category;
                website.CategoryId = result.Category?.Id;
                website.Productivity = result.ProductivityLevel;
            }
        }

        public static void ProcessSingle(this IPatternService patternService, Application application)
        {
            var result = patternService.GetApplicationPattern(new ApplicationPatternIndexDto
            {
                OriginalFileName = application.OriginalFileName,
                Company = application.Company,
                ProductName = application.ProductName
            });
            if (result != null)
            {
                application.Productivity = result.ProductivityLevel;
                // For applications, the productivity level is always set, but the category is
                // replaced only when the pattern has one, so an existing category is kept
                // otherwise.
                if (result.Category != null)
                {
                    application.Category = result.Category;
                    application.CategoryId = result.Category.Id;
                }
            }
        }
    }

    public class PatternService : IPatternService
    {

        private readonly IApplicationPatternRepository _applicationPatternRepository;
        private readonly ICategoryRepository _categoryRepository;
        private readonly IWebsitePatternRepository _websitePatternRepository;


        public PatternService(IApplicationPatternRepository applicationPatternRepository,
            IWebsitePatternRepository websitePatternRepository, ICategoryRepository categoryRepository)
        {
            _applicationPatternRepository = applicationPatternRepository;
            _categoryRepository = categoryRepository;
            _websitePatternRepository = websitePatternRepository;
        }
        /// <summary>
        /// Returns null when no pattern matches. Otherwise the category is resolved by the category
        /// pattern's CategoryId, which GetByIndex loads through Include. When that id is absent,
        /// Category stays null and only the productivity level is meaningful.
        /// </summary>
        public PatternResult GetApplicationPattern(ApplicationPatternIndexDto applicationPatternIndexDto)
        {
            var pattern = _applicationPatternRepository.GetByIndex(applicationPatternIndexDto);
            if (pattern == null) return null;
            Category category = null;
            if (pattern.CategoryPattern.CategoryId.HasValue)
                _categoryRepository.TryGet(pattern.CategoryPattern.CategoryId.Value, out category);
            return new PatternResult
            {
                Category = category,
                ProductivityLevel = pattern.DefaultProductivityLevel
            };
        }

        /// <summary>
        /// Follows the same steps as GetApplicationPattern, but finds the pattern through the
        /// website pattern repository using the host.
        /// </summary>
        public PatternResult GetWebsitePattern(WebsitePatternIndexDto websitePatternIndexDto)
        {
            var pattern = _websitePatternRepository.GetByIndex(websitePatternIndexDto);
            if (pattern == null) return null;
            Category category = null;
            if (pattern.CategoryPattern.CategoryId.HasValue)
                _categoryRepository.TryGet(pattern.CategoryPattern.CategoryId.Value, out category);
            return new PatternResult
            {
                Category = category,
                ProductivityLevel = pattern.DefaultProductivityLevel
            };
        }
    }
}
