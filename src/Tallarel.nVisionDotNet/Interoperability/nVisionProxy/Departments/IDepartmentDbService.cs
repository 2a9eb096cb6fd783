/*
 * Declares lookups that return remote department models: one by integer id, and the whole list as
 * a collection.
 */
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Departments.Models.Responses;

namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Departments;

public interface IDepartmentDbService
{
    Task<RemoteDepartment> GetDepartmentByIdAsync(int id, CancellationToken cancellationToken = default);
    Task<ICollection<RemoteDepartment>> GetDepartmentsAsync(CancellationToken cancellationToken = default);
}
