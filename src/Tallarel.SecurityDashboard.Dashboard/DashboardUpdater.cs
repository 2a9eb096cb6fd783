/*
 * Holds a dashboard Id plus optional per-property changes. DashboardService passes it to
 * IDashboardRepository.Update and sets only the property it is changing, for example Columns in
 * AddColumn or Rows in DeleteRow.
 */
using System;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.SecurityDashboard.DomainModel.Dashboard;
using Tallarel.Vision.Web.PropertyUpdater;

namespace Tallarel.SecurityDashboard.Dashboard
{
    public class DashboardUpdater : IEntityUpdater<Guid, DomainModel.Dashboard.Dashboard>
    {
        public DashboardUpdater(Guid id)
        {
            Id = id;
        }

        public PropertyUpdater<int> Columns { get; set; }
        public Guid Id { get; }
        public PropertyUpdater<string> Name { get; set; }
        public PropertyUpdater<int> Rows { get; set; }
        public PropertyUpdater<string> SharePassword { get; set; }
    }
}
