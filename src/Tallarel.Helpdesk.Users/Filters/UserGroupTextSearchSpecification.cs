/*
 * Holds the group name text used by the group name search.
 */
namespace Tallarel.Helpdesk.Users.Filters
{
    public class UserGroupTextSearchSpecification
    {
        public string Name { get; set; }
    }
}
