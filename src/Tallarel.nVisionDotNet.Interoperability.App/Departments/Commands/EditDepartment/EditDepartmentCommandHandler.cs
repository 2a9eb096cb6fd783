/*
 * Handles a department edit command by mapping it to an edit request and sending it to the
 * department connector. No local state is changed and nothing is returned.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Departments.Commands;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Departments;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Departments.Models.Requests;
using MapsterMapper;

namespace Tallarel.nVisionDotNet.Interoperability.App.Departments.Commands.EditDepartment;

/// <summary>
/// Handler for the <see cref="EditDepartmentCommand"/>.
/// </summary>
public sealed class EditDepartmentCommandHandler : IProxyCommandHandler<EditDepartmentCommand>
{
    private readonly IDepartmentConnector _departmentConnector;
    private readonly IMapper _mapper;

    /// <inheritdoc cref="EditDepartmentCommandHandler"/>
    public EditDepartmentCommandHandler(
        IDepartmentConnector departmentConnector,
        IMapper mapper)
    {
        _departmentConnector = departmentConnector;
        _mapper = mapper;
    }

    /// <inheritdoc />
    public async Task Handle(EditDepartmentCommand command, CancellationToken cancellationToken)
    {
        // Mapster copies same-named members by default, so both the Id and the Name checked by
        // EditDepartmentCommandValidator must exist on the request under matching names.
        var request = _mapper.Map<EditDepartmentRequest>(command);
        await _departmentConnector.EditAsync(request, cancellationToken);
    }
}
