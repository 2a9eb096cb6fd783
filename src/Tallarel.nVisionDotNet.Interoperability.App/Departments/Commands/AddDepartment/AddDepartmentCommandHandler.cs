/*
 * Handles a department creation command by mapping it to a connector request with the injected
 * Mapster mapper and sending it to the department connector. Nothing is stored locally and no
 * result is returned.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Departments.Commands;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Departments;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Departments.Models.Requests;
using MapsterMapper;

namespace Tallarel.nVisionDotNet.Interoperability.App.Departments.Commands.AddDepartment;

/// <summary>
/// Handler for the <see cref="AddDepartmentCommand"/>.
/// </summary>
public sealed class AddDepartmentCommandHandler : IProxyCommandHandler<AddDepartmentCommand>
{
    private readonly IDepartmentConnector _departmentConnector;
    private readonly IMapper _mapper;

    /// <inheritdoc cref="AddDepartmentCommandHandler"/>
    public AddDepartmentCommandHandler(
        IDepartmentConnector departmentConnector,
        IMapper mapper)
    {
        _departmentConnector = departmentConnector;
        _mapper = mapper;
    }

    /// <inheritdoc />
    public async Task Handle(AddDepartmentCommand command, CancellationToken cancellationToken)
    {
        // Mapster matches members by name unless configured otherwise, so an added or renamed
        // command property must line up with the request type or its value never reaches the
        // connector.
        var request = _mapper.Map<AddDepartmentRequest>(command);
        await _departmentConnector.AddAsync(request, cancellationToken);
    }
}
