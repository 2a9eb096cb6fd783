/*
 * Holds the search phrase that the PhraseFilter classes test against application names.
 */
namespace Tallarel.BusinessView.DomainModel.Filters.UnifiedApplicationUsageDailyFilters {
    public class UnifiedApplicationUsageSearchSpecification {
        public string Name { get; set; }
    }
}
