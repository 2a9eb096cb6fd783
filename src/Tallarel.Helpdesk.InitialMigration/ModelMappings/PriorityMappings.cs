using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.InitialMigration.WriteModel;

namespace Tallarel.Helpdesk.InitialMigration.ModelMappings
{
    // Handles priority mapping from MS SQL to Postgre SQL.

    public class PriorityMappings
    {
        // Adds a mapping between a priority's ID in MSSQL and a Priority entity in Postgre.

        public void AddMapping(int key, Priority entity)
        {
            // Dictionary.Add throws on a duplicate MSSQL id, so each old priority must be mapped
            // only once.
            _mappings.Add(key, entity);

            if (entity.Default)
            {
                _default = entity;
            }
        }

        // Returns the Postgre counterpart of a priority in the MSSQL database.

        public Priority MapPriority(int? id)
        {
            if (id.HasValue && _mappings.ContainsKey(id.Value))
            {
                return _mappings[id.Value];
            }

            // Null and unknown ids both resolve to the last entity flagged Default, or null if
            // none was.
            return _default;
        }

        private readonly Dictionary<int, Priority> _mappings = new Dictionary<int, Priority>();

        private Priority _default;
    }
}
