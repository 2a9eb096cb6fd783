/*
 * Describes an info resource made of five string values, each marked Required for model
 * validation. The lowercase property names stand as written.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
    public class InfoModel
    {
        [Required]
        public string company { get; set; }

        [Required]
        public string copyright { get; set; }

        [Required]
        public string productName { get; set; }

        [Required]
        public string productVersion { get; set; }

        [Required]
        public string automationRunner { get; set; }
    }
}
