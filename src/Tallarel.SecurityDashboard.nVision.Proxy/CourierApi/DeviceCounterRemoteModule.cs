/*
 * Fetches counter and service history by id and a time-range name. The internal helper builds that
 * name from a length in seconds, so only this assembly can use it.
 */
using System;
using Tallarel.SecurityDashboard.DomainModel.nVision;
using Tallarel.SecurityDashboard.nVision.Proxy.CourierApi;

namespace Tallarel.SecurityDashboard.nVision.Proxy.CourierApi
{
    public interface IServiceCounterRemoteModule
    {
        CounterData[] GetServiceHistory(int serviceId, string timeRange);
    }

    public interface IPerformanceCounterRemoteModule
    {
        CounterData[] GetCounterHistory(int counterId, string timeRange);
    }

    internal static class CounterRemoteModulesHelper
    {
        /// <summary>
        /// Only 900, 3600 and 86 400 seconds map to a name, giving "15min", "1h" and "24h"; any
        /// other value throws, so 1800 gives an ArgumentException.
        /// </summary>
        public static string GetTimeRangeName(int seconds)
        {
            switch (seconds)
            {
                case 900:
                    return "15min";
                case 3600:
                    return "1h";
                case 86_400:
                    return "24h";
                default:
                    throw new ArgumentException($"Value {seconds} is invalid!");
            }
        }
    }
}
