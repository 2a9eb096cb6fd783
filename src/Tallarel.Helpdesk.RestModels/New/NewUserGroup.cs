/*
 * Property bag for a user group. MemberOf nests further NewUserGroup objects, so the groups it
 * belongs to can be described to any depth.
 */
using System.Collections.Generic;

namespace Tallarel.Helpdesk.RestModels.New
{
    public class NewUserGroup
    {
        public bool Deleted { get; set; }
        public string Description { get; set; }
        public bool IsImportedFromActiveDirectory { get; set; }
        public List<NewUserGroup> MemberOf { get; set; }
        public string Name { get; set; }
    }
}
