/*
 * Contract for a background task host that adds report checksums to a generation queue and takes
 * them out again.
 */
using Tallarel.nVision.Web.DomainCore.Host;

namespace Tallarel.Helpdesk.ReportsGeneratorHost
{
    public interface IReportsGeneratorHost : ITaskHostDisposable
    {
        System.Threading.Tasks.Task EnqueueReport(string checksum);
        System.Threading.Tasks.Task CancelReport(string checksum);
    }
}
