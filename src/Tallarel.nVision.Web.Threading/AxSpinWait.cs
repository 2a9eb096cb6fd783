/*
 * Wraps SpinWait.SpinUntil so each poll runs the caller's condition and, while it is false, sleeps
 * for a back-off based on how long the check took. The timed overloads also hand their timeout to
 * SpinWait and cap the sleep at a quarter of it.
 */
using System;
using System.Diagnostics;
using System.Threading;

namespace Tallarel.nVision.Web.Threading
{
	public static class AxSpinWait
	{
		public static bool SpinUntil(Func<bool> actionWithCondition, TimeSpan timeout)
		{
			return SpinWait.SpinUntil(() =>
			{
				return _SafeInternalSpin(actionWithCondition, timeout);
			}, (int)timeout.TotalMilliseconds);
		}

		public static bool SpinUntil(Func<bool> actionWithCondition, int millisecondsTimeout)
		{
			return SpinWait.SpinUntil(() =>
			{
				return _SafeInternalSpin(actionWithCondition, TimeSpan.FromMilliseconds(millisecondsTimeout));
			}, millisecondsTimeout);
		}

		/// <summary>
		/// With no timeout, this blocks until the condition returns true.
		/// </summary>
		public static void SpinUntil(Func<bool> action)
		{
			SpinWait.SpinUntil(() =>
			{
				return _SafeInternalSpin(action, null);
			});
		}

		private static bool _SafeInternalSpin(Func<bool> actionWithCondition, TimeSpan? timeout)
		{
			Stopwatch sw = Stopwatch.StartNew();
			if (actionWithCondition())
			{
				return true;
			}
			sw.Stop();

			int interval;
			if (timeout != null)
			{
				interval = Math.Min((int)sw.ElapsedMilliseconds, (int)timeout.Value.TotalMilliseconds / 4);
			}
			else
			{
				interval = (int)sw.ElapsedMilliseconds;
			}

			// Any sleep shorter than _holdInterval is raised to it.
			interval = Math.Max(interval, _holdInterval);
			if (interval > _holdInterval * 2)
			{
				interval /= 2;
			}
			Thread.Sleep(interval);

			return false;
		}

		private static readonly int _holdInterval = 100;
	}
}
