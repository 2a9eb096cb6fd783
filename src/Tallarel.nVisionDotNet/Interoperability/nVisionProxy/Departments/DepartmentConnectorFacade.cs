/*
 * Implements the department connector by splitting work between two backends. Reading one
 * department or the full list goes to the local database service. Session-scoped listing, add,
 * edit and delete go over JSON-RPC through a server proxy. Each RPC method asks the connector for
 * a proxy on every call, then forwards the request and cancellation token unchanged. Nothing is
 * caught here, so failures from either backend reach the caller as thrown.
 */
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Departments;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Departments.Models.Requests;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Departments.Models.Responses;

namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Departments;

public sealed class DepartmentConnectorFacade : IDepartmentConnector
{
    private readonly DepartmentJsonRpcConnector _departmentJsonRpcConnector;
    private readonly IDepartmentDbService       _departmentDbService;

    public DepartmentConnectorFacade(DepartmentJsonRpcConnector departmentJsonRpcConnector, IDepartmentDbService departmentDbService)
    {
        _departmentJsonRpcConnector = departmentJsonRpcConnector;
        _departmentDbService        = departmentDbService;
    }

    /// <summary>
    /// Returns whatever the database service yields for the id, including its default when no row
    /// matches; no remote call is made.
    /// </summary>
    public async Task<RemoteDepartment> GetDepartmentByIdAsync(int id, CancellationToken cancellationToken = default)
    => await _departmentDbService.GetDepartmentByIdAsync(id, cancellationToken);

    /// <summary>
    /// Wraps the database list in the response's List property; the remote server is not consulted.
    /// </summary>
    public async Task<RemoteDepartmentListResponse> GetDepartmentsAsync(CancellationToken cancellationToken = default)
    {
        return new()
        {
            List = await _departmentDbService.GetDepartmentsAsync(cancellationToken)
        };
    }

    /// <summary>
    /// Awaits the proxy first, so a failure to obtain it surfaces before any request is sent; the
    /// request passes through untouched.
    /// </summary>
    public async Task<DepartmentListResponse> GetDepartmentsBySessionSessionTokenAsync(GetDepartmentsRequest request, CancellationToken cancellationToken = default)
    {
        IDepartmentServerProxy serverProxy = await _departmentJsonRpcConnector.GetServerProxyAsync();
        return await serverProxy.Get(request, cancellationToken);
    }

    public async Task AddAsync(AddDepartmentRequest request, CancellationToken cancellationToken = default)
    {
        IDepartmentServerProxy serverProxy = await _departmentJsonRpcConnector.GetServerProxyAsync();
        await serverProxy.Add(request, cancellationToken);
    }

    public async Task EditAsync(EditDepartmentRequest request, CancellationToken cancellationToken = default)
    {
        IDepartmentServerProxy serverProxy = await _departmentJsonRpcConnector.GetServerProxyAsync();
        await serverProxy.Edit(request, cancellationToken);
    }

    public async Task DeleteAsync(DeleteDepartmentRequest request, CancellationToken cancellationToken = default)
    {
        IDepartmentServerProxy serverProxy = await _departmentJsonRpcConnector.GetServerProxyAsync();
        await serverProxy.Delete(request, cancellationToken);
    }
}
