/*
 * Exposes print summary rows as an Entity Framework DbSet named PrintingSummary.
 */
using System.Data.Entity;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Views
{
    public interface IPrintingSummaryContext
    {
        DbSet<PrintsOutSummary> PrintingSummary { get; set; }
    }
}
