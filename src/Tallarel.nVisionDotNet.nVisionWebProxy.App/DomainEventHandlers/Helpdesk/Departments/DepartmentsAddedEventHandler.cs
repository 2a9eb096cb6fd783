/*
 * Forwards a department-created domain event to the nVisionWeb event bus as DepartmentAdded. It
 * loads the department first so that its name can travel with the id.
 */
using Tallarel.nVisionDotNet.Common.App.DomainEvents;
using Tallarel.nVisionDotNet.Common.App.Repositories;
using Tallarel.nVisionDotNet.Interoperability.App.Departments.Repositories;
using Tallarel.nVisionDotNet.Interoperability.Domain.Departments;
using Tallarel.nVisionDotNet.Interoperability.Domain.Departments.Events;
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions;
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.Helpdesk.Departments;

namespace Tallarel.nVisionDotNet.nVisionWebProxy.App.DomainEventHandlers.Helpdesk.Departments;

public sealed class DepartmentsAddedEventHandler 
    : IDomainEventHandler<DepartmentCreatedEvent>
{
    private readonly INVisionWebDomainEventBus _nVisionWebDomainEventBus;
    private readonly IDepartmentRepository _departmentRepository;

    public DepartmentsAddedEventHandler(
        INVisionWebDomainEventBus nVisionWebDomainEventBus,
        IDepartmentRepository departmentRepository)
    {
        _nVisionWebDomainEventBus = nVisionWebDomainEventBus;
        _departmentRepository = departmentRepository;
    }

    public async Task Handle(DepartmentCreatedEvent notification, CancellationToken cancellationToken)
    {
        // A null result from the repository is not treated as an error.
        var department = await _departmentRepository.GetByIdAsync(notification.EntityId, cancellationToken);
        // With no department found, DepartmentAdded is still raised with the id and a null name;
        // nothing here throws for a missing department.
        _nVisionWebDomainEventBus.Trigger(new DepartmentAdded( notification.EntityId, department?.Name));
    }
}
