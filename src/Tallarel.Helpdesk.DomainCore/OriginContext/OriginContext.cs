/*
 * Plain settable holder of the current Origin, with no checks on assignment.
 */
namespace Tallarel.Helpdesk.DomainCore.OriginContext
{
    public class OriginContext : IOriginContext
    {
        public Origin Origin { get; set; }
    }
}
