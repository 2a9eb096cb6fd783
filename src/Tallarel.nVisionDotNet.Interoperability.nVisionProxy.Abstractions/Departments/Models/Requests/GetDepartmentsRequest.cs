/*
 * Request for the department list; it carries only the inherited session token.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Departments.Models.Requests
{
    public class GetDepartmentsRequest : RequestBase;
}
