/*
 * Carries one frontend log entry as a required, untyped JSON object.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Core.Domain.Model.Rest {
    public class NewFrontendLog {
        [Required]
        public object JsonLog { get; set; }
    }
}
