/*
 * Holds the name phrase that PhraseFilter matches against group application names.
 */
namespace Tallarel.BusinessView.UnifiedApplications.Filters.Group
{
    public class UnifiedApplicationsInGroupSearchSpecification
    {
        public string Name { get; set; }
    }
}
