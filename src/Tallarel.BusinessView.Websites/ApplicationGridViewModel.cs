using Tallarel.BusinessView.RestModels.Resources.Applications;
using Tallarel.BusinessView.RestModels.Resources.Categories;

namespace Tallarel.BusinessView.Websites
{
    /// <summary>
    /// A grid row as the REST API returns it; Activity is null when there is no activity data.
    /// </summary>
    public class ApplicationGridViewModel
    {
        public int Id { get; set; }
        public string FriendlyName { get; set; }
        public string OriginalName { get; set; }
        public ApplicationType ApplicationType { get; set; }
        public DomainModel.ProductivityLevel ProductivityType { get; set; }
        public Category Category { get; set; }
        public bool HasIcon { get; set; }
        public ApplicationGridActivityData Activity { get; set; }
    }

    public class ApplicationGridActivityData
    {
        /// <summary>
        /// Seconds of activity.
        /// </summary>
        public long? TotalTime { get; set; }
    }
}
