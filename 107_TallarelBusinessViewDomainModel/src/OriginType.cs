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
        Job
    }
}
