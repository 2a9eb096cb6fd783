/*
 * Turns the category entries of the source dictionary list into Category rows and returns a
 * mapping from each source category id to its entity. Entries are filtered to the Category type,
 * their names are translated in place, and they are sorted by name. A category whose trimmed name
 * matches the target language's default-category text becomes the default; if none matches, a new
 * entry is appended. CreateEntities then inserts one Category per distinct name and maps
 * same-named entries to that entity. Entries with blank names are mapped to the default entity.
 * The article and ticket services read the returned mappings.
 */
using Tallarel.Helpdesk.InitialMigration.DataAccess;
using Tallarel.Helpdesk.InitialMigration.Language;
using Tallarel.Helpdesk.InitialMigration.ModelMappings;
using Tallarel.Helpdesk.InitialMigration.ReadModel;
using Tallarel.Helpdesk.InitialMigration.WriteModel;
using NLog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Tallarel.Helpdesk.InitialMigration.Services
{
    /// <summary>
    /// Write side service for category migration.
    /// </summary>
    public class CategoryMigrationService
    {
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private readonly TranslationService _translationService;
        private readonly IWriteModelContext _writeModelContext;

        public CategoryMigrationService(IWriteModelContext writeModelContext, TranslationService translationService)
        {
            _writeModelContext = writeModelContext;
            _translationService = translationService;
        }


        public CategoryMappings ImportCategories(ReadOnlyCollection<HdDictionary> hdDictionaryList)
        {
            _logger.Info("Importing categories.");
            
            // found hdCategories.
            var categories = hdDictionaryList
                .Where(d => d.HdDictionaryItemType == HdDictionaryItemTypeEnum.Category)
                .ToList()
                .Select(TranslateHdCategory)
                .OrderBy(c => c.Name, StringComparer.Ordinal)
                .ToList();
            
            // create default category if there wasn't found any
            var defaultCategory = categories
                .FirstOrDefault(p => p.Name.Trim().Equals(_translationService.TargetLanguage.DefaultCategory, StringComparison.InvariantCultureIgnoreCase));
            // The match trims the translated name and ignores case, so a name with surrounding
            // spaces or different letter case still counts as the default.
            if (defaultCategory == null)
            {
                _logger.Trace("Creating a default category.");
                // The new entry is added to the same list CreateEntities walks, after sorting, so
                // it comes last rather than in name order.
                defaultCategory = AddDefaultCategory(categories);
            }
            else
            {
                _logger.Trace("Found a default category [{0}] \"{1}\".", defaultCategory.HdDictionaryItemId, defaultCategory.Name);
            }

            // save categories
            return CreateEntities(categories, defaultCategory);
        }
        
        private HdDictionary AddDefaultCategory(List<HdDictionary> categories)
        {
            // The new id is one past the largest existing id: with ids 3, 8 and 5 it gets 9. With
            // no categories the base is 1, so it gets 2. The entry exists only in memory until
            // CreateEntities inserts it like any other.
            var maxCategoryId = categories.Count == 0 ? 1 : categories.Max(p => p.HdDictionaryItemId);

            var hdCategory = new HdDictionary
            {
                HdDictionaryItemId = maxCategoryId + 1,
                HdDictionaryItemType = HdDictionaryItemTypeEnum.Category,
                Name = _translationService.TargetLanguage.DefaultCategory
            };

            categories.Add(hdCategory);
            return hdCategory;
        }

        private CategoryMappings CreateEntities(List<HdDictionary> categories, HdDictionary defaultCategory)
        {
            _logger.Trace("Creating category entities.");

            // mappings receives an entry for every source category. The duplicates list receives
            // only entries whose trimmed name is blank. entities holds one Category per distinct
            // name and is searched for later name matches.
            var mappings = new CategoryMappings();
            var duplicates = new List<HdDictionary>();
            var entities = new List<Category>();

            foreach (var hdCategory in categories)
            {
                _logger.Trace("Creating category entity for [{0}] \"{1}\".", hdCategory.HdDictionaryItemId, hdCategory.Name);
                
                var categoryName = hdCategory.Name.Trim();
                // A blank-named entry gets no entity of its own; it is mapped to the default
                // entity after the loop, once all entities exist.
                if (string.IsNullOrWhiteSpace(categoryName))
                {
                    _logger.Trace("The category is invalid.");
                    duplicates.Add(hdCategory);
                    continue;
                }
                
                // Names are compared to already created entities while ignoring case. With
                // Printers sorted before printers, the second entry maps to the first entity and
                // only one row is inserted.
                var categoryEntity = entities.FirstOrDefault(p => p.Name.Equals(categoryName, StringComparison.InvariantCultureIgnoreCase));

                if (categoryEntity == null)
                {
                    // unique
                    var newCategoryEntity = new Category
                    {
                        Id = Guid.NewGuid(),
                        Name = categoryName,
                        Default = hdCategory.HdDictionaryItemId == defaultCategory.HdDictionaryItemId
                    };
                    // The new entity is mapped, added to entities for later name checks, and
                    // inserted right away, all within the same iteration.
                    mappings.AddMapping(hdCategory.HdDictionaryItemId, newCategoryEntity);
                    entities.Add(newCategoryEntity);
                    _writeModelContext.InsertCategory(newCategoryEntity);
                    
                    _logger.Trace("The category was created successfully.");
                }
                else
                {
                    // duplicate
                    _logger.Trace("The category is a duplicate.");
                    mappings.AddMapping(hdCategory.HdDictionaryItemId, categoryEntity);
                }
            }

            _logger.Trace("Created all category entities.");

            // mapping duplicates
            var defaultEntity = entities.Single(p => p.Default);
            // The Single call above needs exactly one entity flagged Default. Every blank-named
            // entry is then mapped to that entity.
            duplicates.ForEach(p => mappings.AddMapping(p.HdDictionaryItemId, defaultEntity));

            return mappings;
        }

        private HdDictionary TranslateHdCategory(HdDictionary category)
        {
            // Overwrites Name on the source object itself, so the caller's dictionary entries hold
            // translated names after the import.
            category.Name = _translationService.TranslateCategory(category.Name);
            return category;
        }
    }
}
