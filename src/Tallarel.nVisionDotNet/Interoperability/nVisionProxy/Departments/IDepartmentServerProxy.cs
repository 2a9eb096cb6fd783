/*
 * Declares the remote department operations: a query that takes a request and returns a list
 * response, plus add, edit and delete commands. Each command takes its own request model and
 * returns no value, and the proxy is disposable.
 */
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Departments.Models.Requests;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Departments.Models.Responses;

namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Departments;

public interface IDepartmentServerProxy : IDisposable
{
    Task<DepartmentListResponse> Get(GetDepartmentsRequest request, CancellationToken cancellationToken = default);
    Task Add(AddDepartmentRequest request, CancellationToken cancellationToken = default);
    Task Edit(EditDepartmentRequest request, CancellationToken cancellationToken = default);
    Task Delete(DeleteDepartmentRequest request, CancellationToken cancellationToken = default);
}
