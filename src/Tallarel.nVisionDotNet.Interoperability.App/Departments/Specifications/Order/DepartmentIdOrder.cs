/*
 * Orders departments by their integer Id, ascending unless false is passed to the constructor,
 * which hands the direction to AOrder.
 */
using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.Interoperability.Domain.Departments;

namespace Tallarel.nVisionDotNet.Interoperability.App.Departments.Specifications.Order;

public sealed class DepartmentIdOrder(bool asc = true) : AOrder<Department, int>(asc)
{
    public override Expression<Func<Department, int>> OrderFunc => department => department.Id;
}
