using System.ComponentModel.DataAnnotations;

namespace Tallarel.BusinessView.RestModels.Resources.ActivityExceptions
{
    /// <summary>
    /// Exception with a string id, while ActivityExceptionGet uses an int.
    /// </summary>
    public class ActivityException
    {
        /// <summary>
        /// Exception id.
        /// </summary>
        [Required]
        public string Id { get; set; }

        /// <summary>
        /// Application of exception.
        /// </summary>
        public Resources.Applications.Application Application { get; set; }
    }
}
