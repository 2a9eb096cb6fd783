namespace Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard
{
    /// <summary> Filtering the devices by type: </summary>
    public enum FilterType
    {
        /// <summary> Visibility of devices group </summary>
        Group = 0,
        /// <summary> Visibility of devices on opened map </summary>
        Map = 1,
    }
}
