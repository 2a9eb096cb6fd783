/*
 * Plain settable record of a device: its NMS identifier, name, owning department identifier and
 * whether VNC is enabled.
 */
namespace Tallarel.Helpdesk.DomainModel.Devices
{
    public class Device
    {
        /// <summary>
        /// Is NMS device ID
        /// </summary>
        public string Id { get; set; }

        public string Name { get; set; }

        public string DepartmentId { get; set; }

        public bool IsVncEnabled { get; set; }

        public Device()
        {

        }
    }
}
