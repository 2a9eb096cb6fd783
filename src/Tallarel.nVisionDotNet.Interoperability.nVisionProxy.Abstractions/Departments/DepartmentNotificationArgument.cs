/*
 * Struct carrying one department id; a default instance holds id 0.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Departments;

public struct DepartmentNotificationArgument
{
    public int DepartmentId { get; set; }
}
