/*
 * Login request with a required login and password and an optional domain.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Core.Domain.Model.Rest {
    public class NewAuthentication   {
        public string Domain { get; set; }
        [Required]
        public string Login { get; set; }
        [Required]
        public string Password { get; set; }
    }
}
