/*
 * Data context contract exposing widgets as an Entity Framework DbSet.
 */
using System.Data.Entity;
using Tallarel.SecurityDashboard.DomainModel.Dashboard;

namespace Tallarel.SecurityDashboard.Dashboard
{
    public interface IWidgetContext
    {
        DbSet<Widget> Widgets { get; set; }
    }
}
