/*
 * Signals a fixed asset's creation, or its restoration in FixedAsset.Update, by id.
 */
namespace Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Events;

public class FixedAssetCreatedEvent(int fixedAssetId) : FixedAssetDomainEvent(fixedAssetId);
