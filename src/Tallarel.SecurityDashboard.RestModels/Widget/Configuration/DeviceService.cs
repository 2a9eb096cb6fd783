using System.ComponentModel.DataAnnotations;

namespace Tallarel.SecurityDashboard.RestModels.Widget.Configuration
{
    /// <summary>
    /// Device service from configuration
    /// </summary>
    public class DeviceService
    {
        /// <summary>
        /// Device Id
        /// </summary>
        [Required]
        public int Id { get; set; }

        /// <summary>
        /// Device name
        /// </summary>
        [Required]
        public string Name { get; set; }
    }
}
