using Tallarel.nVisionDotNet.Common.App.Messaging;
using Tallarel.nVisionDotNet.FixedAssets.Contracts.Commands;
using Tallarel.nVisionDotNet.FixedAssets.nVisionProxy.Abstractions;
using Microsoft.Extensions.DependencyInjection;

namespace Tallarel.nVisionDotNet.FixedAssets.nVisionProxy;

/// <summary>
/// Turns the server's fixed asset notifications into stored refresh commands. Types, statuses and
/// type folders are read straight from nVision's views, so their notifications need no refresh.
/// </summary>
public sealed class FixedAssetNotificationService(
    [FromKeyedServices("FixedAssets")] IPersistingCommandScheduler persistingCommandScheduler) : IFixedAssetNotificationService
{
    public Task NotifyFixedAssetChanged(FixedAssetNotificationArgument argument)
        => persistingCommandScheduler.ScheduleAsync(new RefreshFixedAssetCommand(argument.FixedAssetId));

    public Task NotifyFixedAssetTypeChanged() => Task.CompletedTask;

    public Task NotifyFixedAssetStatusChanged() => Task.CompletedTask;

    public Task NotifyFixedAssetTypeFolderChanged() => Task.CompletedTask;
}
