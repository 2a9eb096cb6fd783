using Tallarel.SecurityDashboard.Shared.Network;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.SecurityDashboard.RestModels.Widget.Configuration
{
    /// <summary>
    /// Device from configuration
    /// </summary>
    public class Device
    {
        /// <summary>
        /// Device display name
        /// </summary>
        [Required]
        public string DisplayName { get; set; }

        /// <summary>
        /// Device Id
        /// </summary>
        [Required]
        public int Id { get; set; }

        /// <summary>
        /// IP address
        /// </summary>
        [Required]
        public string IdAddress { get; set; }

        /// <summary>
        /// Device importance
        /// </summary>
        [Required]
        public EventImportance Importance { get; set; }

        /// <summary>
        /// Device type
        /// </summary>
        [Required]
        public string Type { get; set; }
    }
}
