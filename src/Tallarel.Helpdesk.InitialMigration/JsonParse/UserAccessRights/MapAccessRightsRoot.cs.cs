/*
 * Default permissions plus per-entry permissions, keyed by integer JSON property names.
 */
using System.Collections.Generic;

namespace Tallarel.Helpdesk.InitialMigration.JsonParse.UserAccessRights
{
    public class MapAccessRights
    {
        public Permissions Default { get; set; }

        public Dictionary<int, Permissions> MapList { get; set; }
    }
}
