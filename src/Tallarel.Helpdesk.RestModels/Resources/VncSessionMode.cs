/*
 * Pairs a string Id with a string SessionMode.
 */
namespace Tallarel.Helpdesk.RestModels.Resources
{
    public class VncSessionMode
    {
        public string Id { get; set; }
        public string SessionMode { get; set; }
    }
}
