/*
 * Domain event recording that a department was added, carrying its integer id and name; both
 * remain publicly settable after construction.
 */
namespace Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.Helpdesk.Departments;

[NVisionWebDomainEventType("Tallarel.Helpdesk.DevicesAndDepartments.DomainEvents.DepartmentAdded, Tallarel.Helpdesk.DevicesAndDepartments, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
public class DepartmentAdded : INVisionWebDomainEvent
{
    public int Id { get; set; }
    public string Name { get; set; }

    public DepartmentAdded(int id, string name)
    {
        Id = id;
        Name = name;
    }
}
