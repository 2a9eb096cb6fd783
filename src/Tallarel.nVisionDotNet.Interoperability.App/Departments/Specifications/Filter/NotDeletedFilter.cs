/*
 * Filter that keeps only departments whose Deleted flag is false, for use in department
 * specifications.
 */
using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Interoperability.Domain.Departments;

namespace Tallarel.nVisionDotNet.Interoperability.App.Departments.Specifications.Filter;

public class NotDeletedFilter : IFilter<Department>
{
    public Expression<Func<Department, bool>> Filter => (x) => !x.Deleted;
}
