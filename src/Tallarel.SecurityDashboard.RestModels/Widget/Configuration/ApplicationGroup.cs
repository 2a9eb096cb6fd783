using System.ComponentModel.DataAnnotations;

namespace Tallarel.SecurityDashboard.RestModels.Widget.Configuration
{
    /// <summary>
    /// Application group from configuration
    /// </summary>
    public class ApplicationGroup
    {
        /// <summary>
        /// Name of application group
        /// </summary>
        [Required]
        public string Name { get; set; }
    }
}
