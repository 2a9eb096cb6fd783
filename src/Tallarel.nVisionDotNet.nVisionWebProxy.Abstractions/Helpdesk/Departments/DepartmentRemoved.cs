/*
 * Domain event recording that a department was removed, carrying the id and name it had; both
 * remain publicly settable after construction.
 */
namespace Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.Helpdesk.Departments;

[NVisionWebDomainEventType("Tallarel.Helpdesk.DevicesAndDepartments.DomainEvents.DepartmentRemoved, Tallarel.Helpdesk.DevicesAndDepartments, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
public class DepartmentRemoved : INVisionWebDomainEvent
{
    public int Id { get; set; }
    public string Name { get; set; }

    public DepartmentRemoved(int id, string name)
    {
        Id = id;
        Name = name;
    }
}
