/*
 * Reacts to a department-deleted domain event by reading the department record. It then raises
 * DepartmentRemoved on the nVisionWeb event bus, pairing the event's entity id with the
 * department's name.
 */
using Tallarel.nVisionDotNet.Common.App.DomainEvents;
using Tallarel.nVisionDotNet.Interoperability.App.Departments.Repositories;
using Tallarel.nVisionDotNet.Interoperability.Domain.Departments.Events;
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.Helpdesk.Departments;
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions;
using Tallarel.nVisionDotNet.Interoperability.Domain.Departments;
using Tallarel.nVisionDotNet.Common.App.Repositories;

namespace Tallarel.nVisionDotNet.nVisionWebProxy.App.DomainEventHandlers.Helpdesk.Departments;

public sealed class DepartmentDeletedEventHandler : IDomainEventHandler<DepartmentDeletedEvent>
{
    private readonly INVisionWebDomainEventBus _nVisionWebDomainEventBus;
    private readonly IDepartmentRepository _departmentRepository;

    public DepartmentDeletedEventHandler(
        INVisionWebDomainEventBus nVisionWebDomainEventBus,
        IDepartmentRepository departmentRepository)
    {
        _nVisionWebDomainEventBus = nVisionWebDomainEventBus;
        _departmentRepository = departmentRepository;
    }

    public async Task Handle(DepartmentDeletedEvent notification, CancellationToken cancellationToken)
    {
        // The lookup may return null, and unlike the device handler nothing here stops the event
        // in that case.
        var department = await _departmentRepository.GetByIdAsync(notification.EntityId, cancellationToken);
        // When no department is found, the null-conditional passes a null name, so receivers of
        // DepartmentRemoved must accept a missing name.
        _nVisionWebDomainEventBus.Trigger(new DepartmentRemoved(notification.EntityId, department?.Name));
    }
}
