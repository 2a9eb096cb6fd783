/*
 * One-method contract for department change notifications. It takes no cancellation token.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Departments;

public interface IDepartmentNotificationService
{
    Task NotifyDepartmentChanged(DepartmentNotificationArgument argument);
}
