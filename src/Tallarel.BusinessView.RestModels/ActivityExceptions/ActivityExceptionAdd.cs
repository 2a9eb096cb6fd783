/*
 * Request body that picks one item to add as an activity exception.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.BusinessView.RestModels.ActivityExceptions
{
    public class ActivityExceptionAdd
    {
        /// <summary>
        /// Application Id.
        /// </summary>
        [Required]
        public int Id { get; set; }

        /// <summary>
        /// Says whether Id names an application or a website.
        /// </summary>
        [Required]
        public Resources.Applications.ApplicationType ApplicationType { get; set; }
    }
}
