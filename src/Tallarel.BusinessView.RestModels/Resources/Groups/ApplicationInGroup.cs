using System.ComponentModel.DataAnnotations;
using Tallarel.BusinessView.RestModels.Resources.Applications;
using ProductivityLevel = Tallarel.BusinessView.RestModels.Resources.Applications.ProductivityLevel;

namespace Tallarel.BusinessView.RestModels.Resources.Groups
{
    /// <summary>
    /// Application as seen within one group. Productivity is the level in that group, and
    /// IsException marks a group exception.
    /// </summary>
    public class ApplicationInGroup
    {
        /// <summary>
        ///     Application Id
        /// </summary>
        [Required]
        public int Id { get; set; }

        /// <summary>
        ///     The Friendly name of the application.
        /// </summary>
        public string FriendlyName { get; set; }

        /// <summary>
        ///     Application type.
        /// </summary>
        [Required]
        public ApplicationType ApplicationType { get; set; }

        /// <summary>
        ///     Productivity of the application in a group
        /// </summary>
        [Required]
        public ProductivityLevel Productivity { get; set; }

        /// <summary>
        ///     Set if app is an exception for a given group
        /// </summary>
        [Required]
        public bool IsException { get; set; }

        /// <summary>
        ///     Does app have icon
        /// </summary>
        [Required]
        public bool HasIcon { get; set; }
    }
}
