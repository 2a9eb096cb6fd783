/*
 * Service contract for dashboards: create one, read one or all as an ordered query, apply a
 * DashboardUpdater, add or delete grid rows and columns by index, clear a dashboard's shared
 * sessions, and react to a license change.
 */
using System;
using System.Linq;
using Tallarel.SecurityDashboard.DomainModel.Dashboard;

namespace Tallarel.SecurityDashboard.Dashboard
{
    public interface IDashboardService
    {
        void Add(DomainModel.Dashboard.Dashboard newEntity);

        void AddColumn(Guid dashboardId);

        void AddRow(Guid dashboardId);

        void ClearAllSharedDashboardSessions(Guid dashboardId);

        void DeleteColumn(Guid dashboardId, int columnIndex);

        void DeleteRow(Guid dashboardId, int rowIndex);
        
        DomainModel.Dashboard.Dashboard Get(Guid id);

        IOrderedQueryable<DomainModel.Dashboard.Dashboard> GetAll();

        void LicenseChanged();

        void UpdateDashboard(DashboardUpdater updater);
    }
}
