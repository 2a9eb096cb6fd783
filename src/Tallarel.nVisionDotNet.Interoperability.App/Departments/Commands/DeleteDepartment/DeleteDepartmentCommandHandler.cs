/*
 * Handles a department deletion command by mapping it to a delete request and passing it to the
 * department connector. It awaits completion without returning a result, and local department
 * records are not touched here.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Departments.Commands;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Departments;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Departments.Models.Requests;
using MapsterMapper;

namespace Tallarel.nVisionDotNet.Interoperability.App.Departments.Commands.DeleteDepartment;

/// <summary>
/// Handler for the <see cref="DeleteDepartmentCommand"/>.
/// </summary>
public sealed class DeleteDepartmentCommandHandler : IProxyCommandHandler<DeleteDepartmentCommand>
{
    private readonly IDepartmentConnector _departmentConnector;
    private readonly IMapper _mapper;

    /// <inheritdoc cref="DeleteDepartmentCommandHandler"/>
    public DeleteDepartmentCommandHandler(
        IDepartmentConnector departmentConnector,
        IMapper mapper)
    {
        _departmentConnector = departmentConnector;
        _mapper = mapper;
    }

    /// <inheritdoc />
    public async Task Handle(
        DeleteDepartmentCommand command,
        CancellationToken cancellationToken)
    {
        // Mapster fills the request from same-named command members by default, so the Id that
        // DeleteDepartmentCommandValidator requires to be positive must match the request's member
        // to arrive.
        var request = _mapper.Map<DeleteDepartmentRequest>(command);
        await _departmentConnector.DeleteAsync(request, cancellationToken);
    }
}
