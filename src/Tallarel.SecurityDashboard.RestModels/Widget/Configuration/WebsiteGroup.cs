using System.ComponentModel.DataAnnotations;

namespace Tallarel.SecurityDashboard.RestModels.Widget.Configuration
{
    /// <summary>
    /// Website group from configuration
    /// </summary>
    public class WebsiteGroup
    {
        /// <summary>
        /// Name of group
        /// </summary>
        [Required]
        public string Name { get; set; }
    }
}
