using System;

namespace Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard
{
    /// <summary>
    /// Represents available file operations.
    /// </summary>
    [Flags]
    public enum FileOperation
    {
        /// <summary> File has been created </summary>
        Created = 1,
        /// <summary> File has been deleted </summary>
        Deleted = 2,
        /// <summary> File has been renamed </summary>
        Renamed = 4,
        /// <summary> File has been moved </summary>
        Moved = 8,
        /// <summary> File has been modified </summary>
        Modified = 16,
    }
}
