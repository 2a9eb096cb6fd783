using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Categories;

namespace Tallarel.BusinessView.Websites
{
    /// <summary>
    /// One application or website of the grid, with its summed activity in seconds.
    /// </summary>
    public class ApplicationGridModel
    {
        public int Id { get; set; }
        public string FriendlyName { get; set; }
        public string OriginalName { get; set; }
        public UnifiedApplicationType ApplicationType { get; set; }
        public ProductivityLevel ProductivityType { get; set; }
        public Category Category { get; set; }
        public int? ActivitySum { get; set; }
    }
}
