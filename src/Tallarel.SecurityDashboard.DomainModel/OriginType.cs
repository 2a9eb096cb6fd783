namespace Tallarel.SecurityDashboard.DomainModel
{
    /// <summary>
    /// Values follow declaration order from 0; User is the default for an unset value.
    /// </summary>
    public enum OriginType
    {
        User,
        NVision,
        SharedDashboardLink,
        Job,
        /// <summary>
        /// Where a connection comes from, as the data context's origin extension reads it.
        /// </summary>
        All,
        Undefined,
        Internal,
        Wan
    }
}
