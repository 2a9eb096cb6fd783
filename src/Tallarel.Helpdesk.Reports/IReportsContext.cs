/*
 * Exposes the Entity Framework set of stored Report entities.
 */
using System.Data.Entity;
using Tallarel.Helpdesk.DomainModel.Reports;

namespace Tallarel.Helpdesk.Reports
{
    public interface IReportsContext
    {
        IDbSet<Report> Reports { get; }
    }
}
