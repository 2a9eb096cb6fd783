namespace Tallarel.nVision.Web.DomainCore.Service
{
    /// <summary>
    /// Rows taken per batch when raw activity is compacted, unless the caller names a size.
    /// </summary>
    public interface IBulkOperationsConfig
    {
        int BVCompactingEngine_DefaultBatchSize { get; }
    }
}
