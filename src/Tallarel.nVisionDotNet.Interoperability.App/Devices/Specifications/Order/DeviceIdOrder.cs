/*
 * Orders devices by their integer Id. The constructor's flag defaults to true, which means
 * ascending order, and is passed to the AOrder base.
 */
using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.Interoperability.Domain.Devices;

namespace Tallarel.nVisionDotNet.Interoperability.App.Devices.Specifications.Order;

public sealed class DeviceIdOrder : AOrder<Device, int>
{
    public DeviceIdOrder(bool asc = true) : base(asc)
    {
    }
    
    public override Expression<Func<Device, int>> OrderFunc
        => (device) => device.Id;
}
