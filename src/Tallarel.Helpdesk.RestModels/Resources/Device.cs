/*
 * Device reference pairing a string id with a name.
 */
namespace Tallarel.Helpdesk.RestModels.Resources
{
    public class Device
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
