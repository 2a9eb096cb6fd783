/*
 * Connection details for a VNC session: password and port, both required.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.HelpDesk.Domain.Model.Vnc
{
    public class VncSessionConfigRes
    {
        [Required]
        public string Password { get; set; }

        [Required]
        public int Port { get; set; }
    }
}
