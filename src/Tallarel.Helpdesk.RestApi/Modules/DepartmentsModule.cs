/*
 * Lists departments under /departments for any authenticated user, taking them from the device
 * remote module and paging them with the bound Offset and Limit.
 */
using System.Linq;
using Tallarel.Helpdesk.Devices;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.Helpdesk.Pagination;
using Tallarel.Helpdesk.RestApi.Models;
using Nancy;
using Nancy.ModelBinding;

namespace Tallarel.Helpdesk.RestApi.Modules
{
    public class DepartmentsModule : NancyModule
    {        
        public DepartmentsModule(IDeviceRemoteModule deviceRemoteModule) : base("departments")
        {
            Get["/"] = _ =>
            {
                this.RequireAuthentication();

                var queryParams = this.Bind<GetCollectionQueryParams>();
                // The departments are wrapped as a queryable for PaginationResult and returned as
                // they are, with no presenter mapping.
                var paginationResult = new PaginationResult<Department>(deviceRemoteModule.GetDepartments().AsQueryable(), queryParams.Offset, queryParams.Limit);

                return Response.AsJson(paginationResult);
            };
        }
    }
}
