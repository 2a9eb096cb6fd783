namespace Tallarel.BusinessView.DomainModel
{
    /// <summary>
    /// Source of a change; User is the default value.
    /// </summary>
    public enum OriginType
    {
        User = default,
        ProductivityAlerts,
        NVision,
        DataRetentionClean,
        UserMerging,
        Job,
        /// <summary>
        /// Where a connection comes from, as the data context's origin extension reads it.
        /// </summary>
        None,
        IpAddress,
        Fqdn,
        ServerIp,
        SuspiciousIp,
        ServerWithWorkstation
    }
}
