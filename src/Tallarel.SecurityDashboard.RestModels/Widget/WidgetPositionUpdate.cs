/*
 * A widget id with a new column and row; the two-argument constructor copies both coordinates from
 * a WidgetPosition, which must not be null.
 */
using System;

namespace Tallarel.SecurityDashboard.RestModels.Widget
{
	public class WidgetPositionUpdate
	{
		public WidgetPositionUpdate() { }

		public WidgetPositionUpdate(Guid id, WidgetPosition position)
		{
			Id = id;
			Column = position.Column;
			Row = position.Row;
		}

		public int Column { get; set; }

		public Guid Id { get; set; }

		public int Row { get; set; }
	}
}
