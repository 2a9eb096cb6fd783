/*
 * Reconciles one locally stored department with its copy in the remote service, both looked up by
 * the command's DepartmentId. Which side exists decides the outcome. The local store gains a new
 * department built from the remote data, or the local department has Delete called on it, or it is
 * updated from the remote data. When neither side exists, nothing happens.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App.Repositories;
using Tallarel.nVisionDotNet.Interoperability.App.Departments.Repositories;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Departments.Commands;
using Tallarel.nVisionDotNet.Interoperability.Domain.Departments;
using Tallarel.nVisionDotNet.Interoperability.Domain.Departments.Updates;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Departments;
using MapsterMapper;

namespace Tallarel.nVisionDotNet.Interoperability.App.Departments.Commands.RefreshDepartment;

// ReSharper disable once UnusedType.Global - used in DI through reflection
public sealed class RefreshDepartmentCommandHandler(
    IMapper mapper,
    IDepartmentConnector departmentConnector,
    IDepartmentRepository departmentRepository) : ICommandHandler<RefreshDepartmentCommand>
{
    public async Task Handle(RefreshDepartmentCommand request, CancellationToken cancellationToken)
    {
        var localDepartment = await departmentRepository.GetByIdAsync(request.DepartmentId, cancellationToken);
        var remoteDepartment = await departmentConnector.GetDepartmentByIdAsync(request.DepartmentId, cancellationToken);
        
        // Only present remotely: the new entity takes its id from the remote record and its fields
        // from the mapped update model.
        if (localDepartment == null && remoteDepartment != null)
        {
            var department = mapper.Map<DepartmentUpdateModel>(remoteDepartment); 
            await departmentRepository.AddAsync(Department.Create(remoteDepartment.Id, department), cancellationToken);
        }
        else if (localDepartment != null && remoteDepartment == null)
        {
            localDepartment.Delete();
        }
        else if (localDepartment != null && remoteDepartment != null)
        {
            // Both present: the remote values overwrite the local ones through Update, using the
            // same mapping as the add branch.
            var department = mapper.Map<DepartmentUpdateModel>(remoteDepartment); 
            localDepartment.Update(department);
        }
    }
}
