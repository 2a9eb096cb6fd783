/*
 * Screenshot response: a status code with a description, plus Content as a string and its
 * ContentType.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.BusinessView.RestModels.Resources.Users
{
    public class ScreenshotStatusContainer
    {
        [Required]
        public int StatusCode { get; set; }

        [Required]
        public string Description { get; set; }
    }

    public class UserScreenshot
    {
        [Required]
        public ScreenshotStatusContainer Status { get; set; }

        /// <summary>
        /// Typed as a string, so binary content has to arrive encoded as text.
        /// </summary>
        [Required]
        public string Content { get; set; }
        [Required]
        public string ContentType { get; set; }
    }
}
