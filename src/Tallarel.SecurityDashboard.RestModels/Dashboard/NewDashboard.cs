using System.ComponentModel.DataAnnotations;

namespace Tallarel.SecurityDashboard.RestModels.Dashboard
{
    /// <summary>
    /// New dashboard model
    /// </summary>
    public class NewDashboard
    {
        /// <summary>
        /// New dashboard name
        /// </summary>
        [Required]
        public string Name { get; set; }
    }
}
