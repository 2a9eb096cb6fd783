/*
 * Loads websites through the repository, which throws when an id is missing, and edits their
 * category, productivity and friendly name in place without saving. Update applies one model to
 * one website, and UpdateMany applies a category and productivity to each website item of a mixed
 * list. Both set categories through SetCategory, which turns a category id into the category the
 * repository returns.
 */
using System;
using System.Linq;
using Tallarel.BusinessView.Categories;
using Tallarel.BusinessView.DomainModel.AppIcons;
using Tallarel.BusinessView.DomainModel.Categories;
using Tallarel.BusinessView.DomainModel.Websites;
using Tallarel.BusinessView.Icons;
using Tallarel.BusinessView.RestModels.Application;
using Tallarel.BusinessView.RestModels.Resources.Applications;
using Tallarel.BusinessView.RestModels.Website;

namespace Tallarel.BusinessView.Websites
{
    /// <summary>
    /// The website counterpart of the application service: changes are made on tracked entities and
    /// saved by the caller's unit of work.
    /// </summary>
    public class WebsiteService : IWebsiteService
    {
        private readonly IWebsiteRepository _websiteRepository;
        private readonly ICategoryRepository _categoryRepository;
        private readonly IApplicationIconRepository _iconRepository;

        public WebsiteService(IWebsiteRepository websiteRepository, ICategoryRepository categoryRepository, IApplicationIconRepository iconRepository)
        {
            _websiteRepository = websiteRepository;
            _categoryRepository = categoryRepository;
            _iconRepository = iconRepository;
        }

        public Website Get(int id)
        {
            return _websiteRepository.Get(id);
        }

        public ApplicationIcon GetIcon(int websiteId)
        {
            // The website is loaded first, so a missing website throws before any icon lookup by
            // its IconHash.
            return _iconRepository.Get(Get(websiteId).IconHash);
        }

        /// <summary>
        /// A null CategoryId clears the category; the productivity and the friendly name are kept when absent.
        /// </summary>
        public void Update(WebsiteUpdate updateModel)
        {
            var website = Get(updateModel.Id);

            SetCategory(website, updateModel.CategoryId);

            if (updateModel.ProductivityType.HasValue)
            {
                website.Productivity = updateModel.ProductivityType.Value;
            }

            // An empty string counts as absent, so this method cannot set the friendly name to
            // empty.
            if (!string.IsNullOrEmpty(updateModel.FriendlyName))
            {
                website.FriendlyName = updateModel.FriendlyName;
            }
        }

        /// <summary>
        /// CategoryId carries either "false", which clears the category, or a Guid, which sets it;
        /// items that are not websites are skipped.
        /// </summary>
        public void UpdateMany(PutUpdateApplicationsModel updateModel)
        {
            // The ids are collected into a list before any website is loaded, and a list with no
            // website items changes nothing.
            foreach (var websiteId in updateModel.Applications.Where(x => x.ApplicationType == ApplicationType.Website).Select(x => x.Id).ToList())
            {
                var website = Get(websiteId);

                if (updateModel.CategoryId != null)
                {
                    // For example, "false" or "False" clears the category, while "true" parses but
                    // changes nothing. Text that is neither a bool nor a Guid is ignored.
                    if (bool.TryParse(updateModel.CategoryId, out var result) && !result)
                    {
                        SetCategory(website, null);
                    }

                    if (Guid.TryParse(updateModel.CategoryId, out var categoryId))
                    {
                        SetCategory(website, categoryId);
                    }
                }

                if (updateModel.ProductivityType.HasValue)
                {
                    website.Productivity = updateModel.ProductivityType.Value;
                }
            }
        }

        private void SetCategory(Website website, Guid? categoryId)
        {
            Category category = null;
            if (categoryId.HasValue)
            {
                // The return value of TryGet is not checked, and the website takes whatever TryGet
                // leaves in category.
                _categoryRepository.TryGet(categoryId.Value, out category);
            }

            website.Category = category;
            // CategoryId follows the loaded category rather than the requested id, which keeps
            // both properties in step. With no category, both are null.
            website.CategoryId = category?.Id;
        }
    }
}
