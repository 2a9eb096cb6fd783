/*
 * Field values for user text search. Null or empty fields are skipped by the filter.
 */
namespace Tallarel.Helpdesk.Users.Filters
{
    public class UserTextSearchSpecification
    {
        public string Email { get; set; }

        public string FullName { get; set; }

        public string UserName { get; set; }
    }
}
