/*
 * Pairs a string Id with an integer SessionId.
 */
namespace Tallarel.Helpdesk.RestModels.Resources
{
    public class VncDeviceSession
    {
        public string Id { get; set; }
        public int SessionId { get; set; }
    }
}
