/*
 * Supplies an expression that keeps only devices whose Deleted flag is false.
 */
using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Interoperability.Domain.Devices;

namespace Tallarel.nVisionDotNet.Interoperability.App.Devices.Specifications.Filter;

public class NotDeletedFilter : IFilter<Device>
{
    public Expression<Func<Device, bool>> Filter => (x) => !x.Deleted;
}
