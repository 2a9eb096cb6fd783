/*
 * Serves device endpoints under "devices": paging through devices, fetching one device, and
 * listing, starting and changing the mode of VNC sessions on a device. The read actions load
 * domain devices from the repository and pass each through the presenter facade to get the REST
 * Device shape. The VNC actions first resolve the caller's identity through role checks, then hand
 * the route id and that identity's user to the VNC application service. Of all the actions, only
 * the start action commits the unit of work afterwards. The name VncSessionMode refers to the REST
 * request model, so the domain enum of the same name is written out in full where the mode is
 * parsed.
 */
using System.ComponentModel.DataAnnotations;
using System.Net.Http;
using System.Web.Http;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Helpdesk.Application.Vnc;
using Tallarel.Helpdesk.DevicesAndDepartments.Devices;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.HelpDesk.Domain.Interface.Courier;
using Tallarel.HelpDesk.Domain.Model.Courier;
using Tallarel.HelpDesk.Domain.Model.Devices.Rest;
using Tallarel.HelpDesk.Domain.Model.Vnc;
using Tallarel.Helpdesk.RestModels.Resources.Vncs;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Binders;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using NSwag.Annotations;
using VncSessionMode = Tallarel.Helpdesk.RestModels.Resources.Vncs.VncSessionMode;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
    [RoutePrefix("devices")]
    public class DeviceController : ApiController
    {
        private readonly IDeviceRepository _deviceRepository;
        private readonly IPresenterFacade _presenter;
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// This is a concrete service rather than an interface; the three VNC actions call it to
        /// list sessions, start a session and change a session's mode.
        /// </summary>
        private readonly VncApplicationService _vncApplicationService;

        public DeviceController(IDeviceRepository deviceRepository, IPresenterFacade presenter,
            VncApplicationService vncApplicationService, IUnitOfWork unitOfWork)
        {
            _deviceRepository = deviceRepository;
            _presenter = presenter;
            _vncApplicationService = vncApplicationService;
            _unitOfWork = unitOfWork;
        }

        /// <summary>List of devices</summary>
        /// <param name="param"></param>
        [HttpGet]
        [Route("")]
        [TallarelAuthorize(UserRoleHd.Admin, UserRoleHd.Agent)]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(PaginationResult<Device>), Description = "List of all devices")]
        public IHttpActionResult GetAll([FromUri] GetCollectionQueryParams param)
        {
            // The binder can leave param null, so a default instance stands in for it and Offset
            // and Limit are then read from that instance.
            param = param ?? new GetCollectionQueryParams();
            // The full repository collection is handed to PaginationResult together with the
            // requested offset and limit.
            var resp = new PaginationResult<Helpdesk.DomainModel.DevicesAndDepartments.Device>(
                _deviceRepository.GetAll(),
                param.Offset, param.Limit);

            // Cast builds the REST result by running each domain device through the presenter,
            // which turns the domain Device type into the unqualified REST Device type.
            var restResp = resp.Cast<Device>(x =>
                _presenter.Present<Helpdesk.DomainModel.DevicesAndDepartments.Device, Device>(x));

            return Ok(restResp);
        }

        /// <summary>Gets device by id</summary>
        /// <param name="param"></param>
        [HttpGet]
        [Route("{id}")]
        [TallarelAuthorize]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(Device))]
        public IHttpActionResult GetById([FromUri] GetItem<int> param)
        {
            // The bare TallarelAuthorize attribute lets any signed-in user call this, whatever
            // their role. Nothing else here filters by the caller.
            var device = _deviceRepository.Get(param.Id);
            // The device goes to the presenter exactly as the repository returned it, and this
            // action adds no null check of its own.
            var response = _presenter.Present<Helpdesk.DomainModel.DevicesAndDepartments.Device, Device>(device);

            return Ok(response);
        }
        
        /// <summary>Gets user sessions on device</summary>
        /// <param name="model"></param>
        [HttpGet]
        [Route("{id}/user-sessions")]
        [TallarelAuthorize(UserRoleHd.Admin, UserRoleHd.Agent)]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(VncUserSessionsRes))]
        public IHttpActionResult GetUserSessions([FromUri] GetItem<int> model)
        {
            // RequireUserRole repeats the attribute's Admin/Agent restriction in code and returns
            // the caller's identity. The User of that identity is passed with the route device id
            // to the service.
            var identity = this.RequireUserRole(UserRoleHd.Admin, UserRoleHd.Agent);
            var response = _vncApplicationService.GetSessions(model.Id, identity.User);

            return Ok(response);
        }

        /// <summary>
        /// Starts VNC session
        /// </summary>
        /// <param name="id"></param>
        /// <param name="model"></param>
        [HttpPost]
        [Route("{id}/start-vnc-session")]
        [TallarelAuthorize(UserRoleHd.Admin, UserRoleHd.Agent)]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(VncSessionConfigRes))]
        public IHttpActionResult StartVncSession([FromUri] [Required] int id,
            [FromBodyAndUri] VncDeviceSession model)
        {
            // This combined role-and-VNC check runs before anything is started, and the identity
            // it returns supplies the acting user.
            var identity = this.RequireUserRoleAndVncEnabled(UserRoleHd.Admin, UserRoleHd.Agent);

            // The route id overwrites any Id bound from the body. For POST
            // devices/5/start-vnc-session with a body Id of 9, the session starts on device 5.
            model.Id = id;

            var res = _vncApplicationService.StartSession(model.TicketId, model.Id, model.SessionId, identity.User);

            // SaveChanges runs only after StartSession returns, so anything recorded through the
            // unit of work during the start is committed before the result is sent. If
            // StartSession throws, this commit is skipped.
            _unitOfWork.SaveChanges();

            return Ok(res);
        }

        /// <summary>
        /// Sets VNC session mode
        /// </summary>
        /// <param name="id"></param>
        /// <param name="model"></param>
        [HttpPut]
        [Route("{id}/set-vnc-session-mode")]
        [TallarelAuthorize(UserRoleHd.Admin, UserRoleHd.Agent)]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, null)]
        public IHttpActionResult StartVncSession([FromUri] [Required] int id,
            [FromBodyAndUri] VncSessionMode model)
        {
            // This action shares the C# name StartVncSession with the start action but is a
            // separate overload by parameter type. Attribute routing sends PUT
            // set-vnc-session-mode requests here.
            var identity = this.RequireUserRoleAndVncEnabled(UserRoleHd.Admin, UserRoleHd.Agent);

            // The mode text is parsed into the domain enum with ignoreCase true, so a value that
            // differs from a member name only in letter case still parses. Text that fails to
            // parse throws before the service is called.
            if (!System.Enum.TryParse<Tallarel.HelpDesk.Domain.Interface.Courier.VncSessionMode>(model.SessionMode, true, out var mode))
            {
                throw new ArgumentException<Tallarel.HelpDesk.Domain.Interface.Courier.VncSessionMode>("Invalid VNC session mode");
            }

            // As in the start action, the route id replaces any Id bound from the body.
            model.Id = id;
            _vncApplicationService.SetSessionMode(model.Id, mode, identity.User);

            // Success returns 200 with no body, which matches the null response type declared in
            // the Swagger attribute.
            return StatusCode(System.Net.HttpStatusCode.OK);
        }
    }
}
