using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.InitialMigration.WriteModel;

namespace Tallarel.Helpdesk.InitialMigration.ModelMappings
{
    // Handles category mapping from MS SQL to Postgre SQL.

    public class CategoryMappings
    {
        // Adds a mapping between a category's ID in MSSQL and a Category entity in Postgre.

        public void AddMapping(int categoryId, Category entity)
        {
            // Dictionary.Add throws on a duplicate MSSQL id, so each old category must be mapped
            // only once.
            _mappings.Add(categoryId, entity);

            // When several entities are flagged Default, the last one added wins and becomes the
            // fallback.
            if (entity.Default)
            {
                _default = entity;
            }

            // Several old ids may map to the same new entity, so the list is de-duplicated by Id
            // to keep each new category once.
            if (!_newCategories.Any(c => c.Id.Equals(entity.Id)))
            {
                _newCategories.Add(entity);
            }
        }

        // Returns a list of Ids of categories that have been migrated to the Postgre database.

        public List<Guid> GetNewCategories()
        {
            return _newCategories.Select(c => c.Id).ToList();
        }

        // Returns the Postgre counterpart of a category in the MSSQL database.

        public Category MapCategory(int? id)
        {
            if (id.HasValue && _mappings.ContainsKey(id.Value))
            {
                return _mappings[id.Value];
            }

            // Null and unknown ids both fall back to the default, which is null if no Default
            // entity was added.
            return _default;
        }

        private readonly Dictionary<int, Category> _mappings = new Dictionary<int, Category>();
        private readonly List<Category> _newCategories = new List<Category>();

        private Category _default;
    }
}
