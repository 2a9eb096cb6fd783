/*
 * Carries the per-field search text; a null or empty field is skipped by the text search filters.
 */
namespace Tallarel.BusinessView.Users.Filters {
    public class UserTextSearchSpecification
    {
        public string Email { get; set; }
        public string FullName { get; set; }
        public string JobTitle { get; set; }
        public string UserName { get; set; }
    }
}
