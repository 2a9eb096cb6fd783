/*
 * Outermost object of the user access-rights JSON, wrapping MapAccessRights.
 */
namespace Tallarel.Helpdesk.InitialMigration.JsonParse.UserAccessRights
{
    public class MapAccessRightsRoot
    {
        public MapAccessRights MapAccessRights { get; set; }
    }
}
