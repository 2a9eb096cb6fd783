/*
 * Wraps one group's integer user ids; Users has no Required attribute and may be null.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.SecurityDashboard.nVision.Proxy.CourierApi
{

    public class UsersInGroup
    {
        public int[] Users { get; set; }
    }
}
