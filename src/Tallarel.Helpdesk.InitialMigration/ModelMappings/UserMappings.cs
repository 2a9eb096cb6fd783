using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.InitialMigration.WriteModel;

namespace Tallarel.Helpdesk.InitialMigration.ModelMappings
{
    // Handles user mapping from MS SQL to Postgre SQL.

    public class UserMappings
    {
        // Adds a mapping between a user's ID in MSSQL and a User entity in Postgre.

        public void AddMapping(int key, User entity)
        {
            _mappings.Add(key, entity);

            // A user named "Administrator" always becomes the default, replacing any admin chosen
            // earlier.
            if (entity.UserName == "Administrator")
            {
                _default = entity;
            }

            // Otherwise the first Admin-role user added becomes the default, and later admins
            // never replace it.
            if (_default == null && entity.UserRole == UserRole.Admin)
            {
                _default = entity;
            }
        }

        // Returns the ID of the user which should be used if there's no mapping for a specified user ID.

        public int GetDefaultUser()
        {
            if (_default == null)
            {
                // This fails early with a clear message instead of letting callers dereference a
                // null default.
                throw new NullReferenceException("No default user found.");
            }

            return _default.Id;
        }

        // Checks if an ID is mapped.

        public bool IsMapped(int? id)
        {
            return id.HasValue && _mappings.ContainsKey(id.Value);
        }

        // Returns the ID of the Postgre counterpart of a user in the MSSQL database.

        public int MapUser(int? id)
        {
            if (id.HasValue && _mappings.ContainsKey(id.Value))
            {
                return _mappings[id.Value].Id;
            }

            // Unlike GetDefaultUser, this does not check for a missing default, so it throws a
            // bare NullReferenceException when none was set.
            return _default.Id;
        }

        /// <summary>
        /// Same lookup as MapUser, but an unmapped or null id yields null instead of the default
        /// user.
        /// </summary>
        public int? NullableMapUser(int? id)
        {
            if (id.HasValue && _mappings.ContainsKey(id.Value))
            {
                return _mappings[id.Value].Id;
            }

            return null;
        }

        private readonly Dictionary<int, User> _mappings = new Dictionary<int, User>();
        private User _default;
    }
}
