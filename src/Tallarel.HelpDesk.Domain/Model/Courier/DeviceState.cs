/*
 * Tells whether a device is reported as up or down.
 */
namespace Tallarel.HelpDesk.Domain.Model.Courier
{
    public enum DeviceState
    {
        Up,
        Down
    }
}
