/*
 * Cuts a span of activity into pieces aligned to fixed-length windows and maps each local window
 * start to the time spent in that window. Both public slicers align begin and end, then let
 * SliceActivityByDateRange fill the first, middle and last windows.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Tallarel.BusinessView.ActivityCompactingHost.Compacting;

namespace Tallarel.BusinessView.ActivityCompactingHost.Compacting
{
	public static class CompactingHelpers
	{
		public static DateTime AlignToNearestTimeWindow(this DateTime dt, TimeSpan defaultTimeWindow)
		{
			// Rounds down to a whole multiple of the window counted from tick zero and keeps Kind.
			// With a 15-minute window, 10:07 becomes 10:00. A zero window throws
			// DivideByZeroException.
			return new DateTime(dt.Ticks - (dt.Ticks % defaultTimeWindow.Ticks), dt.Kind);
		}

		public static Dictionary<DateTime, TimeSpan> SliceActivityToTimeWindows(DateTime startTime, TimeSpan length,
			TimeSpan defaultTimeWindow)
		{
			startTime = startTime.ToLocalTime();
			var timeWindowBegin = startTime.AlignToNearestTimeWindow(defaultTimeWindow);
			var timeWindowEnd = startTime.Add(length).AlignToNearestTimeWindow(defaultTimeWindow);

			return SliceActivityByDateRange(timeWindowBegin, timeWindowEnd, startTime, length, defaultTimeWindow);
		}

		public static Dictionary<DateTime, TimeSpan> SliceActivityToTimeWindowsWhenNegativeDuration(DateTime startTime,
			TimeSpan length, TimeSpan defaultTimeWindow)
		{
			startTime = startTime.ToLocalTime();
			// The mirrored end lies after the start: with start 10:40 and length -50 minutes it is
			// 11:30. The slice therefore matches the positive case, and each piece is negated
			// below.
			var endTime = startTime.AddSeconds(length.TotalSeconds * -1).ToLocalTime();
			var timeWindowEnd = startTime.AlignToNearestTimeWindow(defaultTimeWindow);
			var timeWindowBegin = endTime.AlignToNearestTimeWindow(defaultTimeWindow);

			var ret = SliceActivityByDateRange(timeWindowEnd, timeWindowBegin, startTime,
				TimeSpan.FromSeconds(length.TotalSeconds * -1), defaultTimeWindow);

			foreach (var dt in ret.Keys.ToList())
			{
				ret[dt] = TimeSpan.FromSeconds(ret[dt].TotalSeconds * -1);
			}

			return ret;
		}

		[SuppressMessage("ReSharper", "PossibleLossOfFraction")]
		private static Dictionary<DateTime, TimeSpan> SliceActivityByDateRange(DateTime beginTimeWindow, DateTime endTimeWindow, DateTime startTime, TimeSpan length,
			TimeSpan defaultTimeWindow)
		{
			if (beginTimeWindow == endTimeWindow)
			{
				//case: app window not changed, still in the same timewindow as before
				return new Dictionary<DateTime, TimeSpan>
				{
					{beginTimeWindow, length}
				};
			}

			startTime = startTime.ToLocalTime();

			var ret = new Dictionary<DateTime, TimeSpan>();

			// With a one-hour window, start 10:40 and length 50 minutes, the first window 10:00
			// gets 20 minutes and the last window 11:00 gets 30, with no full windows in between.
			var startWindowDelta = (beginTimeWindow.Add(defaultTimeWindow) - startTime);
			ret.Add(beginTimeWindow, startWindowDelta);

			var endWindowDelta = startTime + length - endTimeWindow;
			ret.Add(endTimeWindow, endWindowDelta);

			for (var tw = beginTimeWindow.Add(defaultTimeWindow); tw <= endTimeWindow.Add(-defaultTimeWindow); tw += defaultTimeWindow)
			{
				ret.Add(tw, defaultTimeWindow);
			}

			// An activity ending exactly on a window boundary leaves a zero-length last entry,
			// which is dropped.
			if (ret[endTimeWindow] == TimeSpan.Zero)
			{
                ret.Remove(endTimeWindow);
			}
			return ret;
		}
	}
}
