/*
 * Pairs a simple category with an integer duration of its usage.
 */
namespace Tallarel.BusinessView.DomainModel
{
    public class CategoryUsage
    {
        public SimpleCategory Category { get; set; }
        public int Duration { get; set; }
    }
}
