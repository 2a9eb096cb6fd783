/*
 * Serves application settings under "settings": all keys, a fixed productivity subset, license
 * info, and updating one setting by numeric key. Values are read from ISettingsService as
 * SettingsEntry lists and shaped by the BussinessViewSettings presenter. Updates are committed
 * through IUnitOfWork.SaveChanges. Every action except the productivity read requires the Admin
 * role.
 */
using System;
using System.Linq;
using System.Web.Http;
using Tallarel.BusinessView.RestModels.Resources.Settings;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.Settings;
using NSwag.Annotations;
using static Tallarel.BusinessView.Settings.SettingsKey;
using Tallarel.BusinessView.Settings;
using System.Collections.Generic;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Tallarel.BusinessView.Domain;
using SmartTimeLicenseInfo = Tallarel.BusinessView.Domain.Model.Settings.SmartTimeLicenseInfo;
using SettingsEntry = Tallarel.BusinessView.Settings.SettingsEntry;
using Tallarel.BusinessView.RestModels.Resources.Update;

namespace Tallarel.BusinessView.RestApi.Controllers
{
	[RoutePrefix("settings")]
	[SwaggerResponse(System.Net.HttpStatusCode.Unauthorized, typeof(Core.Domain.Model.Rest.ServerError), Description = "Bearer token is not present or invalid")]
	[SwaggerResponse(System.Net.HttpStatusCode.InternalServerError, typeof(Core.Domain.Model.Rest.ServerError), Description = "Unexpected server-side error")]
	public class SettingsController : ApiController
	{
		private readonly IPresenter<SmartTimeLicenseInfo, RestModels.Settings.LicenseInfo> _licenseInfoPresenter;
		private readonly INVisionSettingsService _nVisionSettingsService;
		private readonly IPresenter<SettingsEntry, RestModels.Resources.Settings.SettingsEntry> _presenter;
		/// <summary>
		/// Maps a list of entries to one settings object; GetAll and GetProductivitySettings both
		/// use it with different key sets.
		/// </summary>
		private readonly IPresenter<List<SettingsEntry>, BussinessViewSettings> _settingsPresenter;
		private readonly ISettingsService _settingsService;
		private readonly IUnitOfWork _unitOfWork;

		public SettingsController(
			ISettingsService settingsService,
			INVisionSettingsService nVisionSettingsService,
			IPresenter<SettingsEntry, RestModels.Resources.Settings.SettingsEntry> presenter,
			IPresenter<List<SettingsEntry>, BussinessViewSettings> settingsPresenter,
			IPresenter<SmartTimeLicenseInfo, RestModels.Settings.LicenseInfo> licenseInfoPresenter,
			IUnitOfWork unitOfWork)
		{
			_settingsService = settingsService;
			_nVisionSettingsService = nVisionSettingsService;
			_presenter = presenter;
			_settingsPresenter = settingsPresenter;
			_licenseInfoPresenter = licenseInfoPresenter;
			_unitOfWork = unitOfWork;
		}

		[HttpGet]
		[Route("")]
		[SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(BussinessViewSettings), Description = "BussinessViewSettings")]
		[SwaggerResponse(System.Net.HttpStatusCode.Forbidden, typeof(Tallarel.nVision.Web.Exceptions.RestModel.ErrorRestModel), Description = "Required roleSt: Admin")]
		public IHttpActionResult GetAll()
		{
			this.RequireUserRole(Core.Domain.Model.Users.BusinessView.UserRoleSt.Admin);

			// Enum.GetValues lists every declared SettingsKey, so a key newly added to the enum is
			// included in this response with no change here.
			var allKeys = Enum.GetValues(typeof(SettingsKey)).Cast<SettingsKey>().ToList();
			var settings = _settingsService.GetAll(allKeys);
			var model = _settingsPresenter.Present(settings);
			return Ok(model);
		}

		[HttpGet]
		[Route("productivity")]
		public IHttpActionResult GetProductivitySettings()
		{
			// Only authentication is required, so non-admin users can read these three
			// productivity thresholds and the enabled flag.
			this.RequireAuthentication();
			var allKeys = new List<SettingsKey>()
			{
				ProductivitySuggestingEnabled,
				ProductivityAlertThreshold,
				UnProductiveAlertThreshold
			};
			// The same presenter as GetAll is used but is fed only these three entries.
			var settings = _settingsService.GetAll(allKeys);
			var model = _settingsPresenter.Present(settings);
			return Ok(model);
		}

		[HttpGet]
		[Route("trial-license")]
		public IHttpActionResult GetTrialInfo()
		{
			this.RequireUserRole(Core.Domain.Model.Users.BusinessView.UserRoleSt.Admin);

			// License data comes from the nVision settings service, not from the SettingsKey store
			// used by the other actions.
			var info = _nVisionSettingsService.GetLicenseInfo();
			return Ok(_licenseInfoPresenter.Present(info));
		}

		[HttpPut]
		[Route("{id}")]
		[SwaggerResponse(System.Net.HttpStatusCode.NoContent, null)]
		[SwaggerResponse(System.Net.HttpStatusCode.Forbidden, typeof(Tallarel.nVision.Web.Exceptions.RestModel.ErrorRestModel), Description = "Required roleSt: Admin")]
		public IHttpActionResult UpdateSetting([FromUri] int id, [FromBody] SettingUpdate update)
		{
			this.RequireUserRole(Core.Domain.Model.Users.BusinessView.UserRoleSt.Admin);

			// The route id is the numeric value of a SettingsKey. Enum.IsDefined rejects numbers
			// with no named member, for example one past the last key, returning 404 before any
			// cast or write.
			if (!Enum.IsDefined(typeof(SettingsKey), id))
			{
				return StatusCode(System.Net.HttpStatusCode.NotFound);
			}

			// update.Value is passed to the service as it arrives, and SaveChanges then commits
			// the change before the 204 is returned.
			_settingsService.Update((SettingsKey)id, update.Value);
			_unitOfWork.SaveChanges();

			return StatusCode(System.Net.HttpStatusCode.NoContent);
		}
	}
}
