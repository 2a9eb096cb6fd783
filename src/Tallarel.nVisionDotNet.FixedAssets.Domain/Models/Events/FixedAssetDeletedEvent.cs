/*
 * Signals that a fixed asset was soft-deleted, carrying only its id.
 */
namespace Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Events;

public class FixedAssetDeletedEvent(int fixedAssetId) : FixedAssetDomainEvent(fixedAssetId);
