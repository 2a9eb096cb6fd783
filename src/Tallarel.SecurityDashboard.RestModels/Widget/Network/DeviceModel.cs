/*
 * A device reference made of a numeric id and a device name.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget.Network
{
    public class DeviceModel
    {
        public string DeviceName { get; set; }

        public int Id { get; set; }
    }
}
