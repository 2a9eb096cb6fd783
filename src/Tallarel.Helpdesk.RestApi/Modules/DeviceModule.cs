/*
 * Serves device endpoints: a paged device list, one device by id, a device's user sessions, and
 * starting a VNC session or changing its mode. Each route binds input with Nancy's Bind, makes one
 * call into the injected device or VNC service, and returns JSON or a status code. The routes that
 * call RequireUserRole pass its returned User on to the VNC service.
 */
using System;
using System.Linq;
using Tallarel.Helpdesk.Application.Vnc;
using Tallarel.Helpdesk.Devices;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Exceptions;
using Tallarel.Helpdesk.Pagination;
using Tallarel.Helpdesk.RestApi.Models;
using Tallarel.Helpdesk.RestModels.Resources;
using Nancy;
using Nancy.ModelBinding;
using RemoteVncSessionMode = Tallarel.Helpdesk.VNC.Remote.VncSessionMode;

namespace Tallarel.Helpdesk.RestApi.Modules {
    public class DeviceModule : NancyModule {
        public DeviceModule(IDeviceRemoteModule deviceRemoteModule, IVncApplicationService vncApplicationService)
            : base("devices") {
            Get["/"] = _ => {
                this.RequireUserRole(UserRole.Worker, UserRole.Administrator);
                var getCollectionQuery = this.Bind<GetCollectionQueryParams>();

                var retVal = new PaginationResult<Helpdesk.DomainModel.Devices.Device>(
                    deviceRemoteModule.GetDevices().AsQueryable(),
                    getCollectionQuery.Offset,
                    getCollectionQuery.Limit);

                return Response.AsJson(retVal);
            };

            // This route calls only RequireAuthentication, with no role list, unlike the other
            // routes in this module.
            Get["/{id}"] = _ =>
                   {
                       this.RequireAuthentication();
                       var request = this.Bind<GetItem<String>>();
                       var retVal = deviceRemoteModule.GetDevice(request.Id);
                       return Response.AsJson(retVal);
                   };

            Get["/{id}/user-sessions"] = _ => {
                 var user = this.RequireUserRole(UserRole.Worker, UserRole.Administrator);
                 var getItem = this.Bind<GetItem<string>>();
                 var retVal = vncApplicationService.GetSessions(getItem.Id, user.User);
                return Response.AsJson(retVal);
             };

            Post["/{id}/start-vnc-session"] = _ => {
                var user = this.RequireUserRole(UserRole.Worker, UserRole.Administrator);
                var vncSession = this.Bind<VncDeviceSession>();
                // The device id comes from the route's {id} segment and SessionId from the
                // request, both bound into one VncDeviceSession.
                var retVal = vncApplicationService.StartSession(vncSession.Id, vncSession.SessionId, user.User);
                return Response.AsJson(new { Token = retVal });
            };

            Put["/{id}/set-vnc-session-mode"] = _ =>
            {
                var user = this.RequireUserRole(UserRole.Worker, UserRole.Administrator);
                var sessionMode = this.Bind<VncSessionMode>();
                // RemoteVncSessionMode aliases the VNC remote enum so it stays apart from the
                // bound VncSessionMode request model of the same name.
                RemoteVncSessionMode mode;
                // Parsing ignores case, so the mode name may be sent in any letter case; text that
                // fails to parse throws before the service is called.
                if (!Enum.TryParse(sessionMode.SessionMode, true, out mode))
                {
                    throw new ArgumentException<RemoteVncSessionMode>("Invalid VNC session mode");
                }
                vncApplicationService.SetSessionMode(sessionMode.Id, mode, user.User);
                return HttpStatusCode.OK;
            };
        }
    }
}
