using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.SecurityDashboard.RestModels.Dashboard
{
    /// <summary>
    /// Simple dashboard model
    /// </summary>
    public class DashboardSimpleModel
    {
        /// <summary>
        /// Dashboard id
        /// </summary>
        [Required]
        public Guid Id { get; set; }

        /// <summary>
        /// Flag inficating wheather widgets can be changed
        /// </summary>
        [Required]
        public bool Locked { get; set; }

        /// <summary>
        /// Dashboard name
        /// </summary>
        [Required]
        public string Name { get; set; }

        /// <summary>
        /// Flag indicating whether dashboard can be shared
        /// </summary>
        [Required]
        public bool ShareEnabled { get; set; }
    }
}
