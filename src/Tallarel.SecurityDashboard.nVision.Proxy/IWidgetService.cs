using System;
using Tallarel.SecurityDashboard.DomainModel.Dashboard;
using Tallarel.SecurityDashboard.Dashboard;

namespace Tallarel.SecurityDashboard.nVision.Proxy
{
    /// <summary>
    /// Manages widgets on dashboards.
    /// </summary>
    public interface IWidgetService
    {
        /// <summary>Add new widget</summary>
        /// <param name="newWidget">Item to add</param>
        void Add(Widget newWidget);

        /// <summary>
        /// Delete widget
        /// </summary>
        /// <param name="pkey">Item unique identifier.</param>
        void Delete(Guid pkey);

        /// <summary>
        /// Get single entity by pkey
        /// </summary>
        /// <param name="id">Item unique identifier</param>
        /// <returns>Single item</returns>
        Widget Get(Guid id);

        /// <summary>
        /// Update widget position
        /// </summary>
        /// <param name="positionUpdater">Widget updater</param>
        void Update(WidgetPositionUpdater positionUpdater);


        /// <summary>
        /// Update widget options
        /// </summary>
        /// <param name="widgetUpdater">Widget updater</param>
        void Update(BaseWidgetUpdater widgetUpdater);

        /// <summary>
        /// Move widget to another dashboard.
        /// </summary>
        /// <param name="widgetId">Unique widget identifier.</param>
        /// <param name="destinationDashboardId">Unique destination dashboard identifier.</param>
        /// <param name="row">New row.</param>
        /// <param name="column">New column.</param>
        void MoveWidgetToAnotherDashboard(Guid widgetId, Guid destinationDashboardId, int row, int column);
    }
}
