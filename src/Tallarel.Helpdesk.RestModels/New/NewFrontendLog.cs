/*
 * Holds one untyped object value, so a log of any shape can be assigned.
 */
namespace Tallarel.Helpdesk.RestModels.New
{
    public class NewFrontendLog
    {
        public object JsonLog { get; set; }
    }
}
