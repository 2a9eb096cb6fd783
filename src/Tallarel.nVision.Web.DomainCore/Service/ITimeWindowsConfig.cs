using System;

namespace Tallarel.nVision.Web.DomainCore.Service
{
    /// <summary>
    /// Length of the window that BusinessView activity is compacted into.
    /// </summary>
    public interface ITimeWindowsConfig
    {
        TimeSpan BVTimeWindows_Default { get; }
    }
}
