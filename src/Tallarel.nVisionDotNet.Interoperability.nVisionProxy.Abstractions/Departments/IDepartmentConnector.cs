/*
 * Declares department reads and changes: fetch one by integer id, list all, list by a session
 * token request, and add, edit or delete through request objects.
 */
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Departments.Models.Requests;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Departments.Models.Responses;

namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Departments;

public interface IDepartmentConnector
{
    Task<RemoteDepartment> GetDepartmentByIdAsync(int id, CancellationToken cancellationToken = default);
    Task<RemoteDepartmentListResponse> GetDepartmentsAsync(CancellationToken cancellationToken = default);
    /// <summary>
    /// Returns DepartmentListResponse, a different type from the RemoteDepartmentListResponse that
    /// GetDepartmentsAsync returns.
    /// </summary>
    Task<DepartmentListResponse> GetDepartmentsBySessionSessionTokenAsync(GetDepartmentsRequest request, CancellationToken cancellationToken = default);
    /// <summary>
    /// Add, edit and delete return a bare Task, so they report no result value.
    /// </summary>
    Task AddAsync(AddDepartmentRequest request, CancellationToken cancellationToken = default);
    Task EditAsync(EditDepartmentRequest request, CancellationToken cancellationToken = default);
    Task DeleteAsync(DeleteDepartmentRequest request, CancellationToken cancellationToken = default);
}
