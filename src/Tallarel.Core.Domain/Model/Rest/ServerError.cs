/*
 * Describes a server error with four required strings: reason, source, stack trace and type name.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Core.Domain.Model.Rest {
    public class ServerError {
        [Required]
        public string Reason { get; set; }
        [Required]
        public string Source { get; set; }
        [Required]
        public string StackTrace { get; set; }
        [Required]
        public string Type { get; set; }
    }
}
