/*
 * Describes the department query used for local paging: Skip and Take give the window, one filter
 * hides deleted departments, and results are ordered by id.
 */
using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Common.App.Repositories;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.Interoperability.App.Departments.Specifications.Filter;
using Tallarel.nVisionDotNet.Interoperability.App.Departments.Specifications.Order;
using Tallarel.nVisionDotNet.Interoperability.Domain.Departments;

namespace Tallarel.nVisionDotNet.Interoperability.App.Departments.Specifications;

public class DepartmentSpecification : ISpecification<Department>
{
    public int? Skip { get; set; }
    public int? Take { get; set; }

    public IEnumerable<IFilter<Department>> AsEnumerableFilters()
    {
        yield return new NotDeletedFilter();
    }

    public IOrder<Department> OrderBy()
    {
        // True means ascending, so the lowest id comes first and page boundaries stay fixed.
        return new DepartmentIdOrder(true);
    }
}
