/*
 * Holds the application name text that the name filter searches for.
 */
namespace Tallarel.BusinessView.ProductivitySuggestions.Filters
{
    public class ApplicationsSearchSpecification
    {
        public string Name { get; set; }
    }
}
