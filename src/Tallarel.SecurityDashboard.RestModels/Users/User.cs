using System.ComponentModel.DataAnnotations;

namespace Tallarel.SecurityDashboard.RestModels.Users
{
    /// <summary>
    /// User account model
    /// </summary>
    public class User
    {
        /// <summary>
		/// Flag indicating wheather user account is activated
		/// </summary>
		[Required]
        public bool Activated { get; set; }

        /// <summary>
        /// Is user deleted
        /// </summary>
        [Required]
        public bool Deleted { get; set; }

        /// <summary>
        /// Is user enabled
        /// </summary>
        [Required]
        public bool Enabled { get; set; }

        /// <summary>
        /// User full name
        /// </summary>
        [Required]
        public string FullName { get; set; }

        /// <summary>
        /// User (sec-user) Id
        /// </summary>
        [Required]
        public int Id { get; set; }

        /// <summary>
        /// User name
        /// </summary>
        [Required]
        public string UserName { get; set; }

        /// <summary>
        /// User role name
        /// </summary>
        [Required]
        public string UserRole { get; set; }
    }
}
