/*
 * REST shape of a device with its department and VNC flag; the department is the only member not
 * marked required.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.HelpDesk.Domain.Model.Devices.Rest;

public class Device
{
    [Required]
    public int Id { get; set; }

    [Required]
    public string Name { get; set; }

    [Required]
    public bool Deleted { get; set; }

    public Department Department { get; set; }

    [Required]
    public bool IsVncEnabled { get; set; }
}
