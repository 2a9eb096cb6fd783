/*
 * REST shape of a department: id, name and deleted flag, each marked required for validation.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.HelpDesk.Domain.Model.Devices.Rest
{
    public class Department
    {
        [Required]
        public int Id { get; set; }

        [Required]
        public string Name { get; set; }

        [Required]
        public bool Deleted { get; set; }
    }
}
