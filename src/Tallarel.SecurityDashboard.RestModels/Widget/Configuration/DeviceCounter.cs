using System.ComponentModel.DataAnnotations;

namespace Tallarel.SecurityDashboard.RestModels.Widget.Configuration
{
    /// <summary>
    /// Device counter
    /// </summary>
    public class DeviceCounter
    {
        /// <summary>
        /// Id of device counter
        /// </summary>
        [Required]
        public int Id { get; set; }

        /// <summary>
        /// Name of device counter
        /// </summary>
        [Required]
        public string Name { get; set; }
    }
}
