/*
 * Pairs a category usage with a ratio value computed for it.
 */
namespace Tallarel.BusinessView.DomainModel
{
    public class CategoryUsageRatio
    {
        public CategoryUsage CategoryUsage { get; set; }
        public double Ratio { get; set; }
    }
}
