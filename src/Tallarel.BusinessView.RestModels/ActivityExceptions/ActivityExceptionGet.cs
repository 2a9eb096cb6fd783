using System.ComponentModel.DataAnnotations;

namespace Tallarel.BusinessView.RestModels.ActivityExceptions
{
    /// <summary>
    /// Exception as listed on an application or website.
    /// </summary>
    public class ActivityExceptionGet
    {
        /// <summary>
        /// Exception id.
        /// </summary>
        [Required]
        public int Id { get; set; }

        /// <summary>
        /// Exception name.
        /// </summary>
        [Required]
        public string Name { get; set; }
    }
}
