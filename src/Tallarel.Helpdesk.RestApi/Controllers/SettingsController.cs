/*
 * Serves the helpdesk settings endpoints under the settings route: installation date, anonymous
 * ticket mode and categories, the appearance logo, notification settings and the general settings
 * resource. Reads come from the local, nVision or notification settings services and are either
 * wrapped in small REST models or mapped through the presenter facade. Some writes run a command
 * through the unit of work and save only when ExecuteCommand returns true. The others call the
 * notification settings service and then SaveChangesAsync. The write endpoints and the
 * notification read require the Admin role, while the other reads carry no TallarelAuthorize
 * attribute.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Web.Http;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.Settings;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.NotificationSettings;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.Helpdesk.RestApi.Models.Settings;
using Tallarel.Helpdesk.RestModels.Resources;
using Tallarel.Helpdesk.RestModels.Resources.NotificationsSetting;
using Tallarel.HelpDesk.Domain.Command.Settings;
using Tallarel.HelpDesk.Domain.Interface.Settings;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Tallarel.Helpdesk.Categories;
using Tallarel.HelpDesk.Domain.Command.Categories;
using NSwag.Annotations;
using MimeKit;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
    [RoutePrefix("settings")]
    public class SettingsController : ApiController
    {
        private readonly ILocalSettingsService _localSettingsService;
        private readonly INotificationSettingsService _notificationSettingsService;
        private readonly IPresenterFacade _presenter;
        private readonly INVisionSettingsService _nVisionSettingsService;
        private readonly IUnitOfWork _unitOfWork;
        private readonly ICategoryRepository _categoryRepository;

        public SettingsController(INVisionSettingsService nVisionSettingsService,
            ILocalSettingsService localSettingsService,
            INotificationSettingsService notificationSettingsService, IPresenterFacade presenter,
            IUnitOfWork unitOfWork, ICategoryRepository categoryRepository)
        {
            _nVisionSettingsService = nVisionSettingsService;
            _localSettingsService = localSettingsService;
            _notificationSettingsService = notificationSettingsService;
            _presenter = presenter;
            _unitOfWork = unitOfWork;
            _categoryRepository = categoryRepository;
        }

        [HttpGet]
        [Route("helpdesk-installation-date")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(InstallationDateModel), Description = "Installation date")]
        public async Task<IHttpActionResult> GetHelpdeskInstallationDate()
        {
            // The date from the local settings service is returned unchanged as the Date of an
            // InstallationDateModel.
            var date = await _localSettingsService.GetHelpdeskInstallationDate();

            return Ok(new InstallationDateModel
            {
                Date = date
            });
        }

        [HttpGet]
        [Route("anonymous-tickets")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(AnonymousTicketModeModel))]
        public async Task<IHttpActionResult> GetAnonymousTicketMode()
        {
            // The anonymous ticket state is awaited first and the whistleblower identity second,
            // and both are combined into one response model.
            var model = new AnonymousTicketModeModel
            {
                State = await _localSettingsService.GetAnonymousTicketState(),
                WhistleblowerIdentity = await _localSettingsService.GetWhistleblowerIdentity()
            };


            return Ok(model);
        }

        [HttpPut]
        [Route("anonymous-tickets")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(AnonymousTicketModeModel))]
        [TallarelAuthorize(UserRoleHd.Admin)]
        public async Task<IHttpActionResult> PutAnonymousTicketMode([FromBody] ChangeAnonymousTicketModeCommand cmd)
        {
            // ExecuteCommand returns a flag, and SaveChangesAsync runs only when it is true. The
            // response is 204 No Content in both cases.
            if (await _unitOfWork.ExecuteCommand(cmd))
            {
                await _unitOfWork.SaveChangesAsync();
            }

            return StatusCode(System.Net.HttpStatusCode.NoContent);
        }

        [HttpGet]
        [Route("appearance/logo")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(Logo), Description = "Logo")]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        public IHttpActionResult GetLogo()
        {
            var nVisionSettings = _nVisionSettingsService.Get();
            // A missing logo, or one whose Content is null or empty, yields 204 No Content rather
            // than an empty Logo body.
            if (nVisionSettings.Appearance.Logo == null || string.IsNullOrEmpty(nVisionSettings.Appearance.Logo.Content))
            {
                return StatusCode(HttpStatusCode.NoContent);
            }

            var logo = nVisionSettings.Appearance.Logo.Content;
            // MimeKit looks up the MIME type from a made-up file name built from the lowercased
            // extension. For example, extension PNG gives x.png and then image/png; the x only
            // serves to form a file name.
            var contentType = MimeTypes.GetMimeType($"x.{nVisionSettings.Appearance.Logo.FileExtension.ToLower()}");
            var response = new Logo {ContentType = contentType, Content = logo};

            return Ok(response);
        }

        [HttpGet]
        [Route("notifications")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.OK, typeof (IDictionary<NotificationTypeGroup, bool>), Description = "Notification settings")]
        public async Task<IHttpActionResult> GetNotifications()
        {
            // Each domain setting is converted with ToRest and keyed by its Group, with IsActive
            // as the value. Two settings sharing a Group would make ToDictionary throw
            // ArgumentException.
            var notificationSettings = (await _notificationSettingsService.GetNotificationSettings())
                .Select(s => s.ToRest())
                .ToDictionary(n => n.Group, n => n.IsActive);
            return Ok(notificationSettings);
        }

        [HttpGet]
        [Route("")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(Tallarel.Helpdesk.RestModels.Resources.NVisionSettings), Description = "Settings")]
        public IHttpActionResult GetSettings()
        {
            var nVisionSettings = _nVisionSettingsService.Get();
            // The presenter maps the domain NVisionSettings to the REST NVisionSettings resource.
            // The qualified names keep the two same-named types apart.
            var resource = _presenter.Present<Core.Domain.Model.Courier.Settings.NVisionSettings, RestModels.Resources.NVisionSettings>(nVisionSettings);
            return Ok(resource);
        }

        [HttpPost]
        [Route("notifications")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.Created, null)]
        public async Task<IHttpActionResult> SetIgnoreNotifications([FromBody] IgnoreNotificationSettingRest ignoreNotificationSettings)
        {
            // This overload receives only the group names from the request, and the service
            // applies them before the changes are saved. The reply is 201 Created with no body.
            await _notificationSettingsService.SetNotificationSettings(ignoreNotificationSettings.GroupNames);
            await _unitOfWork.SaveChangesAsync();
            return StatusCode(HttpStatusCode.Created);
        }

        [HttpPut]
        [Route("notifications")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.Created, null)]
        public async Task<IHttpActionResult> SetNotifications([FromBody][Required] IDictionary<NotificationTypeGroup, bool> notificationSettings)
        {
            // Unlike the POST, this passes an explicit on or off flag per notification group to
            // the service before saving. It also answers 201 Created.
            await _notificationSettingsService.SetNotificationSettings(notificationSettings);
            await _unitOfWork.SaveChangesAsync();
            return StatusCode(HttpStatusCode.Created);
        }

        [HttpPut]
        [Route("anonymous-categories")]
        [AnonymousTicketOn]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.MethodNotAllowed, null)]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        public async Task<IHttpActionResult> PutAnonymousCategories([FromBody] PutAnonymousCategoriesCommand cmd)
        {
            // This follows the same pattern as PutAnonymousTicketMode: save only when
            // ExecuteCommand returns true, and answer 204 either way. AnonymousTicketOn is applied
            // in addition to the Admin role check.
            if (await _unitOfWork.ExecuteCommand(cmd))
            {
                await _unitOfWork.SaveChangesAsync();
            }

            return StatusCode(System.Net.HttpStatusCode.NoContent);
        }
    }
}
