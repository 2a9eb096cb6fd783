/*
 * Seeds the database with default category patterns and their categories, then default application
 * patterns, then default website patterns, and commits through the unit of work after each step.
 * The order matters because application and website patterns refer to category patterns by id, and
 * AddOrUpdate looks those up through the repository, so the categories are saved first. Categories
 * are added only for pattern ids that are not stored yet. Applications and websites are passed to
 * AddOrUpdate, so running the method again updates rows rather than adding copies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.BusinessView.Categories;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Categories;
using Tallarel.BusinessView.DomainModel.Pattern;
using Tallarel.BusinessView.Patterns.Repository;
using Tallarel.BusinessView.Patterns.Resources;
using Tallarel.BusinessView.Patterns.Resources.Provider;
using Tallarel.Core.App;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Utils;

namespace Tallarel.BusinessView.Patterns.Service
{
    public class DefaultCategoryService : IDefaultCategoryService
    {
        private readonly IApplicationPatternRepository _applicationPatternRepository;
        private readonly ICategoryPatternRepository _categoryPatternRepository;
        private readonly ICategoryRepository _categoryRepository;
        private readonly ICoreModuleConfig _config;
        private readonly IDataProvider _dataProvider;
        private readonly IDefaultApplicationsData _defaultApplicationsData;
        private readonly IDefaultWebsitesData _defaultWebsitesData;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IWebsitePatternRepository _websitePatternRepository;

        public DefaultCategoryService(ICoreModuleConfig languageConfig,
            IApplicationPatternRepository applicationPatternRepository, ICategoryRepository categoryRepository,
            ICategoryPatternRepository categoryPatternRepository, IDefaultApplicationsData defaultApplicationsData,
            IDefaultWebsitesData defaultWebsitesData, IWebsitePatternRepository websitePatternRepository,
            IUnitOfWork unitOfWork, IDataProvider dataProvider)
        {
            _config = languageConfig;
            _applicationPatternRepository = applicationPatternRepository;
            _categoryRepository = categoryRepository;
            _categoryPatternRepository = categoryPatternRepository;
            _defaultApplicationsData = defaultApplicationsData;
            _defaultWebsitesData = defaultWebsitesData;
            _websitePatternRepository = websitePatternRepository;
            _unitOfWork = unitOfWork;

            _dataProvider = dataProvider;
        }

        public Version CategoriesPatternsVersion => new Version(1, 1, 0, 0);

        public void ApplyDefaultCategoriesAndApplicationPatters()
        {
            // The provider returns its fixed set of category patterns with names translated into
            // the configured language.
            var defaultCategories = _dataProvider.GetCategories(_config.Language.Convert().ToString());

            InsertCategoriesPattern(defaultCategories);
            InsertDefaultApplications();
            InsertDefaultWebsites();
        }

        private void InsertCategoriesPattern(List<CategoryPattern> defaultCategories)
        {
            // Existing patterns are loaded once. Categories are loaded lazily, only when at least
            // one default pattern is missing.
            var existingPatterns = _categoryPatternRepository.GetAll().ToList();
            List<Category> existingCategories = null;
            foreach (var defaultCategory in defaultCategories)
                if (existingPatterns.All(x => x.Id != defaultCategory.Id))
                {
                    if (existingCategories == null) existingCategories = _categoryRepository.GetAll().ToList();
                    var categoryName = defaultCategory.Name;
                    var counter = 0;
                    // Names are compared without regard to case, and the counter is appended to
                    // the original name each time. For example, if "Office" and "office 1" exist,
                    // the loop tries "Office 1" and then settles on "Office 2".
                    while (existingCategories.Any(x =>
                               string.Compare(x.Name, categoryName, StringComparison.OrdinalIgnoreCase) == 0))
                        categoryName = string.Format("{0} {1}", defaultCategory.Name, ++counter);
                    // The new category reuses the pattern's Id, and the pattern then points at it
                    // through CategoryId.
                    var category = new Category
                    {
                        Name = categoryName, Id = defaultCategory.Id
                    };
                    _categoryRepository.AddOrUpdate(category);
                    defaultCategory.CategoryId = category.Id;
                    _categoryPatternRepository.Add(defaultCategory);
                    // Adding the new category to the local list stops a later default in the same
                    // run from taking its name.
                    existingCategories.Add(category);
                }

            // A single save commits all new categories and patterns. It runs even when nothing was
            // added.
            _unitOfWork.SaveChanges();
        }

        private void InsertDefaultApplications()
        {
            // Each DTO is copied into a new entity and passed to AddOrUpdate. A stored pattern
            // with the same company, file name and product gets the new category link and
            // productivity level, and all of it is committed by the one SaveChanges that follows.
            var items = _defaultApplicationsData.GetApplicationPatterns();
            foreach (var item in items)
                _applicationPatternRepository.AddOrUpdate(new ApplicationPattern
                {
                    CategoryPatternId = item.CategoryPatternId,
                    DefaultProductivityLevel = item.DefaultProductivityLevel,
                    Company = item.Company,
                    OriginalFileName = item.OriginalFileName,
                    ProductName = item.ProductName
                });
            _unitOfWork.SaveChanges();
        }

        private void InsertDefaultWebsites()
        {
            var items = _defaultWebsitesData.GetWebsitePatterns();
            foreach (var item in items)
            {
                // Website defaults are handled the same way through the website pattern
                // repository, and one save follows the loop.
                _websitePatternRepository.AddOrUpdate(new WebsitePattern
                {
                    CategoryPatternId = item.CategoryPatternId,
                    DefaultProductivityLevel = item.DefaultProductivityLevel,
                    Host = item.Host
                });
            }

            _unitOfWork.SaveChanges();
        }
    }
}
