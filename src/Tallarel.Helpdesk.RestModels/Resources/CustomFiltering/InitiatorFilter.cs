/*
 * Filter entry with an added IsSystem flag.
 */
namespace Tallarel.Helpdesk.RestModels.Resources.CustomFiltering
{
    public class InitiatorFilter : Filter
    {
        public bool IsSystem { get; set; }
    }
}
