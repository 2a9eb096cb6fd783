namespace Tallarel.SecurityDashboard.DomainModel.Dashboard.Helpdesk
{
    /// <summary> Category filter of widget </summary>
    public enum CategoryFilter
    {
        /// <summary> All </summary>
        All = 0,
        /// <summary> Selected </summary>
        Selected = 1
    }
}
