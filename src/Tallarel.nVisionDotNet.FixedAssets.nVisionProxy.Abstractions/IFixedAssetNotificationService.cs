/*
 * Contract for sending change notifications: one call carries the changed asset's id, while the
 * others signal type, status or type-folder changes without any data.
 */
namespace Tallarel.nVisionDotNet.FixedAssets.nVisionProxy.Abstractions;

public interface IFixedAssetNotificationService
{
    Task NotifyFixedAssetChanged(FixedAssetNotificationArgument argument);

    Task NotifyFixedAssetTypeChanged();

    Task NotifyFixedAssetStatusChanged();

    Task NotifyFixedAssetTypeFolderChanged();
}
