/*
 * Validates a request to move an existing widget to another cell of its dashboard's grid. When
 * every check passes, it returns an updater holding the widget id and the new column and row. The
 * dashboard is reached through the widget loaded by id. The checks run in a fixed order: deleted,
 * locked, column bounds, row bounds, capacity, then occupancy of the target cell. WidgetPosition
 * is a separate class whose equality rests on column and row alone.
 */
using System;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.SecurityDashboard.RestModels.Widget;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard;
using Tallarel.nVision.Web.RestApi.Converters;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets
{
    internal class WidgetPosition : IEquatable<WidgetPosition>
    {
        public WidgetPosition()
        {
        }
        public WidgetPosition(int column, int row)
        {
            Column = column;
            Row = row;
        }

        public int Column { get; set; }
        public int Row { get; set; }


        /// <summary>
        /// Two positions are equal when both Column and Row match; null is never equal.
        /// </summary>
        public bool Equals(WidgetPosition other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return Column == other.Column && Row == other.Row;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Requires an exact type match, so an instance of a derived class never equals a plain
            // WidgetPosition even at the same cell.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((WidgetPosition)obj);
        }

        /// <summary>
        /// * binds tighter than ^, so column 1, row 2 gives 397 ^ 2 = 399; equal positions always
        /// hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return Column * 397 ^ Row;
        }
    }

    internal class WidgetPositionUpdateConverter : IRestModelConverter<WidgetPositionUpdate, WidgetPositionUpdater>
    {
        private readonly IWidgetRepository _widgetRepository;

        public WidgetPositionUpdateConverter(IWidgetRepository widgetRepository)
        {
            _widgetRepository = widgetRepository;
        }

        public WidgetPositionUpdater Convert(WidgetPositionUpdate restModel)
        {
            var dashboard = _widgetRepository.Get(restModel.Id).Dashboard;

            Require.IsFalse<ArgumentException<NewWidget>>(dashboard.Deleted, () =>
                new ArgumentException<NewWidget>("Can't add widget to deleted dashboard!"));

            Require.IsFalse<ArgumentException<NewWidget>>(dashboard.Locked, () =>
                new ArgumentException<NewWidget>("Can't add widget to hidden dashboard!"));

            // Indices are zero-based with an exclusive upper bound: with GridColumns 4, columns 0
            // to 3 pass while 4 or -1 fail. Rows follow the same rule below.
            Require.IsTrue<ArgumentException<NewWidget>>(dashboard.GridColumns > restModel.Column &&
                                                         restModel.Column >= 0,
                () => new ArgumentException<NewWidget>("Column index out of range!"));

            Require.IsTrue<ArgumentException<NewWidget>>(dashboard.GridRows > restModel.Row &&
                                                         restModel.Row >= 0,
                () => new ArgumentException<NewWidget>("Row index out of range!"));

            // The count includes the widget being moved, so a 3-by-2 grid already holding 6
            // widgets rejects every move.
            Require.IsTrue<ArgumentException<NewWidget>>(dashboard.GridColumns*dashboard.GridRows > dashboard.Widgets.Count,
                () => new ArgumentException<NewWidget>("Can't add widget to full dashboard!"));
            // The moving widget is excluded by Id, so sending its current cell again passes this
            // check.
            Require.IsFalse<ArgumentException<NewWidget>>(
            dashboard.Widgets.Any(w => w.Id != restModel.Id && w.Column == restModel.Column && w.Row == restModel.Row),
                () => new ArgumentException<NewWidget>("Can't add widget to taken cell dashboard!"));

            return new WidgetPositionUpdater(restModel.Id)
                {
                    Column = restModel.Column,
                    Row = restModel.Row,
                };
        }
    }
}
