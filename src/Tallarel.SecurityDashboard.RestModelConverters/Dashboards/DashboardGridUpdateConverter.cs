/*
 * Checks a grid resize request and turns it into a dashboard updater carrying the new row and
 * column counts. The grid must be at least 1 by 1. When widget positions are sent, each one must
 * fall inside the new grid. The positions are only checked and are not copied into the result.
 */
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.RestModels.Dashboard;

namespace Tallarel.SecurityDashboard.RestModelConverters.Dashboards
{
    internal class DashboardGridUpdateConverter : IRestModelConverter<DashboardGridUpdate, DashboardUpdater>
    {
        public DashboardUpdater Convert(DashboardGridUpdate restModel)
        {
            Require.IsTrue(
                restModel.Columns > 0,
                () => new ArgumentException<DashboardGridUpdate>("Minimum columns count is 1")
            );
            Require.IsTrue(
                restModel.Rows > 0,
                () => new ArgumentException<DashboardGridUpdate>("Minimum rows count is 1")
            );

            // A null or empty position list skips both range checks. Example: with Columns = 3,
            // column indices 0 to 2 pass, while 3 or -1 fails.
            if (restModel.WidgetPositions != null && restModel.WidgetPositions.Any())
            {
                Require.IsTrue(
                    restModel.WidgetPositions.All(w => w.Column < restModel.Columns && !(w.Column < 0)),
                    () => new ArgumentException<DashboardGridUpdate>("Column index is out of range!")
                );
                Require.IsTrue(
                    restModel.WidgetPositions.All(w => w.Row < restModel.Rows && !(w.Row < 0)),
                    () => new ArgumentException<DashboardGridUpdate>("Row index is out of range!")
                );
            }

            return new DashboardUpdater(restModel.Id)
            {
                Rows = restModel.Rows,
                Columns = restModel.Columns
            };
        }
    }
}
